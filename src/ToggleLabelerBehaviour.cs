using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Component for the ToggleLabelerBehaviour prefab
    /// </summary>
    public class ToggleLabelerBehaviour : MonoBehaviour
    {
        [SerializeField]
        private Text onLabelText;
        [SerializeField]
        private Text offLabelText;

        /// <summary>
        /// Set the label for both on and of labels
        /// </summary>
        /// <param name="label">The new label for the labels</param>
        /// Set: Set both off and on label text to given text
        public void SetLabelText(string label)
        {
            // Both labels get the same text, so the label stays the same whichever state is shown.
            onLabelText.text = label;
            offLabelText.text = label;
        }
    }
}
