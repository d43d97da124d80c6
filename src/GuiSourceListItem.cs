/*
 * Binds one virtual channel to one source-list row. The constructor sets the row's one-based
 * label, then builds presenters that link the channel's state (solo, mute, automation, visibility,
 * level, position, meter, room preset and gains) to the row behaviour. The behaviour and every
 * presenter go into one disposable collection, so Dispose tears the whole binding down at once.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class GuiSourceListItem : IGuiSourceListItem
    {
        private readonly DisposableCollection disposables_ = new DisposableCollection();

        public GuiSourceListItem(IGuiSourceListItemBehaviour behaviour, IVirtualChannel channel,
                                 IPresenterFactory presenterFactory = null)
        {
            // A null factory falls back to the default PresenterFactory.
            presenterFactory = presenterFactory ?? new PresenterFactory();

            // The label is one-based: channel Id 0 shows as "1".
            behaviour.Id = string.Format("{0:F0}", channel.Id + 1);

            disposables_.Add(behaviour);

            disposables_.Add(presenterFactory.CreateSoloPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateMutePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateAutomationModeTextPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceVisibilityPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceNamePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelTextPresenter(channel, behaviour, 6, "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateSpatializedStatePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreatePositionTextPresenter(channel, behaviour, "{0:0}°", "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateVuMeterPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateRoomPresetTextPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelPresenter(channel, behaviour));
            // The three gain text presenters link the channel's and the behaviour's gain objects
            // pairwise, not the whole channel and behaviour.
            disposables_.Add(presenterFactory.CreateGainTextPresenter(channel.DirectGain, behaviour.DirectGain));
            disposables_.Add(presenterFactory.CreateGainTextPresenter(channel.ReflectionGain, behaviour.ReflectionGain));
            disposables_.Add(presenterFactory.CreateGainTextPresenter(channel.ReverbGain, behaviour.ReverbGain));
        }

        public void Dispose()
        {
            disposables_.Dispose();
        }
    }
}
