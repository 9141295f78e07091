/*
 * Result codes for gamers-network calls, where Success comes first and so equals zero.
 */
using UnityEngine;

public enum GamersNetworkError
{
	Success,
	NotAvailable,
	PlayerNotAuthenticated,
	UnsupportedPlatform,
	NotAuthenticated
}
