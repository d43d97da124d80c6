/*
 * Drives one preset row: the row's button event raises PresetSelected and then hides the surface
 * cursors, and setters write the shown name and toggle the active-preset highlight.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Component for the RoomPresetListItemBehaviour prefab
    /// </summary>
    public class RoomPresetListItemBehaviour : MonoBehaviour, IRoomPresetListItemBehaviour
    {
        [SerializeField] private Text presetNameText;
        [SerializeField] private GameObject activePresetObj;
        [SerializeField] private SurfaceCursorBehaviour surfaceCursor;

        /// <summary>
        /// Starts with an empty handler, so Invoke works even with no subscribers.
        /// </summary>
        public event Action PresetSelected = () => { };

        /// <summary>
        /// Invoke the preset load with the selected preset.
        /// </summary>
        public void UnityEventSelectPreset()
        {
            PresetSelected.Invoke();
            // Cursors are hidden after the subscribers have run.
            surfaceCursor.DisableCursors();
        }

        public string PresetName
        {
            set { presetNameText.SetTextAndForceRefresh(value); }
        }

        public bool ActiveHighlight
        {
            set { activePresetObj.SetActive(value); }
        }
    }
}
