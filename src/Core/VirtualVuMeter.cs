/*
 * Converts a track's normalized metering value into a meter position, with a latched clipping
 * flag. MeteringChanged fires after each update and after a clipping reset.
 */
using System;

namespace TorlaNor.Core
{
    public class VirtualVuMeter : IVirtualVuMeter
    {
        const float PEAK_SCALE = 36.219f;
        readonly IDawControl<float> metering_;
        /// <summary>
        /// This event has no default handler, which is why every raise checks for null.
        /// </summary>
        public event Action MeteringChanged;

        public VirtualVuMeter(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver,
            IDawControlFactory dawControlFactory = null)
        {
            dawControlFactory = dawControlFactory ?? new DawControlFactory();
            metering_ = dawControlFactory.Create<float>(id, "/track/{0}/vu", oscTransmitter, oscReceiver);
            metering_.ValueChanged += SetValue;
        }

        public float MeterValue { get; private set; }
        public bool IsClipping { get; private set; }

        public void ResetClipping()
        {
            if (!IsClipping) return;

            IsClipping = false;

            if (MeteringChanged != null)
                MeteringChanged();
        }

        void SetValue()
        {
            // The dB value is floored at -60 before the logarithmic mapping. Tracing the formula,
            // -60 dB gives 0 and 0 dB gives 1.
            var metering = UnityEngine.Mathf.Max(-60, MathUtility.NormalizedVolumeTodB(metering_.Value));
            MeterValue = UnityEngine.Mathf.Log10((metering - PEAK_SCALE) / (-PEAK_SCALE - 60)) /
                         UnityEngine.Mathf.Log10(-PEAK_SCALE / (-PEAK_SCALE - 60));
            // Clipping latches: once MeterValue reaches 1, it stays set until ResetClipping is
            // called.
            IsClipping |= MeterValue >= 1;

            if (MeteringChanged != null)
                MeteringChanged();
        }

        public void Dispose()
        {
            if (metering_ != null) metering_.Dispose();
        }
    }
}
