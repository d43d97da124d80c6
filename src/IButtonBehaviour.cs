using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// A button in the scene that can be labelled, shown or hidden, and moved.
    /// </summary>
    public interface IButtonBehaviour
    {
        void SetButtonText(string value);
        /// <summary>
        /// Activating also sets the toggle state on, deactivating sets it off.
        /// </summary>
        void SetButtonActive();
        void SetButtonInactive();
        Vector3 GetLocalPosition();
        void SetLocalPosition(Vector3 position);
    }
}
