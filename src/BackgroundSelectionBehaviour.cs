/*
 * Fills a UI dropdown with the names of the configured background materials. It applies a chosen
 * background by index to a renderer and a raw image, and for 2D video also to the video screen
 * layout. Options are added in array order, so a dropdown index is also a material index. The same
 * index is compared against Background enum values to pick the screen layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dropdown = UnityEngine.UI.Dropdown;

namespace TorlaNor
{
    public class BackgroundSelectionBehaviour : MonoBehaviour, IBackgroundSelection
    {
        [SerializeField] private Dropdown dropdown;
        [SerializeField] private Renderer backgroundRenderer;
        [SerializeField] private RawImage backgroundImage;
        [SerializeField] private Texture defaultBackground;
        [SerializeField] private Material[] backgroundMaterials;
        [SerializeField] private BackgroundVideoScreenBehaviour backgroundVideoScreenBehaviour;
        
        private readonly List<Dropdown.OptionData> optionData_ = new List<Dropdown.OptionData>();

        /// <summary>
        /// optionData_ is cleared first, so calling this again lists every material name once.
        /// </summary>
        public void CreateDropdown()
        {
            dropdown.ClearOptions();
            optionData_.Clear();
            foreach (Material backgroundMaterial in backgroundMaterials)
            {
                optionData_.Add(new Dropdown.OptionData { text = backgroundMaterial.name });
            }

            foreach (Dropdown.OptionData optionData in optionData_)
            {
                dropdown.options.Add(optionData);
            }

            dropdown.RefreshShownValue();
        }

        /// <summary>
        /// index must lie within backgroundMaterials or the array access throws; stereoscopy
        /// arrives as an int and is compared against Stereoscopy values.
        /// </summary>
        public void SetBackground(int index, int stereoscopy)
        {
            backgroundRenderer.material = backgroundMaterials[index];
            // For the Default entry the raw image shows defaultBackground instead of that
            // material's main texture.
            backgroundImage.texture = index == (int)Background.Default ? defaultBackground : backgroundMaterials[index].mainTexture;

            SetVideoScreenToBackground(index, stereoscopy);
        }

        private void SetVideoScreenToBackground(int index, int stereoscopy)
        {
            // The screen layout only changes for 2D video; for any other stereoscopy the screens
            // keep their last placement. Cinema and Studio each set both the equirectangular and
            // the VR screen, and any other index gets the default layout.
            if (stereoscopy.Equals((int)Stereoscopy.Video2D))
            {
                switch (index)
                {
                    case (int)Background.Cinema:
                        backgroundVideoScreenBehaviour.SetCinemaVideoScreenEqui();
                        backgroundVideoScreenBehaviour.SetCinemaVideoScreenVr();
                        break;
                    case (int)Background.Studio:
                        backgroundVideoScreenBehaviour.SetStudioVideoScreenEqui();
                        backgroundVideoScreenBehaviour.SetStudioVideoScreenVr();
                        break;
                    default:
                        backgroundVideoScreenBehaviour.SetDefaultVideoScreenEqui();
                        backgroundVideoScreenBehaviour.SetDefaultVideoScreenVr();
                        break;
                }
            }
        }
    }
}
