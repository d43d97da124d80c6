/*
 * Switches the visible parts of a controller between fixed presets and toggles the outlines around
 * the surrounding surfaces. Each overlay preset writes all six elements: the five GameObjects plus
 * the enabled flag of the selection handle renderer. The outcome is therefore the same whatever
 * preset was active before. SetOutlinesActive is independent of the presets and touches only the
 * five outline objects.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class DeviceVisualStateBehaviour : MonoBehaviour, IDeviceVisualStateBehaviour
    {
        #region Variables
        [SerializeField]
        private GameObject laserPointerParent = null;
        [SerializeField]
        private GameObject controllerModel = null;
        [SerializeField]
        private GameObject touchpad = null;
        [SerializeField]
        private GameObject helpOverlay = null;
        [SerializeField]
        private GameObject controllerInfoPanel = null;
        [SerializeField]
        private MeshRenderer selectionHandle = null;

        [Header("Surface outline box:")]
        [SerializeField]
        private GameObject dashboardOutline = null;
        [SerializeField]
        private GameObject roompresetListOutline = null;
        [SerializeField]
        private GameObject minimapOutline = null;
        [SerializeField]
        private GameObject meterbridgeOutline = null;
        [SerializeField]
        private GameObject sourceListOutline = null;
        #endregion Variables

        #region Methods
        /// <summary>
        /// Minimap preset: only the controller model and the selection handle are shown.
        /// </summary>
        public void SetMinimapOverlay()
        {
            helpOverlay.SetActive(false);
            touchpad.SetActive(false);
            laserPointerParent.SetActive(false);
            controllerInfoPanel.SetActive(false);
            controllerModel.SetActive(true);
            // selectionHandle is a MeshRenderer, so it is hidden through enabled rather than
            // SetActive, and its GameObject stays active.
            selectionHandle.enabled = true;
        }

        /// <summary>
        /// Main-space preset: everything is shown except the selection handle, which is the only
        /// element this preset turns off.
        /// </summary>
        public void SetMainSpaceOverlay()
        {
            helpOverlay.SetActive(true);
            touchpad.SetActive(true);
            laserPointerParent.SetActive(true);
            controllerInfoPanel.SetActive(true);
            controllerModel.SetActive(true);
            selectionHandle.enabled = false;
        }

        /// <summary>
        /// Touch-area preset: the selection handle alone stays on, and the controller model is
        /// hidden as well.
        /// </summary>
        public void SetTouchAreaOverlay()
        {
            helpOverlay.SetActive(false);
            touchpad.SetActive(false);
            laserPointerParent.SetActive(false);
            controllerInfoPanel.SetActive(false);
            controllerModel.SetActive(false);
            selectionHandle.enabled = true;
        }

        /// <summary>
        /// Turns every element off, including the selection handle renderer.
        /// </summary>
        public void SetNoOverlay()
        {
            helpOverlay.SetActive(false);
            touchpad.SetActive(false);
            laserPointerParent.SetActive(false);
            controllerInfoPanel.SetActive(false);
            controllerModel.SetActive(false);
            selectionHandle.enabled = false;
        }

        /// <summary>
        /// Ring-menu preset: the touchpad, info panel and model are shown, while the help overlay,
        /// laser pointer and selection handle are hidden.
        /// </summary>
        public void SetRingMenuOverlay()
        {
            helpOverlay.SetActive(false);
            touchpad.SetActive(true);
            laserPointerParent.SetActive(false);
            controllerInfoPanel.SetActive(true);
            controllerModel.SetActive(true);
            selectionHandle.enabled = false;
        }

        public void SetOutlinesActive(bool isActive)
        {
            // Activate or deactivate the borders to the other objects depending 
            // on the boolean parameter of this method
            if (isActive)
            {
                // Each outline is switched only when its activeSelf differs from the requested
                // state, so an outline already in that state is left untouched. activeSelf reads
                // the object's own flag, not whether a parent is inactive.
                if (dashboardOutline.activeSelf == false)
                {
                    dashboardOutline.SetActive(true);
                }
                if (roompresetListOutline.activeSelf == false)
                {
                    roompresetListOutline.SetActive(true);
                }
                if (minimapOutline.activeSelf == false)
                {
                    minimapOutline.SetActive(true);
                }
                if (meterbridgeOutline.activeSelf == false)
                {
                    meterbridgeOutline.SetActive(true);
                }
                if (sourceListOutline.activeSelf == false)
                {
                    sourceListOutline.SetActive(true);
                }
            }
            else
            {
                if (dashboardOutline.activeSelf == true)
                {
                    dashboardOutline.SetActive(false);
                }
                if (roompresetListOutline.activeSelf == true)
                {
                    roompresetListOutline.SetActive(false);
                }
                if (minimapOutline.activeSelf == true)
                {
                    minimapOutline.SetActive(false);
                }
                if (meterbridgeOutline.activeSelf == true)
                {
                    meterbridgeOutline.SetActive(false);
                }
                if (sourceListOutline.activeSelf == true)
                {
                    sourceListOutline.SetActive(false);
                }
            }
        }
        #endregion Methods
    }
}
