/*
 * Adapts an extOSC transmitter to IOscTransmitter. Host and port are write-only passthroughs, and
 * Send converts each message before handing it on.
 */
using extOSC;
using TorlaNor.Core;

namespace TorlaNor
{
    public class OscTransmitter : IOscTransmitter
    {
        private readonly OSCTransmitter transmitter_;

        public OscTransmitter(OSCTransmitter transmitter)
        {
            transmitter_ = transmitter;
        }

        public string RemoteHost { set { transmitter_.RemoteHost = value; } }

        public int RemotePort { set { transmitter_.RemotePort = value; } }

        public void Connect()
        {
            transmitter_.Connect();
        }

        public void Send(OscMessage oscMessage)
        {
            // An unsupported argument throws during conversion, so nothing is sent.
            transmitter_.Send(OscConverter.Convert(oscMessage));
        }
    }
}
