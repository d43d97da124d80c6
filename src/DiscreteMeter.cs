/*
 * Snaps a value down to one of a fixed set of evenly spaced levels running from 0 to 1.
 */
namespace TorlaNor
{
    public interface IDiscreteMeter
    {
        float Clamp(float value);
    }

    public class DiscreteMeter : IDiscreteMeter
    {
        private readonly float[] meterValues_;
        private float meterValue_;

        public DiscreteMeter(int steps)
        {
            meterValues_ = new float[steps];
            GenerateMeterValues(steps);
        }

        public float Clamp(float value)
        {
            // Scans the levels in ascending order and keeps the last one not above the value. With
            // 5 steps the levels are 0, 0.25, 0.5, 0.75 and 1, so 0.6 gives 0.5. A value below 0
            // matches no level and returns the previous result.
            foreach (var possibleValue in meterValues_)
            {
                if (value >= possibleValue)
                {
                    meterValue_ = possibleValue;
                }
            }

            return meterValue_;
        }

        private void GenerateMeterValues(int steps)
        {
            for (int i = 0; i < steps; i++)
            {
                meterValues_[i] = 1.0f / (steps - 1) * i;
            }
        }
    }
}
