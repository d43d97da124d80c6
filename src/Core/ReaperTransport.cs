/*
 * Drives the DAW's global transport over OSC. Play, pause, stop, loop toggle and time position go
 * out as messages, and loop, time and play state coming back are turned into events. The receive
 * handlers are bound in the constructor. The connection itself is opened only by
 * ApplyConnectionParameters, which sets the ports and host and then connects both ends.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class ReaperTransport : ITransport
    {
        public event Action<float> TimecodeFromDawChanged = (float timecode) => { };
        public event Action<bool> LoopStateFromDawChanged = (bool isActive) => { };
        public event Action<TransportControlCmd> PlayStateFromDawChanged = (TransportControlCmd cmd) => { };

        private readonly IOscTransmitter transmitter_;
        private readonly IOscReceiver receiver_;

        private bool isPlaying_;

        public ReaperTransport(IOscTransmitter transmitter, IOscReceiver receiver)
        {
            transmitter_ = transmitter;
            receiver_ = receiver;
            // A loop value above zero means looping is active, while zero or a negative value
            // means it is off.
            receiver_.Bind("/repeat", (OscMessage oscMessage) => LoopStateFromDawChanged((float)oscMessage.Argument > 0));
            receiver_.Bind("/time", (OscMessage oscMessage) => TimecodeFromDawChanged((float)oscMessage.Argument));
            // The assignment inside the condition stores the play flag in isPlaying_ first and
            // then maps it to Play or Stop, so Pause is never reported from here.
            receiver_.Bind("/play", (OscMessage oscMessage) => PlayStateFromDawChanged((isPlaying_ = (float)oscMessage.Argument > 0) ? TransportControlCmd.Play : TransportControlCmd.Stop));
        }

        public IOscReceiver GetReceiver()
        {
            return receiver_;
        }

        public IOscTransmitter GetTransmitter()
        {
            return transmitter_;
        }

        public void ApplyConnectionParameters(int localPort, int remotePort, string remoteHost)
        {
            receiver_.LocalPort = localPort;
            transmitter_.RemoteHost = remoteHost;
            transmitter_.RemotePort = remotePort;

            // The transmitter connects before the receiver, and only after all three parameters
            // are set.
            transmitter_.Connect();
            receiver_.Connect();
        }

        public void RequestRefreshAll()
        {
            transmitter_.Send(new OscMessage("/action/41743", 1.0f));
        }

        public void ToggleRepeat()
        {
            transmitter_.Send(new OscMessage("/repeat", 1.0f));
        }

        public void SetTransportTimecode(float timecode)
        {
            transmitter_.Send(new OscMessage("/time", timecode));
        }

        public void SetTransportControl(TransportControlCmd transportControlCmd)
        {
            switch (transportControlCmd)
            {
                case TransportControlCmd.Play:
                    transmitter_.Send(new OscMessage("/play", 1.0f));
                    break;
                case TransportControlCmd.Pause:
                    transmitter_.Send(new OscMessage("/pause", 1.0f));
                    break;
                case TransportControlCmd.Stop:
                    transmitter_.Send(new OscMessage("/stop", 1.0f));
                    break;
                // Any other command, including a value outside the enum, sends nothing.
                default:
                    break;
            }
        }
    }

}
