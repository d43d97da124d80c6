using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a transport behaviour
    /// within a OSC setup.
    /// </summary>
    public interface ITransport
    {
        /// <summary>
        /// Sets the local port and the remote endpoint; call it before using the receiver or the
        /// transmitter.
        /// </summary>
        void ApplyConnectionParameters(int localPort, int remotePort, string remoteHost);

        IOscReceiver GetReceiver();

        IOscTransmitter GetTransmitter();

        void ToggleRepeat();

        void SetTransportTimecode(float timecode);

        void SetTransportControl(TransportControlCmd transportControlCmd);

        /// <summary>
        /// These events carry the state that the DAW reports, not local requests.
        /// </summary>
        event Action<float> TimecodeFromDawChanged;

        event Action<bool> LoopStateFromDawChanged;

        event Action<TransportControlCmd> PlayStateFromDawChanged;
    }
}
