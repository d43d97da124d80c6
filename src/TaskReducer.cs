/*
 * Throttles actions by Unity time: an action runs only when more than interval seconds have passed
 * since the last run. For example, with 0.1 and a run at 1.00, a call at 1.05 is dropped and a
 * call at 1.11 runs.
 */
using System;

namespace TorlaNor
{
    public class TaskReducer: ITaskReducer
    {
        public TaskReducer(float interval = 0.1f, IUnityTime unityTime = null)
        {
            interval_ = interval;
            unityTime_ = unityTime ?? new UnityTime();
        }

        public void TryExecute(Action action)
        {
            var time = unityTime_.time;
            if (time - previousExecution_ > interval_)
            {
                action();
                previousExecution_ = time;
            }
        }

        /// <summary>
        /// Starts at zero, so the first call runs only once time exceeds the interval.
        /// </summary>
        private float previousExecution_;
        private readonly float interval_;
        private readonly IUnityTime unityTime_;
    }
}
