/*
 * Wait condition that Tick advances with elapsed time until Finished is true.
 */
namespace TordeRel.Coroutines.TickCoroutines
{
	public interface ITickWaitFor
	{
		void Tick(float deltaTime);
		bool Finished { get; }
	}
}
