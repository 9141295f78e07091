/*
 * Purchase outcome values and the callback for a presented purchase, keyed by request ID.
 */
namespace PlayHaven
{
	public enum PurchaseResolution
	{
		Buy,
		Cancel,
		Error
	}

	public delegate void PurchasePresentedTriggerHandler(int requestId, Purchase purchase);
}
