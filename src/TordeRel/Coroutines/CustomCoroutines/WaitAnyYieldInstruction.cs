using System;
using System.Collections.Generic;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// A YieldInstruction to wait for multiple YieldInstructions.
	/// </summary>
	public class WaitAnyYieldInstruction : ICustomYield
	{
		/// <summary>
		/// The internal List used for the instructions.
		/// </summary>
		private readonly List<ICustomYield> _yields = new List<ICustomYield>();
		
		/// <summary>
		/// Occurs when completed. (Fires when one instruction is completed)
		/// </summary>
		public event Action<ICustomYield> Completed = delegate {};
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WaitAnyYieldInstruction"/> class.
		/// </summary>
		public WaitAnyYieldInstruction ()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WaitAnyYieldInstruction"/> class.
		/// </summary>
		/// <param name='yields'>
		/// Yields.
		/// </param>
		public WaitAnyYieldInstruction (params ICustomYield[] yields)
		{	
			foreach (ICustomYield yield in yields) {
				Add (yield);
			} 
		}
		
		/// <summary>
		/// Gets the first completed yield instruction.
		/// </summary>
		/// <value>
		/// The first.
		/// </value>
		public ICustomYield First { get; private set; }
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="WaitAnyYieldInstruction"/> has completed.
		/// </summary>
		/// <value>
		/// <c>true</c> if has completed; otherwise, <c>false</c>.
		/// </value>
		public bool HasCompleted { get; private set; }

		/// <summary>
		/// Add the specified yield instruction to the WaitAnyYieldInstruction.
		/// </summary>
		/// <param name='yield'>
		/// The YieldInstruction to add.
		/// </param>
		public void Add(ICustomYield yield)
		{
			// Once completed, further Adds are ignored.
			if (HasCompleted) {
				return;
			}
			
			// An already completed yield completes this at once as First, firing Completed inside
			// Add, and so inside the constructor before anyone can subscribe.
			if (yield.HasCompleted) {
				Complete(yield);
				return;
			}
			
			yield.Completed += Check;
			_yields.Add(yield);
		}
		
		void Complete(ICustomYield yield)
		{
			First = yield;
			HasCompleted = true;
			// After clearing, later completions of the other yields reach Check but Remove fails,
			// so Completed fires only once.
			_yields.Clear();
			Completed (this);
		}
		
		/// <summary>
		/// Checks if the YieldInstruction has finally completed.
		/// </summary>
		/// <param name='yield'>
		/// The Completed YieldInstruction.
		/// </param>
		void Check(ICustomYield yield)
		{
			yield.Completed -= Check;
			
			bool removed = _yields.Remove(yield);
			
			// Only the first tracked yield to complete becomes First.
			if(removed) {
				Complete(yield);
			}
		}
	}
}
