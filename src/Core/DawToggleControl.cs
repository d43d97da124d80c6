/*
 * Exposes an OSC float address as a boolean, where incoming floats at or above 0.5 count as on.
 * The Value setter sends 1 or 0 without touching the local state, which changes only when the DAW
 * sends a value back.
 */
using System;
using System.IO;

namespace TorlaNor.Core
{

    public class DawToggleControl : IDawToggleControl, System.IDisposable
    {
        public event Action ValueChanged;

        readonly IOscControl<float> control_;

        bool value_;

        public DawToggleControl(int id, string address, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, IOscControlFactory<float> oscControlFactory = null)
        {
            oscControlFactory = oscControlFactory ?? new OscControlFactory<float>();
            control_ = oscControlFactory.Create(oscTransmitter, oscReceiver, (value =>
            {
                bool boolValue = value >= 0.5f;

                if (value_ == boolValue)
                {
                    return;
                }

                // Flipping gives the same result as assigning boolValue, because the early return
                // above guarantees the two differ. ValueChanged therefore fires only on a real
                // transition: 0.7 followed by 0.9 raises it at most once.
                value_ = !value_;

                if (ValueChanged != null)
                {
                    ValueChanged();
                }
            }), String.Format(address, id + 1));
        }

        public bool Value
        {
            get => value_;
            set
            {
                control_.SendValue(value ? 1f : 0f);
            }
        }

        public void Dispose()
        {
            control_.Unbind();
        }
    }
}
