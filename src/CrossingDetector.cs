/*
 * Reports each time a moving value passes a fixed threshold, in either direction. Set stores the
 * threshold and records which side the current value is on. Each Evaluate compares the new value
 * with the threshold and, on a side change, flips the stored side and raises Crossed. Until Set is
 * called, the threshold is zero and the side is Negative.
 */
using System;

namespace TorlaNor
{
    public interface ICrossingDetector
    {
        void Set(float value, float movingValue);

        void Evaluate(float movingValue);

        event Action Crossed;
    }

    public class CrossingDetector : ICrossingDetector
    {
        private enum Side
        {
            Negative,
            Positive,
        }

        private Side side_;
        private float value_;

        public void Set(float value, float movingValue)
        {
            value_ = value;

            // A value equal to the threshold counts as Positive, so rising to exactly the
            // threshold is a crossing. For example, after Set(0.5, 0.2), Evaluate(0.5) fires once,
            // Evaluate(0.6) fires nothing, and Evaluate(0.49) fires again.
            if (movingValue < value_)
            {
                side_ = Side.Negative;
            }

            if (movingValue >= value_)
            {
                side_ = Side.Positive;
            }
        }

        public void Evaluate(float movingValue)
        {
            switch (side_)
            {
                case Side.Negative:
                    if (movingValue >= value_)
                    {
                        side_ = Side.Positive;
                        if (Crossed != null)
                        {
                            Crossed();
                        }
                    }
                break;

                case Side.Positive:
                    if (movingValue < value_)
                    {
                        side_ = Side.Negative;
                        if (Crossed != null)
                        {
                            Crossed();
                        }
                    }
                break;

                default:
                throw new ArgumentOutOfRangeException();
            }
        }

        public event Action Crossed;
    }
}
