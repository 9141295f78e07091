/*
 * Callbacks for badge updates, rewards and dismissals, each keyed by request ID. DismissType tells
 * what caused a dismissal, with Unknown as the zero default.
 */
namespace PlayHaven
{
	public delegate void BadgeUpdateHandler(int requestId, string badge);
	public delegate void RewardTriggerHandler(int requestId, Reward reward);
	
	public enum DismissType
	{
		Unknown,
		PHPublisherContentUnitTriggeredDismiss,
		PHPublisherNativeCloseButtonTriggeredDismiss,
		PHPublisherApplicationBackgroundTriggeredDismiss,
		PHPublisherNoContentTriggeredDismiss
	}
	
	public delegate void DismissHandler(int requestId, DismissType dismissType);
}
