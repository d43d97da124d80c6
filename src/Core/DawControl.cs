/*
 * Wraps one OSC address as a typed value. Setting Value caches it and sends it out, and values
 * arriving from the DAW overwrite the cache and raise ValueChanged. A local set raises the event
 * only when notifyOnSet was passed as true.
 */
using System;

namespace TorlaNor.Core
{
    public class DawControl<T> : IDawControl<T>, System.IDisposable
    {
        private readonly IOscControl<T> oscControl_;
        private readonly bool notifyOnSet_;

        private T value_;

        public DawControl(int id, string address, IOscTransmitter oscTrans, IOscReceiver oscReceiver, bool notifyOnSet = false, IOscControlFactory<T> oscControlFactory = null)
        {
            notifyOnSet_ = notifyOnSet;
            oscControlFactory = oscControlFactory ?? new OscControlFactory<T>();
            // The address is a format string filled with a one-based index built from the
            // zero-based id, so id 0 with "/track/{0}/volume" binds "/track/1/volume".
            oscControl_ = oscControlFactory.Create(oscTrans, oscReceiver, HandleNewValue, String.Format(address, id + 1));
        }

        public event Action ValueChanged;

        public T Value
        {
            get => value_;
            set
            {
                value_ = value;
                oscControl_.SendValue(value_);
                
                if (notifyOnSet_ && ValueChanged != null)
                {
                    ValueChanged();
                }
            }
        }

        private void HandleNewValue(T value)
        {
            value_ = value;
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }

        public void Dispose()
        {
            oscControl_.Unbind();
        }
    }
}
