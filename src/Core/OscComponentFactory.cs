/*
 * Builds the per-track and session-wide OSC-backed components from one shared receiver and
 * transmitter, so all of them use the same connection. Per-channel methods take a zero-based id,
 * and the created objects turn it into one-based track addresses. Components such as
 * DawToggleControl and OscChannelName bind their address when constructed. Each call therefore
 * adds a receiver binding that stays until that object unbinds or is disposed.
 */
namespace TorlaNor.Core
{
    public class OscComponentFactory : IOscComponentFactory
    {
        private readonly IOscReceiver oscReceiver_;
        private readonly IOscTransmitter oscTransmitter_;
        private readonly IForeignSourceVisibilityController visibilityController_;

        public OscComponentFactory(IOscReceiver oscReceiver, IOscTransmitter oscTransmitter, IForeignSourceVisibilityController visibilityController)
        {
            oscReceiver_ = oscReceiver;
            oscTransmitter_ = oscTransmitter;
            visibilityController_ = visibilityController;
        }

        public IVirtualChannel CreateVirtualChannel(int id)
        {
            // The factory hands itself to the channel together with the visibility controller, and
            // this is the only method that uses that controller.
            return new VirtualChannel(id, this, visibilityController_);
        }

        public IText CreateChannelNameControl(int id)
        {
            return new OscChannelName(id, oscTransmitter_, oscReceiver_);
        }

        public IVirtualVuMeter CreateVuMeter(int channelId)
        {
            return new VirtualVuMeter(channelId, oscTransmitter_, oscReceiver_);
        }

        public IFaderControl CreateFaderControl(int channelId)
        {
            return new FaderControl(channelId, oscTransmitter_, oscReceiver_);
        }

        public IDawToggleControl CreateMuteControl(int channelId)
        {
            // Mute and solo both use DawToggleControl and differ only in the address format.
            return new DawToggleControl(channelId, "/track/{0}/mute", oscTransmitter_, oscReceiver_);
        }

        public IDawToggleControl CreateSoloControl(int channelId)
        {
            return new DawToggleControl(channelId, "/track/{0}/solo", oscTransmitter_, oscReceiver_);
        }

        public IRoomPreset CreateRoomPreset(int id)
        {
            return new RoomPreset(id, oscTransmitter_, oscReceiver_);
        }

        public ISpatialPosition CreatePositionControl(int channelId)
        {
            return new SpatialPosition(channelId, oscTransmitter_, oscReceiver_);
        }

        public IVirtualAutomationMode CreateAutomationModeControl(int channelId)
        {
            return new VirtualAutomationMode(channelId, oscTransmitter_, oscReceiver_);
        }

        public IVirtualParameter CreateDirectGainControl(int channelId)
        {
            // The three gain controls differ only in the parameter name passed to
            // VirtualParameter.
            return new VirtualParameter(channelId, "directgain", oscTransmitter_, oscReceiver_);
        }

        public IVirtualParameter CreateReflectionGainControl(int channelId)
        {
            return new VirtualParameter(channelId, "reflectiongain", oscTransmitter_, oscReceiver_);
        }

        public IVirtualParameter CreateReverbGainControl(int channelId)
        {
            return new VirtualParameter(channelId, "reverbgain", oscTransmitter_, oscReceiver_);
        }
        /// <summary>
        /// The caller owns the returned control and must call Unbind on it to release the binding.
        /// </summary>
        public IOscControl<int> CreateDawConnectionControl()
        {
            // Incoming messages are bound but nothing is done with them here.
            return new OscControlFactory<int>().Create(oscTransmitter_, oscReceiver_, value => { }, "/spatcon/connected");
        }

        public IOscControl<int> CreateChannelCountControl(System.Action<int> onChannelCountChanged)
        {
            // Each integer received on "/trackcount" goes straight to the given callback, and the
            // caller keeps the control so it can unbind it later.
            return new OscControlFactory<int>().Create(oscTransmitter_, oscReceiver_, onChannelCountChanged, "/trackcount");
        }

        public IVirtualSessionAutomationMode CreateVirtualSessionAutomationMode()
        {
            return new VirtualSessionAutomationMode(oscTransmitter_, oscReceiver_);
        }

        public IZeroDbPosition CreateZeroPositionControl()
        {
            // Only the receiver is passed, so this component is given no way to send.
            return new ZeroDbPosition(oscReceiver_);
        }
    }
}
