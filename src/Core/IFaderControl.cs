using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for Daw Fader control. This control is responsible for 
    /// handling all aspects in connection with the logic of the track/strip fader. This includes value/level messages 
    /// received from the DAW as well as a visual representation of these values within Unity.
    /// </summary>
    public interface IFaderControl:IDisposable
    {
        /// <summary>
        /// Write-only touch input that is forwarded to the DAW; read back through IsTouched.
        /// </summary>
        float TouchState { set;}
        float Value { get; set;}
        /// <summary>
        /// Level derived from Value, with its own change event DbValueChanged.
        /// </summary>
        float dBValue { get;}
        /// <summary>
        /// Returns the fader to its reset level.
        /// </summary>
        void Reset();
        event Action ValueChanged;
        event Action DbValueChanged;
        bool IsTouched { get;}
        event Action TouchChanged;
    }
}
