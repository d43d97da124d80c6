/*
 * Holds the fader position of 0 dB, starting at about 0.7071 and replaced by every value received
 * on "/session/zero_db_position".
 */
using System;

namespace TorlaNor.Core
{
    public class ZeroDbPosition : IZeroDbPosition
    {
        public event Action ZeroDbPositionChanged = () => { };
        public float Position { get; private set; }

        IOscControl<float> control_;

        public ZeroDbPosition(IOscReceiver oscReceiver, IOscControlFactory<float> oscControlFactory = null)
        {
            Position = (float) Math.Sqrt(2) / 2; //Fader Position of 0 dB
            oscControlFactory = oscControlFactory ?? new OscControlFactory<float>();
            // The null transmitter makes the control receive-only. Every message raises the event,
            // even when the value has not changed.
            control_ = oscControlFactory.Create(null, oscReceiver, value =>
            {
                Position = value;
                ZeroDbPositionChanged();
            }, "/session/zero_db_position");
        }
    }
}
