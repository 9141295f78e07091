/*
 * Parameterless dismiss callback which, unlike DismissHandler, carries no request ID or dismiss
 * type.
 */
namespace PlayHaven
{
	public delegate void SimpleDismissHandler();
}
