/*
 * Keeps a channel's automation mode and a source behaviour's automation mode in step in both
 * directions. The constructor reads the mode object from the channel and subscribes to its
 * ModeChanged. It then pushes the current mode once, so the behaviour starts in sync before
 * anything changes. Last, it subscribes to the behaviour's AutomationModeChanged to write choices
 * back to the channel. Dispose removes both handlers.
 */
using System;

namespace TorlaNor.Core
{
    public class AutomationModeSourcePresenter : IDisposable
    {
        private readonly IVirtualAutomationMode automationMode_;
        private readonly IAutomationModeSourceBehaviour automationModeSourceBehaviour_;

        public AutomationModeSourcePresenter(IVirtualChannel channel,
            IAutomationModeSourceBehaviour mainSpaceSourceBehaviour)
        {
            automationMode_ = channel.AutomationMode;
            automationModeSourceBehaviour_ = mainSpaceSourceBehaviour;

            onChangeFromChannel_ = () => { automationModeSourceBehaviour_.AutomationMode = automationMode_.Mode; };
            automationMode_.ModeChanged += onChangeFromChannel_;
            onChangeFromChannel_();

            onChangedFromBehaviour_ = mode => { automationMode_.Mode = mode; };
            automationModeSourceBehaviour_.AutomationModeChanged += onChangedFromBehaviour_;
        }

        public void Dispose()
        {
            automationMode_.ModeChanged -= onChangeFromChannel_;
            automationModeSourceBehaviour_.AutomationModeChanged -= onChangedFromBehaviour_;
        }

        /// <summary>
        /// Stored so Dispose can remove the exact delegate instances that were added.
        /// </summary>
        private readonly Action onChangeFromChannel_;
        private readonly Action<AutomationMode> onChangedFromBehaviour_;
    }
}
