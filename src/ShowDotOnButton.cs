/*
 * Shows the touch cursor dot while a trigger overlaps a collider tagged vrbutton, timelineSlider
 * or marker, and hides it when that collider leaves or whenever this component is enabled.
 */
using UnityEngine;

namespace TorlaNor
{
    public class ShowDotOnButton : MonoBehaviour
    {
        [SerializeField] private GameObject touchCursorDot;

        /// <summary>
        /// The dot starts hidden each time the object is enabled.
        /// </summary>
        private void OnEnable()
        {
            touchCursorDot.SetActive(false);
        }

        private void OnTriggerStay(Collider other)
        {
            if (other.gameObject.CompareTag("vrbutton") || other.gameObject.CompareTag("timelineSlider") || other.gameObject.CompareTag("marker"))
            {
                touchCursorDot.SetActive(true);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("vrbutton") || other.gameObject.CompareTag("timelineSlider") || other.gameObject.CompareTag("marker"))
            {
                touchCursorDot.SetActive(false);
            }
        }
    }
}
