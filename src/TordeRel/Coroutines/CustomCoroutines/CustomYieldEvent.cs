using UnityEngine;
using System;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// HasCompleted is never set, so it stays false: waiting coroutines resume only via Fire, and
	/// every Fire invokes the current subscribers.
	/// </summary>
	public class CustomYieldEvent : ICustomYield
	{
		/// <summary>
		/// Occurs when completed.
		/// </summary>
		public event Action<ICustomYield> Completed;
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="CustomYieldEvent"/> has completed.
		/// </summary>
		/// <value>
		/// <c>true</c> if has completed; otherwise, <c>false</c>.
		/// </value>
		public bool HasCompleted { get; private set; }
		
		/// <summary>
		/// This will fire when you yield a Completed and therefore resume execution.
		/// </summary>
		public virtual void Fire ()
		{
			Action<ICustomYield> completed = this.Completed;
			
			if (completed != null) {
				completed (this);
			}
		}
	}
}
