using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Forwards slider changes made by the user to onValueChange. Values set through SetSliderValue
    /// are not forwarded.
    /// </summary>
    public class SliderEventForwarder : MonoBehaviour
    {
        [SerializeField] private Slider slider;
        [SerializeField] private Slider.SliderEvent onValueChange;

        private event Action OnSliderChanged = () => { };
        private bool isBlockingEventHandler_;

        private void OnEnable()
        {
            RegisterUnityEvents();
            // This lambda is added on every OnEnable and never removed. Each enable after the
            // first adds another forward, and another onValueChanged listener as well.
            OnSliderChanged += () => onValueChange.Invoke(slider.value);
        }

        private void RegisterUnityEvents()
        {
            slider.onValueChanged.AddListener(value =>
            {
                if ( OnSliderChanged != null && !isBlockingEventHandler_)
                {
                    OnSliderChanged.Invoke();
                }
            });
        }

        public void SetSliderValue(float value)
        {
            // The flag blocks forwarding for the synchronous onValueChanged callback raised by the
            // assignment below.
            isBlockingEventHandler_ = true;
            slider.value = value;
            isBlockingEventHandler_ = false;
        }
    }
}
