/*
 * Tracks the session-wide automation mode from integer messages on "/session/automationmode" and
 * raises SessionModeChanged whenever a valid mode arrives.
 */
using System;

namespace TorlaNor.Core
{
    public class VirtualSessionAutomationMode : IVirtualSessionAutomationMode
    {
        public event Action SessionModeChanged = () => { };

        public SessionAutomationMode Mode
        {
            get { return mode_; }
        }

        readonly IOscControl<int> sessionAutomationModeControl_;
        SessionAutomationMode mode_;

        public VirtualSessionAutomationMode(IOscTransmitter oscTransmitter, IOscReceiver oscReceiver,
            IOscControlFactory<int> oscControlFactory = null)
        {
            oscControlFactory = oscControlFactory ?? new OscControlFactory<int>();
            sessionAutomationModeControl_ = oscControlFactory.Create(oscTransmitter, oscReceiver, value =>
            {
                // Integers not defined in SessionAutomationMode are dropped: the current mode is
                // kept and no event fires.
                if (!Enum.IsDefined(typeof(SessionAutomationMode), value)) return;

                mode_ = (SessionAutomationMode) value;
                SessionModeChanged();
            }, "/session/automationmode");
        }

        public void Dispose()
        {
            if (sessionAutomationModeControl_ != null) sessionAutomationModeControl_.Unbind();
        }
    }
}
