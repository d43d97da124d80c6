/*
 * Wraps one named per-track parameter as a float value control plus an int touch control, both
 * created through the DAW control factory. It also binds a receiver handler for the parameter's
 * disabled message, which raises Disabled. Value reads and writes go straight through to the float
 * control, and ValueChanged subscriptions are forwarded to it. Dispose releases both controls and
 * unbinds the disabled handler.
 */
using System;

namespace TorlaNor.Core
{
    public class VirtualParameter : IVirtualParameter
    {
        public event Action ValueChanged
        {
            add { parameterCtrl_.ValueChanged += value; }
            remove { parameterCtrl_.ValueChanged -= value; }
        }

        public event Action Disabled = () => { };

        readonly IDawControl<float> parameterCtrl_;
        readonly IDawControl<int> parameterTouchCtrl_;
        readonly IOscReceiver oscReceiver_;
        readonly Guid disabledBindId_;

        public VirtualParameter(int id, string parameterName, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver,
            IDawControlFactory dawControlFactory = null)
        {
            oscReceiver_ = oscReceiver;
            dawControlFactory = dawControlFactory ?? new DawControlFactory();
            var paramAddress = "/track/{0}/" + parameterName;
            parameterCtrl_ = dawControlFactory.Create<float>(id, paramAddress, oscTransmitter, oscReceiver);
            var touchParamAddress = "/track/{0}/" + parameterName + "/touch";
            parameterTouchCtrl_ = dawControlFactory.Create<int>(id, touchParamAddress, oscTransmitter, oscReceiver);
            // This address is formatted here with a one-based track number. For example, id 0 with
            // "gain" gives "/track/1/gain/disabled".
            var disableParamAddress = string.Format("/track/{0}/" + parameterName + "/disabled", id + 1);
            // The returned Guid is kept so that Dispose can unbind exactly this handler.
            disabledBindId_ = oscReceiver.Bind(disableParamAddress, message => Disabled());
        }

        public int TouchState
        {
            // Write-only: each assignment is passed to the touch control.
            set { parameterTouchCtrl_.Value = value; }
        }

        public float Value
        {
            get { return parameterCtrl_.Value; }
            set { parameterCtrl_.Value = value; }
        }

        public void Dispose()
        {
            if (parameterCtrl_ != null) parameterCtrl_.Dispose();
            if (parameterTouchCtrl_ != null) parameterTouchCtrl_.Dispose();
            oscReceiver_.Unbind(disabledBindId_);
        }
    }
}
