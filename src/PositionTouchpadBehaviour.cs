/*
 * Drives the position touchpad's UI toggles: one shows the pad and two choose a further or closer
 * distance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// This class holds the behaviour for the position touchpad.
    /// </summary>
    public class PositionTouchpadBehaviour : MonoBehaviour, IPositionTouchpadBehaviour
    {
        [SerializeField] private Toggle positionTouchpad;
        [SerializeField] private Toggle furtherDistance;
        [SerializeField] private Toggle closerDistance;
        
        public void Show()
        {
            positionTouchpad.isOn = true;
        }

        public void Hide()
        {
            positionTouchpad.isOn = false;
        }

        /// <summary>
        /// Sets only the further toggle; SelectNone is what clears a previous choice.
        /// </summary>
        public void SelectFurther()
        {
            furtherDistance.isOn = true;
        }

        public void SelectCloser()
        {
            closerDistance.isOn = true;
        }

        public void SelectNone()
        {
            // Clears both distance choices at once.
            furtherDistance.isOn = false;
            closerDistance.isOn = false;
        }
    }
}
