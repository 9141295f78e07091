/*
 * Internal dispatcher contract with one parameterless Invoke call.
 */
namespace TordeRel.Threading.Internal
{
	internal interface IInvokingDispatcher
	{
		void Invoke();
	}
}
