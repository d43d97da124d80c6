/*
 * Exposes one dropdown entry's inspector-assigned toggle and text read-only, so other components
 * can restyle the entry.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Component for the DropdownItemBehaviour
    /// </summary>
    public class DropdownItemBehaviour : MonoBehaviour
    {
        [SerializeField] 
        private Toggle itemToggle;
        [SerializeField] 
        private Text itemText;

        public Toggle ItemToggle => itemToggle;
        public Text ItemText => itemText;
    }
}
