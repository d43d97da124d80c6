/*
 * Builds one source entry of the equirectangular view for a channel. Presenters bind its behaviour
 * to the channel's spatialized state, visibility, position, name, position text, automation mode,
 * room preset, level, mute and solo. The behaviour and every presenter are held in one
 * DisposableCollection, so disposing the source disposes all of them together. The factory lets
 * the view create sources through an interface.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    internal class EquirectangularSourceFactory : IEquirectangularSourceFactory
    {
        public IDisposable Create(IEquirectangularSourceBehaviour behaviour, IVirtualChannel channel)
        {
            return new EquirectangularSource(behaviour, channel);
        }
    }

    public class EquirectangularSource : IDisposable
    {
        private readonly DisposableCollection disposables_ = new DisposableCollection();

        public EquirectangularSource(
            IEquirectangularSourceBehaviour behaviour, 
            IVirtualChannel channel, 
            IPresenterFactory presenterFactory = null)
        {
            // The label is one-based: channel Id 2 shows "3".
            behaviour.Id = $"{channel.Id + 1:F0}";

            presenterFactory = presenterFactory ?? new PresenterFactory();
            disposables_.Add(behaviour);
            disposables_.Add(presenterFactory.CreateSpatializedStatePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceVisibilityPresenter(channel, behaviour));
            // The position presenter works on the behaviour's interaction part rather than on the
            // behaviour itself.
            disposables_.Add(presenterFactory.CreatePositionPresenter(channel, behaviour.InteractionBehaviour));
            disposables_.Add(presenterFactory.CreateSourceNamePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreatePositionTextPresenter(channel, behaviour, "{0:0}°", "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateAutomationModeTextPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateRoomPresetTextPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelTextPresenter(channel, behaviour, 6, "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateMutePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSoloPresenter(channel, behaviour));
        }

        public void Dispose()
        {
            disposables_.Dispose();
        }
    }
}
