using UnityEngine;
using System;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// These are the handles you can use to check if a CustomCoroutine has stopped, 
	/// or to stop it manually before it had a chance, to finish on its own.
	/// </summary>
	public class CoroutineHandle : ICustomYield
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="CoroutineHandle"/> has completed.
		/// </summary>
		/// <value>
		/// <c>true</c> if has completed; otherwise, <c>false</c>.
		/// </value>
		public bool HasCompleted { get; private set; }
		
		/// <summary>
		/// Occurs when completed.
		/// </summary>
		public event Action<ICustomYield> Completed;
		
		/// <summary>
		/// Stops this CustomCoroutine instance.
		/// </summary>
		public void Stop ()
		{
			// Runs handlers at most once: the event is cleared before invoking, so a handler
			// calling Stop again does nothing.
			if (!HasCompleted) {
				HasCompleted = true;
				
				Action<ICustomYield> completed = this.Completed;
				
				this.Completed = null;
				
				if (completed != null) {
					completed (this);
				}
			}
		}
	}
}
