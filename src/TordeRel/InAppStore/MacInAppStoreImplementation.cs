/*
 * Provides the Mac backend for the TordeRel in-app store, which reports the id "Mac" and a feature
 * set; its initialize, purchase, restore and product-update methods have empty bodies.
 */
using UnityEngine;
using Prime31;

namespace TordeRel.InAppStore
{
	public class MacInAppStoreImplementation : MonoBehaviour, IInAppStoreImplementation
	{
		private const string MAC_IMPLEMENTATION_ID = "Mac";

		protected InAppStore _store;
        protected bool _productListAlreadyReceived;

		public MacInAppStoreImplementation ()
		{
		}

		#region IInAppStoreImplementation implementation
		public string GetImplementationID ()
		{
			return MAC_IMPLEMENTATION_ID;
		}


		public void Initialize (InAppStore store)
		{
		}


		public void DeInitialize ()
		{
		}

		public void Purchase (InAppStoreProduct product)
		{
		}


        public void RestoreTransactions()
        {
		}


		public InAppStoreImplementationFeatures GetSupportedFeatures ()
		{
			// Builds a new feature set on each call: names, descriptions and prices can be
			// retrieved and product info updated, but transactions are not restored automatically.
			InAppStoreImplementationFeatures feats = new InAppStoreImplementationFeatures();
			feats.automaticallyRestoresTransactions = false;
			feats.canRetrieveProductNameAndDescription = true;
			feats.canRetrieveProductPrice = true;
            feats.canUpdateProductInfo = true;

			return feats;
		}
		#endregion

        public void UpdateProductInfos()
        {
        }
	}
}
