/*
 * Declares an empty component with no fields or per-frame behaviour.
 */
using UnityEngine;

public class PlatformSpecifics : MonoBehaviour
{
}
