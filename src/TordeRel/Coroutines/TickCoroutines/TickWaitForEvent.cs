/*
 * Holds a TickCoroutine until the Action passed by ref fires once. The ref puts the subscription
 * on the caller's delegate variable, Tick does nothing, and Finished stays true after the first
 * firing.
 */
using UnityEngine;
using System;

namespace TordeRel.Coroutines.TickCoroutines
{
    public class TickWaitForEvent : YieldInstruction, ITickWaitFor
    {
        private bool _eventFired = false;

        public TickWaitForEvent(ref Action tickEvent)
        {
            tickEvent += OnEventFired;
        }

        public void Tick(float deltaTime)
        {

        }

        private void OnEventFired()
        {
            _eventFired = true;
        }

        public bool Finished
        {
            get
            {
                return _eventFired;
            }
        }
    }
}
