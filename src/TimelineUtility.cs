/*
 * Maps between absolute timecode and a 0-to-1 position along the session, using the transport's
 * session length and the project's timecode offset.
 */
using UnityEngine;

namespace TorlaNor
{
    public class TimelineUtility : ITimelineUtility
    {
        private readonly ITransportController transportController_;
        private readonly IProjectSettings projectSettings_;

        public TimelineUtility(ITransportController transportController, IProjectSettings projectSettings)
        {
            transportController_ = transportController;
            projectSettings_ = projectSettings;
        }

        public float GetLocalPosition(float time)
        {
            float length = transportController_.GetSessionLength();
            // A zero-length session has no span to divide by, so both conversions return 0 in that
            // case.
            if (length == 0)
            {
                return 0;
            }

            float offset = projectSettings_.TimecodeOffset;
            float relativePosition = time - offset;
            float localPosition = relativePosition / length;
            // Example: offset 10 and length 100 put time 60 at 0.5; times outside the session
            // clamp to 0 or 1.
            return Mathf.Clamp(localPosition, 0, 1);
        }

        public float GetTimecodeFromLocalPosition(float localPosition)
        {
            float length = transportController_.GetSessionLength();
            if (length == 0)
            {
                return 0;
            }

            float offset = projectSettings_.TimecodeOffset;
            // Not clamped: 0.5 with the values above gives back 60, and positions past 1 give
            // times past the end.
            return (length * localPosition) + offset;
        }

        public float GetTimecode()
        {
            return transportController_.Timecode;
        }
    }
}
