using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a VU-meter behaviour.
    /// A VU-Meter behaviour is the concrete implementation of a level meter that 
    /// renders information about the loudness level of the audio signal of a certain 
    /// audio source.
    /// </summary>
    public interface IVuMeterBehaviour
    {
        /// <summary>
        /// MeterValue and IsClipping are set by the presenter.
        /// </summary>
        float MeterValue { get; set;}

        bool IsClipping { get; set;}

        /// <summary>
        /// Raised when the user clears the clipping indicator.
        /// </summary>
        event Action ClippingReset;
    }
}
