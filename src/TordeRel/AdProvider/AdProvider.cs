namespace TordeRel.AdProvider
{
	/// <summary>
	/// Holds the types an ad provider implementation is handed.
	/// </summary>
	public class AdProvider
	{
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
