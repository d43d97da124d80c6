/*
 * Handles a track's 3D position over "/track/{n}/position", where n is id plus one. Setting
 * Position sends x, y and z as three floats. Incoming messages must carry three floats and an int
 * flag marking whether the position came from the spatializer, and any other shape is dropped
 * silently. The factory only wraps the constructor.
 */
using System;

namespace TorlaNor.Core
{
    public class OscPositionControlFactory : IOscPositionControlFactory
    {
        public IOscPositionControl Create(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver)
        {
            return new OscPositionControl(id, oscTransmitter, oscReceiver);
        }
    }

    public class OscPositionControl : IOscPositionControl
    {
        public event Action PositionChanged = () => { };

        public OscPositionControl(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver)
        {
            oscAddress_ = String.Format("/track/{0}/position", id + 1);
            transmitter_ = oscTransmitter;
            oscReceiver.Bind(oscAddress_, ConvertOscMessage);
        }

        public bool IsFromSpatializer { get; private set; }

        public UnityEngine.Vector3 Position
        {
            get => position_;
            set
            {
                position_ = value;
                Send();
            }
        }

        private void Send()
        {
            // The argument array is reused across sends, so all three slots are rewritten before
            // each message.
            coordinates_[0] = position_.x;
            coordinates_[1] = position_.y;
            coordinates_[2] = position_.z;
            transmitter_.Send(new OscMessage(oscAddress_, coordinates_));
        }

        private void ConvertOscMessage(OscMessage oscMessage)
        {
            var args = oscMessage.Arguments;
            if (args.Length != 4)
            {
                return;
            }
            if (!(args[0] is float) || !(args[1] is float) || !(args[2] is float) || !(args[3] is int))
            {
                return;
            }
            // Incoming values go straight into the field instead of through Position, so they are
            // not sent back to the DAW.
            position_.x = (float)args[0];
            position_.y = (float)args[1];
            position_.z = (float)args[2];
            // Any int other than 1, for example 2, counts as not coming from the spatializer.
            IsFromSpatializer = (int)args[3] == 1;

            PositionChanged();
        }

        private readonly IOscTransmitter transmitter_;
        private readonly string oscAddress_;

        private readonly object[] coordinates_ = new object[3];

        private UnityEngine.Vector3 position_ = new UnityEngine.Vector3();
    }
}
