using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This class holds the behaviour for push buttons, e.g. on the surface.
    /// </summary>
    public class PushButtonBehaviour : MonoBehaviour, IPushButtonBehaviour
    {
        [SerializeField] private GameObject highlight;

        /// <summary>
        /// The GameObject is exposed as object, so callers need no Unity type.
        /// </summary>
        public object GameObject => gameObject;

        public void ActivateHighlight()
        {
            // The highlight is toggled only when its state actually changes, so it can be called
            // every frame.
            if (!highlight.activeSelf)
                highlight.SetActive(true);
        }

        public void DeactivateHighlight()
        {
            if (highlight.activeSelf)
                highlight.SetActive(false);
        }
    }
}
