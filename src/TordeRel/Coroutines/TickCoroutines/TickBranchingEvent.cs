/*
 * Subscribes to a caller's Action through a ref, so the handler is added to the caller's own
 * delegate variable, then re-raises each firing to every BranchingEvent handler.
 */
using UnityEngine;
using System;

namespace TordeRel.Coroutines.TickCoroutines
{
    public class TickBranchingEvent
    {
        public event Action BranchingEvent;

        public TickBranchingEvent(ref Action eventRef)
        {
            eventRef += OnEventFired;
        }

        private void OnEventFired()
        {
            if (BranchingEvent != null)
            {
                BranchingEvent();
            }
        }
    }
}
