using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Component for the speakerSetupSelectionPanel prefab
    /// </summary>
    public class SpeakerSetupSelectionBehaviour : MonoBehaviour, ISpeakerSetupSelection
    {
        [SerializeField]
        private Dropdown dropdown;
        [SerializeField]
        private GameObject[] speakerSetupPrefabs;

        /// <summary>
        /// Options are kept in a field, which CreateDropdown clears before it lists the prefab
        /// names.
        /// </summary>
        private readonly List<Dropdown.OptionData> optionData_ = new List<Dropdown.OptionData>();

        /// <summary>
        /// Create a speaker dropdown list with the names of the available speaker setup prefabs
        /// </summary>
        /// ClearOptions: Used to clear existing items
        /// AddRange: Used to fill new speaker names for the dropdown
        public void CreateDropdown()
        {
            dropdown.ClearOptions();
            optionData_.Clear();

            foreach (GameObject speaker in speakerSetupPrefabs)
            {
                // Each option text is the prefab's object name, so option order matches the prefab
                // array order.
                optionData_.Add(new Dropdown.OptionData() {text = speaker.name});
            }

            foreach (Dropdown.OptionData data in optionData_)
            {
                dropdown.options.Add(data);
            }

            // Updates the caption, since options were added to the list directly.
            dropdown.RefreshShownValue();
        }

        /// <summary>
        /// Set the speaker setup to the newly selected speaker
        /// </summary>
        /// <param name="index">The index of the dropdown interface</param>
        /// First Where: currently active gameobject is found
        /// gameObject.SetActive: Current active gameobject is disabled
        /// speakerSetupPrefabs[index].SetActive: New speaker setup is enabled
        public void SetSpeakerSetup(int index)
        {
            // find currently enabled setup object
            GameObject currentSpeakerSetup =
                speakerSetupPrefabs.Where(prefab => prefab.activeSelf).First();

            // First throws if no setup is active, so exactly one setup must be active before this
            // is called.
            currentSpeakerSetup.SetActive(false);
            // The dropdown index is used directly as the prefab index, which relies on the options
            // being in prefab order.
            speakerSetupPrefabs[index].SetActive(true);
        }
    }
}
