/*
 * Delegate for error callbacks, given a request ID and an Error.
 */
namespace PlayHaven
{
	public delegate void ErrorHandler(int requestId, Error error);
}
