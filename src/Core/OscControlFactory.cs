using System;

namespace TorlaNor.Core
{
    public class OscControlFactory<T> : global::TorlaNor.Core.IOscControlFactory<T>
    {
        public IOscControl<T> Create(IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, Action<T> received, string address)
        {
            return new OscControl<T>(oscTransmitter, oscReceiver, received, address);
        }
    }
}
