using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the ToggleButtonBehaviour prefab
    /// </summary>
    public class ToggleButtonBehaviour : MonoBehaviour, IToggleButtonBehaviour
    {
        [SerializeField]
        private GameObject highlight;
        [SerializeField]
        private GameObject onObject;
        [SerializeField]
        private GameObject offObject;

        /// <summary>
        /// Typed as object, so callers must cast to use it as a GameObject.
        /// </summary>
        public object GameObject => gameObject;

        /// <summary>
        /// Activates the highlight object.
        /// </summary>
        /// SetActive: Sets it to true
        public void ActivateHighlight()
        {
            highlight.SetActive(true);
        }

        /// <summary>
        /// Deactivates the highlight object.
        /// </summary>
        /// SetActive: Sets it to false
        public void DeactivateHighlight()
        {
            highlight.SetActive(false);
        }

        public bool State
        {
            set
            {
                // The on and off objects are always switched opposite each other, so only one is
                // visible.
                if (value)
                {
                    onObject.SetActive(true);
                    offObject.SetActive(false);
                }
                else
                {
                    onObject.SetActive(false);
                    offObject.SetActive(true);
                }
            }
        }
    }
}
