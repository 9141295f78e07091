using UnityEngine;

namespace TordeRel.Coroutines.TickCoroutines
{
    public class TickWaitForFrames : YieldInstruction, ITickWaitFor
    {
        public int WaitFrames;

        public TickWaitForFrames(int frames)
        {
            WaitFrames = frames;
        }

        /// <summary>
        /// Counts Ticks from the owning TickCoroutine, not engine frames. With WaitFrames 3,
        /// Finished holds after two Ticks; a start of 0 or 1 finishes at once.
        /// </summary>
        public void Tick(float deltaTime)
        {
            this.WaitFrames -= 1;
        }

        public bool Finished
        {
            get
            {
                return this.WaitFrames <= 1; // need atleast 2 frames to prevent a single TickCoroutine from running every frame!
            }
        }
    }
}
