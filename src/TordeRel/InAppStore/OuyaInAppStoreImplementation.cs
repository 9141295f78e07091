/*
 * Provides the Ouya backend for the TordeRel in-app store as a plain class rather than a
 * MonoBehaviour; it reports the id "Ouya", maps Ouya product ids back to store products, and
 * declares a feature set.
 */
using System;
using System.Linq;
using UnityEngine;


namespace TordeRel.InAppStore
{
	public class OuyaInAppStoreImplementation : IInAppStoreImplementation
	{
		private const string OUYA_IMPLEMENTATION_ID = "Ouya";

        public String OuyaDeveloperId;

		protected InAppStore _store;

		public OuyaInAppStoreImplementation ()
		{
		}


		public string GetImplementationID ()
		{
			return OUYA_IMPLEMENTATION_ID;
		}


		public void Initialize (InAppStore store)
		{
		}


		InAppStoreProduct _GetProductFromOUYAId(string ouyaProductId) {
			// Returns the store product whose implementationID entry under "Ouya" equals the given
			// id; First throws InvalidOperationException when no product matches.
			return _store.products.First(x => x.implementationID[OUYA_IMPLEMENTATION_ID] == ouyaProductId);
		}


		public void DeInitialize ()
		{
		}


		public void Purchase (InAppStoreProduct product)
		{
		}


		public void RestoreTransactions ()
		{
			// Restoring is only logged as unsupported, since this backend declares that
			// transactions restore automatically.
			Debug.LogWarning("This feature is not supported on OUYA implementation");
		}


		public void UpdateProductInfos ()
		{
		}

		
		public InAppStoreImplementationFeatures GetSupportedFeatures ()
		{
			// Unlike the iOS and Mac versions, declares automatic restoring and leaves
			// canUpdateProductInfo unset.
			return new InAppStoreImplementationFeatures () {
				canRetrieveProductNameAndDescription = true,
				canRetrieveProductPrice = true,
				automaticallyRestoresTransactions = true,
			};
		}
	}
}
