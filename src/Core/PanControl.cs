/*
 * Pairs a track's pan value with its pan touch flag. The pan control is created with notifyOnSet
 * true, so setting Value here raises ValueChanged locally as well as when the DAW reports a
 * change. Touch and Release send 1 and 0 on the touch address and raise no event.
 */
using System;

namespace TorlaNor.Core
{
    public class PanControl : IPanControl
    {
        readonly IDawControl<float> panCtrl_;
        readonly IDawControl<float> panTouchCtrl_;

        public PanControl(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, IDawControlFactory dawControlFactory = null)
        {
            dawControlFactory = dawControlFactory ?? new DawControlFactory();
            panCtrl_ = dawControlFactory.Create<float>(id, "/track/{0}/pan", oscTransmitter, oscReceiver, true);
            panTouchCtrl_ = dawControlFactory.Create<float>(id, "/track/{0}/pan/touch", oscTransmitter, oscReceiver);
        }

        public float Value
        {
            get => panCtrl_.Value;
            set => panCtrl_.Value = value;
        }

        public void Touch()
        {
            panTouchCtrl_.Value = 1;
        }

        public void Release()
        {
            panTouchCtrl_.Value = 0;
        }

        public event Action ValueChanged
        {
            add
            {
                panCtrl_.ValueChanged += value;
            }
            remove
            {
                panCtrl_.ValueChanged -= value;
            }
        }
    }
}
