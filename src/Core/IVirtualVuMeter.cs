using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a virtual VU-meter.
    /// A virtual VU-meter holds information like signal amplitude plus in some cases
    /// bits of state information like clipping or not clipping.
    /// </summary>
    public interface IVirtualVuMeter:IDisposable
    {
        /// <summary>
        /// Current amplitude; IsClipping stays set until ResetClipping is called.
        /// </summary>
        float MeterValue { get; }
        bool IsClipping { get; }
        event Action MeteringChanged;
        void ResetClipping();
    }
}
