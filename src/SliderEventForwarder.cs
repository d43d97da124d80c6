/*
 * Re-raises a UI slider's value changes through its own serialized SliderEvent while the component
 * is enabled. Code can also set the slider value without that change being forwarded. OnEnable
 * adds the slider listener and the forwarding action, and OnDisable removes both.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TorlaNor
{
    public class SliderEventForwarder : MonoBehaviour
    {
        [SerializeField] private Slider slider;
        [SerializeField] private Slider.SliderEvent onValueChange;

        private event Action OnSliderChanged = () => { };
        /// <summary>
        /// True only during SetSliderValue, while the slider raises its change callback
        /// synchronously.
        /// </summary>
        private bool isBlockingEventHandler_;
        private UnityAction<float> onSliderValueChanged_;
        private Action forwardSliderValue_;

        private void OnEnable()
        {
            RegisterUnityEvents();
            // This forward and the onValueChanged listener are removed again in OnDisable, so a
            // change is forwarded once, and not while disabled.
            forwardSliderValue_ = () => onValueChange.Invoke(slider.value);
            OnSliderChanged += forwardSliderValue_;
        }

        private void OnDisable()
        {
            // Removal works because the exact delegate stored at registration is passed back; a
            // new lambda would not match.
            slider.onValueChanged.RemoveListener(onSliderValueChanged_);
            OnSliderChanged -= forwardSliderValue_;
        }

        private void RegisterUnityEvents()
        {
            onSliderValueChanged_ = value =>
            {
                if ( OnSliderChanged != null && !isBlockingEventHandler_)
                {
                    OnSliderChanged.Invoke();
                }
            };
            slider.onValueChanged.AddListener(onSliderValueChanged_);
        }

        public void SetSliderValue(float value)
        {
            // Setting the value fires onValueChanged at once, and the flag makes the listener skip
            // forwarding, so changes made through this method never reach onValueChange.
            isBlockingEventHandler_ = true;
            slider.value = value;
            isBlockingEventHandler_ = false;
        }
    }
}
