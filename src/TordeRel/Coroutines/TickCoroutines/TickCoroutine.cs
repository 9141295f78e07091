/*
 * Steps an IEnumerator by hand, one step per Tick call, and pauses on yielded ITickWaitFor objects
 * until they report Finished. Reset swaps in a new enumerator and clears the finished flag, so one
 * instance can be reused.
 */
using System.Collections;
using UnityEngine;

namespace TordeRel.Coroutines.TickCoroutines
{
    public class TickCoroutine
    {
        private IEnumerator _tickCoroutine;

        public TickCoroutine(IEnumerator coroutine)
        {
            _tickCoroutine = coroutine;
        }

        public bool Finished { get; private set; }

        public bool Tick(float deltaTime)
        {
            if (Finished)
            {
                return false;
            }

            if (_tickCoroutine != null)
            {
                var yieldInstruction = _tickCoroutine.Current as ITickWaitFor;
                if (yieldInstruction != null)
                {
                    // Finished is checked before ticking, so the enumerator advances on the call
                    // after the wait completes: a wait that finishes during tick three resumes on
                    // tick four.
                    if (yieldInstruction.Finished)
                    {
                        if (!_tickCoroutine.MoveNext())
                        {
                            Finished = true;
                        }
                    }
                    else
                    {
                        yieldInstruction.Tick(deltaTime);
                    }
                }
                else
                {
                    if (!_tickCoroutine.MoveNext())
                    {
                        Finished = true;
                    }
                }
                // True means this tick did work; false means the coroutine had already finished or
                // there is no enumerator.
                return true;
            }
            return false;
        }

        public void Reset(IEnumerator coroutine)
        {
            _tickCoroutine = coroutine;
            Finished = false;
        }
    }
}
