/*
 * Yield object that reports completion through a flag and a Completed event passing itself.
 */
using System;

namespace TordeRel.Coroutines.CustomCoroutines
{
	public interface ICustomYield
	{
		event Action<ICustomYield> Completed;
		bool HasCompleted { get; }
	}
}
