/*
 * Forwards Unity's frame, game and real-time clock values through ITimeFrame, so they can be read
 * from an injected object.
 */
using UnityEngine;

namespace TorlaNor
{
    public class UnityTimeFrame : ITimeFrame
    {
        public float SmoothedDeltaTime => Time.smoothDeltaTime;
        public float DeltaTime => Time.deltaTime;
        public float AbsoluteTime => Time.time;

        public float RealtimeSinceStartup => Time.realtimeSinceStartup;
    }
}
