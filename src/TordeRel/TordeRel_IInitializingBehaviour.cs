using System.Collections;
using UnityEngine;
using TordeRel.Coroutines.CustomCoroutines;

namespace TordeRel {
	public enum InitializationState 
	{
		NotInitialized,
		Initializing,
		Initialized,
		Error
	}

	
	/// <summary>
	/// Signature of the callback stored in IInitializingBehaviour.Initialized; sender is the object
	/// that finished.
	/// </summary>
	public delegate void Initialized( object sender );
	
	public interface IInitializingBehaviour
	{
		Initialized Initialized { get; set; }
		InitializationState InitializationState {get;set;}
		/// <summary>
		/// Write-only, so implementers enable or disable the behaviour but callers cannot read the
		/// flag back.
		/// </summary>
		bool IsEnabled { set; }
		
		/// <summary>
		/// Returns IEnumerable so the awake step can be run in stages, for example as a coroutine.
		/// </summary>
		IEnumerable AwakeEx();
		
		/// <summary>
		/// calls the OnEnable of the MonoBehaviour that is inside the interface only if this 
		/// interface has been initialized successfully
		/// </summary>
		void OnEnableEx();
		
		/// <summary>
		/// calls the OnDisable of the MonoBehaviour that is inside the interface
		/// </summary>
		void OnDisableEx();
	}
}
