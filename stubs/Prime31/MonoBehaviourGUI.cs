// Stand-in for Prime31's MonoBehaviourGUI (a plug-in that can't be had here): the base class of
// the store's GUI manager.
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
