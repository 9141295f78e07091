/*
 * Marks objects that provide a parameterless Bake step.
 */
using TordeRel;


namespace TordeRel
{
	public interface IBakeable
	{
		void Bake();
	}
}
