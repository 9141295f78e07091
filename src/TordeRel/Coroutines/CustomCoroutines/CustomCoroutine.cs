using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace TordeRel.Coroutines.CustomCoroutines
{
	/// <summary>
	/// Represents a custom coroutine infrastructure that comes as a simple extension method to MonoBehaviours.
	/// </summary>
	public static class CustomCoroutine
	{
		/// <summary>
		/// Tells the custom coroutine to continue on next update.
		/// </summary>
		public static readonly ICustomYield Continue;
		 
		static CustomCoroutine ()
		{
			// Continue is completed at creation, so IsContinue treats it as done and the
			// enumerator is moved on without waiting.
			Continue = new CustomYieldInstruction ();
			(Continue as CustomYieldInstruction).Complete ();
		}
		
		/// <summary>
		/// Starts a custom coroutine and returns a handle to it.
		/// </summary>
		/// <returns>
		/// The custom coroutine.
		/// </returns>
		/// <param name='behaviour'>
		/// Behaviour.
		/// </param>
		/// <param name='enumerable'>
		/// Enumerable.
		/// </param>
		public static CoroutineHandle StartCustomCoroutine (this MonoBehaviour behaviour, IEnumerable enumerable)
		{
			return StartCustomCoroutine (behaviour, enumerable.GetEnumerator ());
		}
		
		/// <summary>
		/// Starts a custom coroutine and returns a handle to it.
		/// </summary>
		/// <returns>
		/// The custom coroutine.
		/// </returns>
		/// <param name='behaviour'>
		/// Behaviour.
		/// </param>
		/// <param name='enumerator'>
		/// Enumerator.
		/// </param>
		public static CoroutineHandle StartCustomCoroutine (this MonoBehaviour behaviour, IEnumerator enumerator)
		{
			// The reference check catches a missing argument; Unity's overloaded == then catches a
			// destroyed behaviour.
			if (object.ReferenceEquals (behaviour, null)) {
				throw new ArgumentNullException ("behaviour");
			}
			
			if (behaviour == null) {
				throw new ArgumentException ("behaviour is already destroyed!", "behaviour");
			}
			
			string profilerName = "Coroutine on " + behaviour.GetType ().Name;
						
			var iterator = Enumerator.Recursive (enumerator); // integrates future recursions and flattens them
	
			// The first step runs synchronously inside this call; the handler below starts from
			// its Current.
			iterator.MoveNext (); // start it as the first "real" step to crank the gears
		
			var handle = new CoroutineHandle ();
		
			var disabledHandler = new EventHandler ((object s, EventArgs e) => {
				handle.Stop ();
			});
		
			// Such behaviours stop the coroutine when OnDisabled fires; the subscription is
			// removed once the handle completes.
			if (behaviour is ICustomCoroutineBehaviour) {
				(behaviour as ICustomCoroutineBehaviour).OnDisabled += disabledHandler;
				
				handle.Completed += (ICustomYield x) => (behaviour as ICustomCoroutineBehaviour).OnDisabled -= disabledHandler;
			}
			
			CustomInstructionHandler (behaviour, iterator, handle, profilerName);
			
			return handle;
		}
		
		private static void CustomInstructionHandler (MonoBehaviour behaviour, IEnumerator enumerator, CoroutineHandle handle, string profilerName)
		{		
			// Completed custom yields are stepped past synchronously; a stopped handle or an
			// exhausted enumerator ends the coroutine here.
			while (IsContinue (enumerator.Current)) {
				if (handle.HasCompleted || !enumerator.MoveNext ()) {
					handle.Stop ();
					return;
				}
			}
			// null, YieldInstruction and WWW are handed to a Unity coroutine on the behaviour.
			if (IsUnityYieldInstruction (enumerator.Current)) {
				behaviour.StartCoroutine (UnityYieldInstructionHandler (behaviour, enumerator, handle, profilerName));
			} else if (enumerator.Current is ICustomYield) {
				ICustomYield ci = (ICustomYield)enumerator.Current;
				
				// A pending custom yield resumes the enumerator once from its Completed event. It is
				// abandoned if the handle stopped or the behaviour was destroyed. An exception is
				// logged and stops the handle.
				Action<ICustomYield> resume = null;
				resume = (ICustomYield x) => {
					ci.Completed -= resume;
					if (handle.HasCompleted || behaviour == null) {
						return;
					}
					try {	
						if (enumerator.MoveNext ()) {
							CustomInstructionHandler (behaviour, enumerator, handle, profilerName);
						} else {
							handle.Stop ();
						}
					} catch (Exception e) {
						UnityEngine.Debug.LogError (e);
						handle.Stop ();
					}
				};
				ci.Completed += resume;
			} else {
				// Any other value is logged; nothing resumes the enumerator and the handle is not
				// stopped.
				UnityEngine.Debug.LogError ("A CustomCoroutine returned unexpectedly " + enumerator.Current.Quoted() + ". This is not supported!", behaviour);
			}
		}
		
		/// <summary>
		/// Forwards Unity instructions to Unity frame by frame until a custom yield appears or the
		/// enumerator ends.
		/// </summary>
		private static IEnumerator UnityYieldInstructionHandler (MonoBehaviour behaviour, IEnumerator enumerator, CoroutineHandle handle, string profilerName)
		{		
			while (true) {
				// forward the yielded instruction if it's a Unity instruction
				if (!IsContinue (enumerator.Current)) {
					if (IsUnityYieldInstruction (enumerator.Current)) {
						yield return enumerator.Current;
					} else if (enumerator.Current is ICustomYield) {// start handling CustomInstructions:
						CustomInstructionHandler (behaviour, enumerator, handle, profilerName);
						yield break;
					} else {
						// In this loop an unsupported value is logged and then stepped past.
						UnityEngine.Debug.LogError ("A CustomCoroutine returned unexpectedly " + enumerator.Current.Quoted() + ". This is not supported!", behaviour);
					}
				}

				// exit immediately if stopped
				if (handle.HasCompleted) {
					break;
				}
				
				// move to next iteration
				
				bool finished; // no need to monitor custom coroutines - this is our only change to act prior to the next frame
				try {
					finished = !enumerator.MoveNext ();
				} catch (Exception e) {
					UnityEngine.Debug.LogError (e);
					finished = true;
				}
				
				if (finished) { // coroutine finished
					break;
				}
			}
			handle.Stop ();
		}
		
		private static bool IsContinue (object obj)
		{
			return obj is ICustomYield && (obj as ICustomYield).HasCompleted;
		}

		
		private static bool IsUnityYieldInstruction (object obj)
		{
			// null counts as a Unity instruction, so yielding null waits for Unity's next step.
			return object.ReferenceEquals (obj, null) || obj is YieldInstruction || obj is WWW;
		}
	}
}
