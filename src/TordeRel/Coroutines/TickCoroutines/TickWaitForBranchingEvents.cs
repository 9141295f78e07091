/*
 * Waits until the first of up to sixteen TickBranchingEvent sources fires, and reports which one
 * through a shared result object. The constructor hands out the result at once and subscribes a
 * distinct handler for each event position. Each handler records its own index only if nothing has
 * fired before; Finished then becomes true, and a TickCoroutine yielding this instance resumes.
 * Tick does nothing, because only events complete this wait.
 */
using UnityEngine;

namespace TordeRel.Coroutines.TickCoroutines
{
    public class TickWaitForBranchingEvents : YieldInstruction, ITickWaitFor
    {
        private bool _eventFired = false;
        /// <summary>
        /// The caller receives this same instance through the out parameter, so the index written
        /// later is visible to the caller once the wait resumes.
        /// </summary>
        private TickWaitForEventsResult _result;

        public TickWaitForBranchingEvents(out TickWaitForEventsResult result, params TickBranchingEvent[] events)
        {
            _result = new TickWaitForEventsResult();
            result = _result;

            // Sixteen is the size of the handler table below.
            if(events.Length > 16)
            {
                Debug.LogError("Only 16 events supported.");
            }

            // Each position needs its own handler because a plain Action carries no argument.
            // Position i of events is bound to the handler that writes i, so the third event
            // passed in reports index 2.
            var actions = new[]{new System.Action(EventFired0), new System.Action(EventFired1), new System.Action(EventFired2), new System.Action(EventFired3),
                new System.Action(EventFired4), new System.Action(EventFired5), new System.Action(EventFired6), new System.Action(EventFired7),
                new System.Action(EventFired8), new System.Action(EventFired9), new System.Action(EventFired10), new System.Action(EventFired11),
                new System.Action(EventFired12), new System.Action(EventFired13), new System.Action(EventFired14), new System.Action(EventFired15)};

            for (int i = 0; i < events.Length; i++)
            {
                events[i].BranchingEvent += actions[i];
            }
        }

        /// <summary>
        /// All handlers share the _eventFired latch: the first event to fire writes its index, and
        /// later firings of any event leave the result unchanged.
        /// </summary>
        private void EventFired0()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 0;
                _eventFired = true;
            }
        }

        private void EventFired1()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 1;
                _eventFired = true;
            }
        }

        private void EventFired2()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 2;
                _eventFired = true;
            }
        }

        private void EventFired3()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 3;
                _eventFired = true;
            }
        }

        private void EventFired4()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 4;
                _eventFired = true;
            }
        }

        private void EventFired5()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 5;
                _eventFired = true;
            }
        }

        private void EventFired6()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 6;
                _eventFired = true;
            }
        }

        private void EventFired7()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 7;
                _eventFired = true;
            }
        }

        private void EventFired8()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 8;
                _eventFired = true;
            }
        }

        private void EventFired9()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 9;
                _eventFired = true;
            }
        }

        private void EventFired10()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 10;
                _eventFired = true;
            }
        }

        private void EventFired11()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 11;
                _eventFired = true;
            }
        }

        private void EventFired12()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 12;
                _eventFired = true;
            }
        }

        private void EventFired13()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 13;
                _eventFired = true;
            }
        }

        private void EventFired14()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 14;
                _eventFired = true;
            }
        }

        private void EventFired15()
        {
            if (!_eventFired)
            {
                _result.eventIndex = 15;
                _eventFired = true;
            }
        }


        /// <summary>
        /// Empty: elapsed time has no effect, and only an event firing finishes this wait.
        /// </summary>
        public void Tick(float deltaTime)
        {

        }

        private void OnEventFired()
        {
            _eventFired = true;
        }

        /// <summary>
        /// Stays true once set, since nothing clears _eventFired.
        /// </summary>
        public bool Finished
        {
            get
            {
                return _eventFired;
            }
        }
    }

    /// <summary>
    /// eventIndex reads 0 until an event fires, which is the same value the first event writes, so
    /// read it only after Finished is true.
    /// </summary>
    public class TickWaitForEventsResult
    {
        public int eventIndex = 0;
    }
}
