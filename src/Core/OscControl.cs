/*
 * Binds one OSC address on construction and keeps the binding id, so Unbind releases exactly that
 * handler. SendValue wraps a value in a single-argument message to the same address.
 */
using System;

namespace TorlaNor.Core
{
    public class OscControl<T> : IOscControl<T>
    {
        private readonly IOscTransmitter transmitter_;
        private readonly Action<T> onOscControlReceived_;
        private readonly IOscReceiver oscReceiver_;
        private readonly Guid bindId_;
        private readonly string address_;

        public OscControl(IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, Action<T> onOscControlReceived, string address)
        {
            transmitter_ = oscTransmitter;
            onOscControlReceived_ = onOscControlReceived;
            address_ = address;

            oscReceiver_ = oscReceiver;
            // The received argument is cast to T rather than converted, so its runtime type must
            // already match T.
            bindId_ = oscReceiver.Bind(address, msg => onOscControlReceived_((T)msg.Argument));
        }

        public void SendValue(T argument)
        {
            transmitter_.Send(new OscMessage(address_, new object[] { argument }));
        }

        public void Unbind()
        {
            oscReceiver_.Unbind(bindId_);
        }
    }
}
