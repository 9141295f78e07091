/*
 * Serializable set of flags describing what an in-app store implementation supports.
 */
using System;

namespace TordeRel.InAppStore
{
    [Serializable]
    public class InAppStoreImplementationFeatures
    {
        /// <summary>
        /// These two flags default to false, while all the flags below default to true.
        /// </summary>
        public bool canUpdateProductInfo;
        public bool supportsSMSInterface;

        public bool automaticallyRestoresTransactions = true;

		public bool canRetrieveProductPrice = true;
		public bool canRetrieveProductNameAndDescription = true;
	    public bool displaysConfirmationDialogues = true;
	}
}
