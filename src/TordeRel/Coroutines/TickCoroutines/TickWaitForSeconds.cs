/*
 * Counts a time budget down by each Tick's deltaTime and finishes at zero or below. A 1.0 wait
 * ticked by 0.4 goes to 0.6, 0.2 and then -0.2, so it finishes on the third tick.
 */
using UnityEngine;

namespace TordeRel.Coroutines.TickCoroutines
{
    public class TickWaitForSeconds : YieldInstruction, ITickWaitFor
    {
        public float WaitTime;

        public TickWaitForSeconds(float time)
        {
            this.WaitTime = time;
        }

        public void Tick(float deltaTime)
        {
            this.WaitTime -= deltaTime;
        }

        public bool Finished
        {
            get
            {
                return this.WaitTime <= 0f;
            }
        }
    }
}
