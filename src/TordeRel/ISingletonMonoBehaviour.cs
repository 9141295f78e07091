/*
 * Internal read-only flag telling whether a behaviour is the singleton object.
 */
namespace TordeRel
{
	internal interface ISingletonMonoBehaviour
	{
		bool isSingletonObject { get; }
	}
}
