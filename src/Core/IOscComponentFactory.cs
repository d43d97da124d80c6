namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a osc component factory.
    /// An osc component factory is a instance that can create different single purpose
    /// components that taken as a group form the feature set of a "virtual session" 
    /// which is (as ususal) the main entity point within the session lifecyle.
    /// For example, the OscComponentFactory can be used to instantiate new IVirtualChannel instances 
    /// that can be processed in different ways in conjunction with a IVirtualSession instance (group 
    /// them, order them, etc.).
    /// </summary>
    public interface IOscComponentFactory
    {
        /// <summary>
        /// Every Create method takes the DAW channel id that the control binds to.
        /// </summary>
        IVirtualChannel CreateVirtualChannel(int id);

        /// <summary>
        /// The returned control is IDisposable; whoever receives it disposes it to release its OSC
        /// bindings.
        /// </summary>
        IText CreateChannelNameControl(int id);

        IVirtualVuMeter CreateVuMeter(int channelId);

        IFaderControl CreateFaderControl(int channelId);

        IDawToggleControl CreateMuteControl(int channelId);

        IDawToggleControl CreateSoloControl(int channelId);

        /// <summary>
        /// Takes the channel id; the preset is sent and received for that channel's track.
        /// </summary>
        IRoomPreset CreateRoomPreset(int id);

        ISpatialPosition CreatePositionControl(int channelId);

        IVirtualAutomationMode CreateAutomationModeControl(int channelId);

        IVirtualParameter CreateDirectGainControl(int channelId);

        IVirtualParameter CreateReflectionGainControl(int channelId);

        IVirtualParameter CreateReverbGainControl(int channelId);

        /// <summary>
        /// Control with no channel, used for the DAW connection state.
        /// </summary>
        IOscControl<int> CreateDawConnectionControl();

        /// <summary>
        /// The callback runs with the new count whenever the DAW reports the channel count.
        /// </summary>
        IOscControl<int> CreateChannelCountControl(System.Action<int> onChannelCountChanged);

        /// <summary>
        /// Controls created here are shared by the whole session, not by one channel.
        /// </summary>
        IVirtualSessionAutomationMode CreateVirtualSessionAutomationMode();

        /// <summary>
        /// Control for the session's zero-dB position value.
        /// </summary>
        IZeroDbPosition CreateZeroPositionControl();
    }
}
