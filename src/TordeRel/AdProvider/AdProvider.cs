using UnityEngine;

namespace TordeRel.AdProvider
{
	/// <summary>
	/// Starts the ad provider implementation on its GameObject and holds the types it is handed;
	/// the game shows and caches ads through Implementation.
	/// </summary>
	public class AdProvider : MonoBehaviour
	{
		/// <summary>
		/// Null until Start.
		/// </summary>
		public IAdProviderImplementation Implementation { get; private set; }

		void Start()
		{
			Implementation = GetComponent<IAdProviderImplementation>();
			Implementation.Init(new ImplementationCallbacks());
		}

		void OnDestroy()
		{
			if (Implementation != null)
				Implementation.DeInit();
		}

		public class ImplementationCallbacks
		{
		}

		public class InAppPurchase
		{
		}

		public enum InAppPurchaseState
		{
		}
	}
}
