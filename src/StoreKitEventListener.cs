/*
 * Declares an empty StoreKitEventListener MonoBehaviour with no handlers or state.
 */
using UnityEngine;
using TordeRel.InAppStore;
using Prime31;


public class StoreKitEventListener : MonoBehaviour
{
}
