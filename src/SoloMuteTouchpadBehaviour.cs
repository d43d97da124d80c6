using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Component for the SoloMuteTouchpadBehaviour prefab
    /// </summary>
    public class SoloMuteTouchpadBehaviour : MonoBehaviour, ISoloMuteTouchpadBehaviour
    {
        [SerializeField]
        private Toggle soloMuteTouchpad;
        [SerializeField]
        private Toggle solo;
        [SerializeField]
        private Toggle mute;
        
        /// <inheritdoc/>
        /// isOn: in Show, Hide
        public void Show()
        {
            // Show and Hide only switch this toggle on or off; they do not change the object's
            // active state.
            soloMuteTouchpad.isOn = true;
        }

        /// <inheritdoc/>
        /// isOn: in Show, Hide
        public void Hide()
        {
            soloMuteTouchpad.isOn = false;
        }
        
        /// <inheritdoc/>
        public void SetSolo()
        {
            // Solo and mute are always set as a pair, so exactly one is on after either call.
            solo.isOn = true;
            mute.isOn = false;
        }

        /// <inheritdoc/>
        public void SetMute()
        {
            solo.isOn = false;
            mute.isOn = true;
        }
    }
}
