/*
 * Raises DoublePressed when two presses come less than 0.3 seconds apart, timed through
 * IUnityTime, which defaults to UnityTime.
 */
using System;

namespace TorlaNor
{
    public class DoublePressDetector : IDoublePressDetector
    {
        private const float THRESHOLD = 0.3f;
        private readonly IUnityTime unityTime_;
        /// <summary>
        /// Starts far in the past, so the first press never counts as double.
        /// </summary>
        private float previousPressTime_ = -1000;

        public event Action DoublePressed;

        public DoublePressDetector(IUnityTime unityTime = null)
        {
            unityTime_ = unityTime ?? new UnityTime();
        }

        public void Press()
        {
            float time = unityTime_.time;
            float doublePressTime = time - previousPressTime_;
            // Each press becomes the new reference, so presses at 0, 0.2 and 0.4 seconds raise the
            // event twice.
            previousPressTime_ = time;

            if (!(doublePressTime < THRESHOLD))
            {
                return;
            }

            if (DoublePressed != null)
            {
                DoublePressed();
            }
        }
    }
}
