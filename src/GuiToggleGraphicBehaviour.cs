/*
 * Shows one of two images to match a Toggle: the on image when the toggle is on and the off image
 * otherwise. The images are set once in Awake for the initial state and again each time
 * UnityEventSwitchGraphic is called.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class GuiToggleGraphicBehaviour : MonoBehaviour
    {
        [SerializeField]
        private GameObject imgOn = null;
        [SerializeField]
        private GameObject imgOff = null;
        [SerializeField]
        private Toggle toggle = null;

        void Awake()
        {
            UnityEventSwitchGraphic();
        }

        public void UnityEventSwitchGraphic()
        {
            if (toggle.isOn)
            {
                imgOn.SetActive(true);
                imgOff.SetActive(false);
            }
            else
            {
                imgOn.SetActive(false);
                imgOff.SetActive(true);
            }
        }
    }
}
