/*
 * Drives a four-direction touchpad overlay for choosing automation modes. One toggle shows or
 * hides the whole pad, and four direction toggles mark which direction is highlighted. Three label
 * components, a separate down-label object and a background image switch between two label sets.
 * The label methods and the highlight methods are independent, so a caller picks the label set and
 * then highlights a direction. Each highlight call clears all four direction toggles before
 * setting one, so through these methods at most one direction is on at a time.
 */
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class AutomationModeTouchpadBehaviour : MonoBehaviour, IAutomationModeTouchpadBehaviour
    {
        [SerializeField] private Toggle automationModeTouchpad;

        [SerializeField] private Toggle up;
        [SerializeField] private Toggle right;
        [SerializeField] private Toggle down;
        [SerializeField] private Toggle left;

        [SerializeField] private ToggleLabelerBehaviour upLabelLabelerBehaviour_;
        [SerializeField] private ToggleLabelerBehaviour rightLabelLabelerBehaviour_;
        [SerializeField] private GameObject downLabelObject;
        [SerializeField] private ToggleLabelerBehaviour leftLabelLabelerBehaviour_;

        [SerializeField] private Image touchpadModeBackground;
        [SerializeField] private Sprite defaultBackground;
        [SerializeField] private Sprite SKIBackground;

        public void Show()
        {
            automationModeTouchpad.isOn = true;
        }

        public void Hide()
        {
            automationModeTouchpad.isOn = false;
        }

        /// <summary>
        /// The default set labels up, right and left with Trim, Latch and Touch, shows the separate
        /// down-label object and restores the default sprite; no text is written for down here.
        /// </summary>
        public void ShowDefaultAutomationModeLabels()
        {
            upLabelLabelerBehaviour_.SetLabelText(AutomationModeTextPresenter.ToString(AutomationMode.Trim));
            rightLabelLabelerBehaviour_.SetLabelText(AutomationModeTextPresenter.ToString(AutomationMode.Latch));
            leftLabelLabelerBehaviour_.SetLabelText(AutomationModeTextPresenter.ToString(AutomationMode.Touch));

            downLabelObject.SetActive(true);

            touchpadModeBackground.sprite = defaultBackground;
        }

        /// <summary>
        /// The SKI set hides the down label entirely, so only up, right and left carry a mode
        /// (Read, ReadWrite, Off), and the SKI sprite replaces the background.
        /// </summary>
        public void ShowSKIAutomationModeLabels()
        {
            upLabelLabelerBehaviour_.SetLabelText(AutomationModeTextPresenter.
                                                  ToString(AutomationMode.SKI_Read));
            rightLabelLabelerBehaviour_.SetLabelText(AutomationModeTextPresenter.
                                                     ToString(AutomationMode.SKI_ReadWrite));
            leftLabelLabelerBehaviour_.SetLabelText(AutomationModeTextPresenter.
                                                    ToString(AutomationMode.SKI_Off));

            downLabelObject.SetActive(false);

            touchpadModeBackground.sprite = SKIBackground;
        }

        public void HighlightUp()
        {
            UnhighlightAll();
            up.isOn = true;
        }

        public void HighlightRight()
        {
            UnhighlightAll();
            right.isOn = true;
        }

        public void HighlightDown()
        {
            UnhighlightAll();
            down.isOn = true;
        }

        public void HighlightLeft()
        {
            UnhighlightAll();
            left.isOn = true;
        }

        /// <summary>
        /// Called before every highlight so the previously highlighted direction's toggle does not
        /// stay on next to the new one.
        /// </summary>
        private void UnhighlightAll()
        {
            up.isOn = false;
            right.isOn = false;
            down.isOn = false;
            left.isOn = false;
        }
    }
}
