/*
 * Combines three DawControl floats for one track's fader (the normalized volume, the volume in dB
 * and a touch flag) and adds a one-shot reset message. Volume and dB change events are forwarded
 * straight to the inner controls, so subscribers end up attached to those controls rather than to
 * this object. The dB value has no setter here, so it changes only through incoming messages.
 * Touch state is sent on every set, but TouchChanged fires only when the touched flag flips.
 */
using System;

namespace TorlaNor.Core
{
    public class FaderControl : IFaderControl, System.IDisposable
    {
        public event Action TouchChanged = () => { };
        public event Action ValueChanged
        {
            add
            {
                faderCtrl_.ValueChanged += value;
            }
            remove
            {
                faderCtrl_.ValueChanged -= value;
            }
        }

        public event Action DbValueChanged
        {
            add
            {
                dBFaderCtrl_.ValueChanged += value;
            }
            remove
            {
                dBFaderCtrl_.ValueChanged -= value;
            }
        }

        private readonly IDawControl<float> dBFaderCtrl_;
        private readonly IDawControl<float> faderCtrl_;
        private readonly IDawControl<float> faderTouchCtrl_;

        private readonly IOscTransmitter oscTransmitter_;

        private readonly OscMessage resetMessage_;

        public FaderControl(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, IDawControlFactory dawControlFactory = null)
        {
            dawControlFactory = dawControlFactory ?? new DawControlFactory();
            faderCtrl_ = dawControlFactory.Create<float>(id, "/track/{0}/volume", oscTransmitter, oscReceiver);
            dBFaderCtrl_ = dawControlFactory.Create<float>(id, "/track/{0}/volume/db", oscTransmitter, oscReceiver);
            faderTouchCtrl_ = dawControlFactory.Create<float>(id, "/track/{0}/volume/touch", oscTransmitter, oscReceiver);
            oscTransmitter_ = oscTransmitter;
            // The message is built once because its address depends only on id. It carries no
            // arguments and is reused by every Reset call.
            resetMessage_ = new OscMessage(String.Format("/track/{0}/volume/reset", id + 1));
        }

        public bool IsTouched { get; private set; }
        public float TouchState
        {
            set
            {
                faderTouchCtrl_.Value = value;
                // Only exactly 1 counts as touched, so 0.5 and 0 both leave it untouched, yet the
                // line above still forwards every value to the DAW.
                var touched = value == 1f;
                if (IsTouched == touched)
                {
                    return;
                }
                IsTouched = touched;
                TouchChanged();
            }
        }

        public float Value
        {
            get { return faderCtrl_.Value; }
            set
            {
                faderCtrl_.Value = value;
            }
        }

        public float dBValue
        {
            get
            {
                return dBFaderCtrl_.Value;
            }
        }

        public void Reset()
        {
            oscTransmitter_.Send(resetMessage_);
        }

        public void Dispose()
        {
            if (dBFaderCtrl_ != null)
            {
                dBFaderCtrl_.Dispose();
            }
            if (faderCtrl_ != null)
            {
                faderCtrl_.Dispose();
            }
            if (faderTouchCtrl_ != null)
            {
                faderTouchCtrl_.Dispose();
            }
        }
    }
}
