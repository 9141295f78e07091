/*
 * Declares the calls an event-logging backend must provide: start with an app ID and a
 * crash-report flag, log plain or timed events with string parameters, end timed events, and log
 * errors.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("TordeRel/IFlurryImplementation")]
internal interface IFlurryImplementation {
	void Start(string flurryAppID, bool crashReport);
	void LogEvent(string eventName, Dictionary<string, string> parameters, bool isTimed);
	void EndTimedEvent(string eventName);
	void LogError(string errorId, string message);
}
