/*
 * Mirrors a track's automation mode as an int over "/track/{n}/automationmode", where n is id plus
 * one, and the local mode starts as Trim. Setting Mode stores and sends it at once without raising
 * ModeChanged. A received value raises ModeChanged whenever it names a defined AutomationMode,
 * even if it matches the current mode.
 */
using System;

namespace TorlaNor.Core
{

    public class VirtualAutomationMode : IVirtualAutomationMode, System.IDisposable
    {
        public event Action ModeChanged = () => {};
        private readonly IOscControl<int> automationModeControl_;

        private AutomationMode mode_ = AutomationMode.Trim;

        public VirtualAutomationMode(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver , IOscControlFactory<int> oscControlFactory = null)
        {
            oscControlFactory = oscControlFactory ?? new OscControlFactory<int>();
            automationModeControl_ = oscControlFactory.Create(oscTransmitter, oscReceiver, (value =>
            {
                // Integers that match no enum member are ignored, leaving the current mode
                // unchanged and firing nothing.
                if (!Enum.IsDefined(typeof(AutomationMode), value))
                {
                    return;
                }
                mode_ = (AutomationMode)value;
                ModeChanged();
            }), String.Format("/track/{0}/automationmode", id + 1));
        }

        public AutomationMode Mode
        {
            get => mode_;
            set
            {
                mode_ = value;
                automationModeControl_.SendValue((int)mode_);
            }
        }

        public void Dispose()
        {
            if (automationModeControl_ != null)
            {
                automationModeControl_.Unbind();
            }
        }
    }
}
