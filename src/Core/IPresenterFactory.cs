using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a Presenter factory. This factory 
    /// is capable to instantiate presenters if provided with the correct settings. A Presenter can be 
    /// understood as a class/service, which serves the purpose to make the connection to the concrete view implementation
    /// within the Unity game object layer.
    /// </summary>
    public interface IPresenterFactory
    {
        /// <summary>
        /// Each presenter is returned as IDisposable; disposing it detaches the behaviour from the
        /// channel's events.
        /// </summary>
        IDisposable CreateSoloPresenter(IVirtualChannel channel, ISoloBehaviour behaviour);
        IDisposable CreateMutePresenter(IVirtualChannel channel, IMuteBehaviour behaviour);
        IDisposable CreateSourceVisibilityPresenter(IVirtualChannel channel, IVisibilityToggleBehaviour behaviour);
        IDisposable CreateAutomationModeTextPresenter(IVirtualChannel channel, IAutomationModeTextBehaviour behaviour);
        IDisposable CreateAutomationModeSourcePresenter(IVirtualChannel channel, IAutomationModeSourceBehaviour behaviour
        );
        IDisposable CreateSourceNamePresenter(IVirtualChannel channel, ISourceNameBehaviour behaviour);
        IDisposable CreateLevelPresenter(IVirtualChannel channel, ILevelBehaviour behaviour);
        /// <summary>
        /// textLength and format control the level string; with the defaults, 3.14 is shown as
        /// "3.1".
        /// </summary>
        IDisposable CreateLevelTextPresenter(IVirtualChannel channel, ILevelTextBehaviour behaviour, int textLength = 6,
            string format = "{0:0.0}");
        IDisposable CreateSpatializedStatePresenter(IVirtualChannel channel, ISpatializerIndicatorBehaviour behaviour);
        /// <summary>
        /// With the defaults, azimuth 45.4 is shown as "45°" and distance 1.26 as "1.3".
        /// </summary>
        IDisposable CreatePositionTextPresenter(IVirtualChannel channel, IPositionTextBehaviour behaviour,
            string degreeFormat = "{0:0}°", string distanceFormat = "{0:0.0}");
        IDisposable CreateVuMeterPresenter(IVirtualChannel channel, IVuMeterBehaviour behaviour);
        IDisposable CreateSelectionPresenter(IVirtualChannel channel, ISelectionBehaviour behaviour);

        IDisposable CreatePositionPresenter(IVirtualChannel channel, IPositionBehaviour behaviour);

        IDisposable CreateRoomPresetTextPresenter(IVirtualChannel channel, IRoomPresetTextBehaviour behaviour);

        /// <summary>
        /// Binds to one parameter, not to a whole channel.
        /// </summary>
        IDisposable CreateGainTextPresenter(IVirtualParameter parameter, IGainTextBehaviour behaviour);
    }
}
