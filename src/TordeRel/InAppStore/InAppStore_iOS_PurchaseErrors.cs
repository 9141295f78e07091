/*
 * Purchase error strings for the iOS store, with the same values as the Mac set.
 */
namespace TordeRel.InAppStore
{	
	public static class InAppStore_iOS_PurchaseErrors
	{
		public const string PURCHASE_FAILED = "PurchaseFailed";
		public const string CANCELED_BY_USER = "CanceledByUser";
	}
}
