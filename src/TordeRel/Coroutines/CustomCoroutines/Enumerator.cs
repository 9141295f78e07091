using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// Helper class (extending enumerator functionality)
	/// </summary>
	public static class Enumerator
	{
		/// <summary>
		/// Transforms a IEnumerator that yields IEnumerators (recursively) to one IEnumerator that directly yields all deeper yields.
		/// </summary>
		/// <returns>The flattened enumerator.</returns>
		/// <param name='enumerator'>Enumerator.</param>
		public static IEnumerator Recursive (IEnumerator enumerator)
		{
			// Nested enumerators run depth-first: the parent is pushed and resumed once the child
			// ends. For outer A, inner(B, C), D the output is A, B, C, D.
			var _RecursiveStack = new Stack<IEnumerator> (); // deeper and deeper recursions (order: last in first out)
		
			while (true) {
				if (enumerator.MoveNext ()) {
					object current = enumerator.Current;
				
					// Any IEnumerable is descended into; a yielded string is enumerated as its
					// characters.
					if (current is IEnumerable) { // convert IEnumerable to IEnumerator if necessary to handle it like everything else.
						current = (current as IEnumerable).GetEnumerator ();
					}
					if (current is IEnumerator) { // found an enumerator
						_RecursiveStack.Push (enumerator); // push the current progress on the stack (real nice recursive behaviour)
						enumerator = (current as IEnumerator);
					} else {
						yield return current; // not an enumerator? return it to the outer context.
					}
				} else if (_RecursiveStack.Count > 0) {
					// Resumes the parent right after the yield that produced the finished child.
					enumerator = _RecursiveStack.Pop (); // yield it to our internal heap stack so we can begin where we left off before we hit a recursion
				} else {
					break;
				}
			}
		}
	}
}
