/*
 * Contract for a store backend: initialize with its store, purchase, restore, refresh product
 * info, report features and ID, and deinitialize.
 */
namespace TordeRel.InAppStore
{
	public interface IInAppStoreImplementation
	{
		void Initialize(InAppStore store);
		void DeInitialize();
		
		void Purchase(InAppStoreProduct product);
		void RestoreTransactions();
		
		void UpdateProductInfos();
		InAppStoreImplementationFeatures GetSupportedFeatures();
		
		string GetImplementationID();
	}
}
