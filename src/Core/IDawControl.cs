using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// Creates OSC-bound controls for one channel id and address over the given transmitter and
    /// receiver.
    /// </summary>
    public interface IDawControlFactory
    {
        /// <summary>
        /// With notifyOnSet true, ValueChanged is also raised when the value is set locally; by
        /// default it is not.
        /// </summary>
        IDawControl<T> Create<T>(
            int id,
            string address,
            IOscTransmitter oscTrans,
            IOscReceiver oscReceiver,
            bool notifyOnSet = false);
    }

    /// <summary>
    /// This interface serves as a meta description for a certain DawControl.
    /// A Daw Control is a generic class that is able to send and receive OSC messages for 
    /// a given value of generic type T. In addition to that it provides notification 
    /// events if that value has been changed.
    /// </summary>
    public interface IDawControl<T>:IDisposable
    {
        /// <summary>
        /// Gets or sets the value of this daw control.
        /// </summary>
        /// <value>The value.</value>
        T Value { get; set; }

        /// <summary>
        /// This event is triggered when the value of this DawControl is changed.
        /// </summary>
        event Action ValueChanged;
    }

    /// <summary>
    /// This interface serves as a meta description for a certain Daw Toggle Control.
    /// </summary>
    public interface IDawToggleControl:IDisposable{
        /// <summary>
        /// Boolean version of IDawControl, used for mute and solo.
        /// </summary>
        bool Value { get; set; }
        event Action ValueChanged;
    }
}
