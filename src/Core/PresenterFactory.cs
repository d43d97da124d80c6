/*
 * Implements the presenter factory by constructing each presenter directly from the channel or
 * parameter and the behaviour it is given. Each method returns the presenter as IDisposable, so
 * the caller owns it and must dispose it to remove the subscriptions the presenter made in its
 * constructor. Optional text and format arguments are passed through unchanged, and their defaults
 * here match those of the presenters.
 */
using System;

namespace TorlaNor.Core
{
    public class PresenterFactory : IPresenterFactory
    {
        public PresenterFactory()
        {
        }

        public IDisposable CreateSoloPresenter(IVirtualChannel channel, ISoloBehaviour behaviour)
        {
            return new SoloPresenter(channel, behaviour);
        }

        public IDisposable CreateMutePresenter(IVirtualChannel channel, IMuteBehaviour behaviour)
        {
            return new MutePresenter(channel, behaviour);
        }

        public IDisposable CreateSourceVisibilityPresenter(IVirtualChannel channel, IVisibilityToggleBehaviour behaviour)
        {
            return new SourceVisibilityPresenter(channel, behaviour);
        }

        public IDisposable CreateAutomationModeTextPresenter(IVirtualChannel channel,
            IAutomationModeTextBehaviour behaviour)
        {
            return new AutomationModeTextPresenter(channel, behaviour);
        }

        public IDisposable CreateAutomationModeSourcePresenter(IVirtualChannel channel,
            IAutomationModeSourceBehaviour behaviour)
        {
            return new AutomationModeSourcePresenter(channel, behaviour);
        }

        public IDisposable CreateSourceNamePresenter(IVirtualChannel channel,
            ISourceNameBehaviour behaviour)
        {
            return new SourceNamePresenter(channel, behaviour);
        }

        public IDisposable CreateLevelPresenter(IVirtualChannel channel, ILevelBehaviour behaviour)
        {
            return new LevelPresenter(channel, behaviour);
        }

        public IDisposable CreateLevelTextPresenter(IVirtualChannel channel,
            ILevelTextBehaviour behaviour, int textLength = 6,
            string format = "{0:0.0}")
        {
            // textLength sizes the reusable text buffer, and format is applied to the dB value
            // after it is rounded to one decimal.
            return new LevelTextPresenter(channel, behaviour, textLength, format);
        }

        public IDisposable CreateSpatializedStatePresenter(IVirtualChannel channel,
            ISpatializerIndicatorBehaviour behaviour)
        {
            return new SpatializedStatePresenter(channel, behaviour);
        }

        public IDisposable CreatePositionTextPresenter(IVirtualChannel channel,
            IPositionTextBehaviour behaviour, string degreeFormat = "{0:0}°", string distanceFormat = "{0:0.0}")
        {
            // Both formats go to the reusable position string formatter; the defaults print whole
            // degrees and distance with one decimal.
            return new PositionTextPresenter(channel, behaviour, degreeFormat, distanceFormat);
        }

        public IDisposable CreateVuMeterPresenter(IVirtualChannel channel, IVuMeterBehaviour behaviour)
        {
            return new VuMeterPresenter(channel, behaviour);
        }

        public IDisposable CreateSelectionPresenter(IVirtualChannel channel, ISelectionBehaviour behaviour)
        {
            return new SelectionPresenter(channel, behaviour);
        }

        public IDisposable CreatePositionPresenter(IVirtualChannel channel, IPositionBehaviour behaviour)
        {
            // Position presenters from this factory are built with withFeedbackGuard false, so
            // their display and edit handlers are subscribed unwrapped.
            return new PositionPresenter(channel, behaviour, false);
        }

        public IDisposable CreateRoomPresetTextPresenter(IVirtualChannel channel, IRoomPresetTextBehaviour behaviour)
        {
            return new RoomPresetTextPresenter(channel, behaviour);
        }

        public IDisposable CreateGainTextPresenter(IVirtualParameter parameter, IGainTextBehaviour behaviour)
        {
            // The only method here that takes a parameter instead of a channel; the gain is read
            // from and written to that parameter directly.
            return new GainTextPresenter(parameter, behaviour);
        }
    }
}
