using System;
using System.Collections.Generic;


namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// A YieldInstruction to wait for multiple YieldInstructions.
	/// </summary>
	public class WaitAllYieldInstruction : ICustomYield
	{
		/// <summary>
		/// The internal List used for the instructions.
		/// </summary>
		private readonly List<ICustomYield> _yields = new List<ICustomYield>();
		
		/// <summary>
		/// Occurs when completed. (Fires when all instructions got completed)
		/// </summary>
		public event Action<ICustomYield> Completed = delegate {};
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WaitAllYieldInstruction"/> class.
		/// </summary>
		public WaitAllYieldInstruction ()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="WaitAllYieldInstruction"/> class.
		/// </summary>
		/// <param name='yields'>
		/// Yields.
		/// </param>
		public WaitAllYieldInstruction (params ICustomYield[] yields)
		{
			foreach (ICustomYield yield in yields) {
				Add (yield);
			} 
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="WaitAllYieldInstruction"/> has completed.
		/// </summary>
		/// <value>
		/// <c>true</c> if has completed; otherwise, <c>false</c>.
		/// </value>
		public bool HasCompleted { get { return _yields.Count == 0; } }

		/// <summary>
		/// Adds the specified yield instruction to the WaitAllYieldInstruction
		/// </summary>
		/// <param name='yield'>
		/// The YieldInstruction to add.
		/// </param>
		public void Add(ICustomYield yield)
		{
			// Already completed yields are not tracked. If all given yields are done, HasCompleted
			// is true at once and Completed never fires.
			if(!yield.HasCompleted) {
				yield.Completed += Check;
				_yields.Add(yield);
			}
		}
		
		/// <summary>
		/// Checks if the YieldInstruction has finally completed and checks if all YieldInstructions have been completed.
		/// </summary>
		/// <param name='yield'>
		/// The Completed YieldInstruction.
		/// </param>
		void Check(ICustomYield yield)
		{
			yield.Completed -= Check;
			
			// Remove fails for an untracked or already removed yield, so Completed fires only on
			// the change to empty. With three pending yields it fires after the third completes.
			bool removed = _yields.Remove(yield);
			
			if(removed && _yields.Count == 0) {
				// The event starts as an empty delegate, so it can be invoked without a null
				// check.
				Completed (this);
			}
		}
	}
}
