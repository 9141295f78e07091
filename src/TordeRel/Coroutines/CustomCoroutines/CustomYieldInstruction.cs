using UnityEngine;
using System;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// Reimplementation of Unity's YieldInstruction. Derive from it to create new coroutine instructions.
	/// </summary>
	public class CustomYieldInstruction : ICustomYield
	{
		/// <summary>
		/// Gets a value indicating whether this <see cref="CustomYieldInstruction"/> has completed.
		/// </summary>
		/// <value>
		/// <c>true</c> if has completed; otherwise, <c>false</c>.
		/// </value>
		public bool HasCompleted { get; protected set; }
		
		/// <summary>
		/// Occurs when completed.
		/// </summary>
		public event Action<ICustomYield> Completed;
		
		/// <summary>
		/// Call this to mark this instance as complete.
		/// </summary>
		public virtual void Complete ()
		{
			// A second Complete does nothing. Subscribers are not removed but are invoked only on
			// the first call.
			if (this.HasCompleted) {
				return;
			}
			this.HasCompleted = true;
			
			Action<ICustomYield> completed = this.Completed;
			
			if (completed != null) {
				completed (this);
			}
		}
	}
}
