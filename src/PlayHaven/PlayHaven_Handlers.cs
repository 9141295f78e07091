/*
 * Callback delegates that take only a request ID, for display and completion notices.
 */
namespace PlayHaven
{
	public delegate void DidDisplayContentHandler(int requestId);
	public delegate void WillDisplayContentHandler(int requestId);
	public delegate void RequestCompletedHandler(int requestId);
}
