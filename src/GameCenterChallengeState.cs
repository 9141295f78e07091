/*
 * Challenge states with explicit values, where zero marks an invalid challenge.
 */
using UnityEngine;


/** GameCenter specific **/
public enum GameCenterChallengeState
{
	Invalid = 0,
	Pending = 1,
	Completed = 2,
	Declined = 3
}
