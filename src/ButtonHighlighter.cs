/*
 * Shows the highlight object while the button is highlighted and hides it otherwise, by switching
 * that object's active state.
 */
using UnityEngine;

namespace TorlaNor
{
    public class ButtonHighlighter : IButtonHighlighter
    {
        private readonly GameObject highlight_;

        public ButtonHighlighter(GameObject highlight)
        {
            highlight_ = highlight;
        }

        public void SetHighlight(bool isActive)
        {
            highlight_.SetActive(isActive);
        }
    }
}
