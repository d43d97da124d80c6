/*
 * Shows a channel's automation mode as text on a behaviour and writes mode changes from the
 * behaviour back to the channel. Both handlers are registered through one FeedbackGuard shared by
 * the two directions. The constructor subscribes to both sides and then renders the current mode
 * once. Dispose unsubscribes both.
 */
using System;

namespace TorlaNor.Core
{
    public class AutomationModeTextPresenter : IDisposable
    {
        private readonly IVirtualAutomationMode automationMode_;
        private readonly IAutomationModeTextBehaviour behaviour_;

        /// <summary>
        /// Kept so Dispose removes the same wrapped delegate that the constructor added.
        /// </summary>
        private readonly Action<AutomationMode> automationModeChangeFromBehaviour_;

        private readonly Action automationModeChange_;

        public AutomationModeTextPresenter(IVirtualChannel channel, IAutomationModeTextBehaviour behaviour)
        {
            automationMode_ = channel.AutomationMode;
            behaviour_ = behaviour;

            var feedbackGuard = new FeedbackGuard();
            automationModeChange_ = feedbackGuard.Add(OnAutomationModeOnModeChanged);
            automationMode_.ModeChanged += automationModeChange_;

            automationModeChangeFromBehaviour_ =
                feedbackGuard.Add<AutomationMode>(automationMode => { automationMode_.Mode = automationMode; });
            behaviour_.AutomationModeChanged += automationModeChangeFromBehaviour_;

            // Called after subscribing, so the text shows the current mode at once rather than
            // waiting for the first change.
            OnAutomationModeOnModeChanged();
        }

        private void OnAutomationModeOnModeChanged()
        {
            behaviour_.AutomationMode = ToString(automationMode_.Mode);
        }

        /// <summary>
        /// Maps each mode to its label. Off and SKI_Off both give "OFF", and any enum value not
        /// listed here gives an empty string.
        /// </summary>
        public static string ToString(AutomationMode mode)
        {
            switch (mode)
            {
                case AutomationMode.Off:
                    return "OFF";
                case AutomationMode.Trim:
                    return "TRIM";
                case AutomationMode.Read:
                    return "READ";
                case AutomationMode.Latch:
                    return "LATCH";
                case AutomationMode.LatchPreview:
                    return "PREVIEW";
                case AutomationMode.Touch:
                    return "TOUCH";
                case AutomationMode.Write:
                    return "WRITE";
				case AutomationMode.SKI_Off:
					return "OFF";
				case AutomationMode.SKI_Read:
					return "R";
				case AutomationMode.SKI_ReadWrite:
					return "R / W";
                default:
                    return string.Empty;
            }
        }

        public void Dispose()
        {
            automationMode_.ModeChanged -= automationModeChange_;
            behaviour_.AutomationModeChanged -= automationModeChangeFromBehaviour_;
        }
    }
}
