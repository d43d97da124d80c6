/*
 * At start, walks the direct children of the dropdown content in transform order and turns each
 * child whose name contains "HEADER" into a non-selectable header: it gets the next entry of
 * headerNames, the header font and a disabled toggle.
 */
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the HeaderItemBehaviour
    /// </summary>
    public class DropdownHeaderItemBehaviour : MonoBehaviour
    {
        [SerializeField]
        private string[] headerNames = {"MONO/STEREO", "HORIZONTAL PLANE", "WITH HEIGHTS"};

        [SerializeField]
        private Font headerFont;
        [SerializeField]
        private Transform dropdownContent;

        private void Start()
        {
            SetHeaderNames();
        }

        /// <summary>
        /// Set Header Names for each header
        /// </summary>
        private void SetHeaderNames()
        {
            // Only header children advance the counter, so the third header child gets
            // headerNames[2] however many plain items lie between.
            var headerCounter = 0u;
            foreach (Transform child in dropdownContent)
            {
                if (child.name.Contains("HEADER"))
                {
                    DropdownItemBehaviour contentItem =  child.GetComponent<DropdownItemBehaviour>();
                    contentItem.ItemText.text = headerNames[headerCounter];
                    contentItem.ItemText.font = headerFont;
                    // The toggle is disabled so the header row cannot be picked as an option.
                    contentItem.ItemToggle.interactable = false;
                    headerCounter++;
                }
            }
        }
    }
}
