/*
 * Mirrors a track's name over "/track/{n}/name", where n is id plus one. Setting Value caches and
 * sends the name without raising NameChanged. Names received from the DAW replace the cache and
 * always raise NameChanged, even when the name is unchanged. The cached name is empty until the
 * first message arrives.
 */
using System;

namespace TorlaNor.Core
{
    public class OscChannelName : IText, IDisposable
    {
        private readonly IOscControl<string> oscControl_;
        public event Action NameChanged = () => { };

        private string value_ = string.Empty;

        public OscChannelName(int id, IOscTransmitter oscTrans, IOscReceiver oscRecv, IOscControlFactory<string> oscControlFactory = null)
        {
            oscControlFactory = oscControlFactory ?? new OscControlFactory<string>();
            oscControl_ = oscControlFactory.Create(oscTrans, oscRecv, HandleNewValue, String.Format("/track/{0}/name", id + 1));
        }

        public string Value
        {
            get => value_;
            set
            {
                value_ = value;
                oscControl_.SendValue(value_);
            }
        }

        public void HandleNewValue(string value)
        {
            value_ = value;
            NameChanged();
        }


        public void Dispose()
        {
            if (oscControl_ != null)
            {
                oscControl_.Unbind();
            }
        }
    }
}
