/*
 * Creates OscControl instances through IOscControlFactory, passing the transmitter, receiver,
 * callback and address straight through.
 */
using System;

namespace TorlaNor.Core
{
    public class OscControlFactory<T> : IOscControlFactory<T>
    {
        public IOscControl<T> Create(IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, Action<T> received, string address)
        {
            return new OscControl<T>(oscTransmitter, oscReceiver, received, address);
        }
    }
}
