/*
 * Shows a slider's current value followed by a degree sign in a UI Text, refreshing it on enable
 * and whenever the public method is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class InputFieldValueFromSlider : MonoBehaviour
    {
        [SerializeField]
        Slider slider;

        [SerializeField]
        Text text;
        
        void OnEnable()
        {
            UnityEventShowValueOnInputField();
        }

        public void UnityEventShowValueOnInputField()
        {
            text.text = slider.value + "°";
        }
    }
}
