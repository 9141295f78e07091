using UnityEngine;

using TordeRel;
