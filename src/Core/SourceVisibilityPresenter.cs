/*
 * Keeps a visibility toggle in step with a channel in both directions. A channel visibility change
 * updates the toggle's visible state, its enabled flag and its foreign-source display, and a
 * toggle change writes back to the channel's IsVisible. Both handlers are wrapped by one shared
 * FeedbackGuard, and Dispose detaches them from the same two events.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    public class SourceVisibilityPresenter : System.IDisposable
    {
        private readonly IVirtualChannel channel_;
        private readonly IVisibilityToggleBehaviour visibilityToggleBehaviour_;
        private readonly System.Action onChangeFromSource_;
        private readonly System.Action onChangeFromToggle_;

        public SourceVisibilityPresenter(IVirtualChannel channel, IVisibilityToggleBehaviour visibilityToggleBehaviour)
        {
            channel_ = channel;
            visibilityToggleBehaviour_ = visibilityToggleBehaviour;
            
            FeedbackGuard guard = new FeedbackGuard();
            onChangeFromSource_ = guard.Add(() => {
                visibilityToggleBehaviour.IsVisible = channel_.IsVisible;
                visibilityToggleBehaviour.VisibilityToggleEnabled = channel_.IsVisibilityMutable;
                visibilityToggleBehaviour.ShowForeignSources = channel_.IsVisibleFromUser;
            });
            
            channel_.VisibilityChanged += onChangeFromSource_;
            // Runs once right away so the toggle shows the channel's current state before any
            // event arrives. It runs before the toggle handler is attached, so this first push is
            // not written back to the channel.
            onChangeFromSource_();

            onChangeFromToggle_ = guard.Add(() => {
                channel_.IsVisible = visibilityToggleBehaviour.IsVisible;
            });
            visibilityToggleBehaviour.VisibilityChanged += onChangeFromToggle_;
        }

        public void Dispose()
        {
            channel_.VisibilityChanged -= onChangeFromSource_;
            visibilityToggleBehaviour_.VisibilityChanged -= onChangeFromToggle_;
        }
    }
}
