using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// The logic of a button pressed with a controller: touch, highlight, click and toggle state.
    /// </summary>
    public interface IButtonController
    {
        /// <summary>
        /// The hand that clicked last.
        /// </summary>
        IHand Hand { get; }
        bool IsHighlighted { set; }
        /// <summary>
        /// Write-only: allows or blocks clicks per hand.
        /// </summary>
        bool InteractionAllowedRightHand { set; }
        bool InteractionAllowedLeftHand { set; }

        void Update();
        void OnTriggerStay(Collider other);
        void OnTriggerExit(Collider other);
        void ResetState();
        void SetHighlight();
        void SetToggleState(bool isOn);
        bool IsToggled();
        void SetButtonText(string buttonText);
    }
}
