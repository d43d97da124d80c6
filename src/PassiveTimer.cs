/*
 * Countdown that keeps no ticking state: Start records the real-time clock and a duration, and
 * GetStatus derives the remaining time from the clock on each call, switching to Finished once it
 * reaches zero. Stop, like a new instance, reports Paused with zero remaining.
 */
using System;

namespace TorlaNor
{ 
    public class PassiveTimer : IPassiveTimer
    {
        private float startTime_;
        private readonly ITimeFrame timeFrame_;
        private TimerStatus timerStatus_;
        private float duration_;

        public PassiveTimer(ITimeFrame timeFrame)
        {
            timeFrame_ = timeFrame;
            timerStatus_.RemainingTime = 0.0f;
            timerStatus_.State = TimerStatus.Status.Paused;
        }

        public void Start(float duration)
        {
            startTime_ = timeFrame_.RealtimeSinceStartup; 
            duration_ = duration;
            timerStatus_.RemainingTime = duration_;
            timerStatus_.State = TimerStatus.Status.Running;
        }

        public void Stop()
        {
            timerStatus_.RemainingTime = 0.0f;
            timerStatus_.State = TimerStatus.Status.Paused;
        }

        public TimerStatus GetStatus()
        {
            if (timerStatus_.State == TimerStatus.Status.Paused)
            {
                return timerStatus_;
            }

            // For example, started at 10.0 s with 1.5 s and queried at 11.0 s gives 0.5 remaining
            // and Running; at 11.6 s it gives 0 and Finished.
            var remainingTime = startTime_ + duration_ - timeFrame_.RealtimeSinceStartup;
            timerStatus_.RemainingTime = Math.Max(0.0f, remainingTime);
            timerStatus_.State = remainingTime > 0.0f ? TimerStatus.Status.Running : TimerStatus.Status.Finished;
            return timerStatus_;
        }
    }
}
