/*
 * Binds one virtual channel to its object in the main space. The constructor labels the behaviour,
 * then builds presenters for solo, mute, visibility, spatialization, meter, position, name,
 * selection, level and automation. The behaviour and each presenter are held in one disposable
 * collection, which Dispose releases together.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class MainSpaceSource : IMainSpaceSource
    {
        private readonly DisposableCollection disposables_ = new DisposableCollection();

        public MainSpaceSource(IMainSpaceSourceBehaviour behaviour, IVirtualChannel channel, IPresenterFactory presenterFactory = null)
        {
            // A null factory falls back to the default PresenterFactory.
            presenterFactory = presenterFactory ?? new PresenterFactory();

            // TrackId is one-based and ColliderId zero-based: channel Id 0 gives track "1" and
            // collider "0".
            behaviour.TrackId = string.Format("{0:F0}", channel.Id + 1);
            behaviour.ColliderId = string.Format("{0:F0}", channel.Id);
            disposables_.Add(behaviour);

            disposables_.Add(presenterFactory.CreateSoloPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateMutePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceVisibilityPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSpatializedStatePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateVuMeterPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreatePositionPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceNamePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSelectionPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelTextPresenter(channel, behaviour, 6, "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateAutomationModeSourcePresenter(channel, behaviour));
        }

        public void Dispose()
        {
            disposables_.Dispose();
        }
    }
}
