/*
 * Writes a button label to a 3D TextMesh, a UI Text, or both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class ButtonText : IButtonText
    {
        private readonly TextMesh buttonTextMesh_;
        private readonly Text buttonText_;

        public ButtonText(TextMesh buttonTextMesh, Text buttonText)
        {
            buttonTextMesh_ = buttonTextMesh;
            buttonText_ = buttonText;
        }

        /// <summary>
        /// Each target is optional; a null one is skipped, so a button can carry either kind of
        /// text component or both.
        /// </summary>
        public void SetText(string buttonText)
        {
            if (buttonTextMesh_ != null)
            {
                buttonTextMesh_.text = buttonText;
            }

            if (buttonText_ != null)
            {
                buttonText_.text = buttonText;
            }
        }
    }
}
