/*
 * Unity component holding the calibration overlay: a progress fill image, a background,
 * instruction text and a canvas object, each shown or hidden by its own method. After Init, HMD
 * connection events show the canvas on connect and hide it when the HMD is not connected or
 * disconnects. ShowCanvas and HideCanvas switch only the canvas object, while ActivateSelf and
 * DeactivateSelf switch this component's own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class CalibrationCanvas : MonoBehaviour, ICalibrationCanvas
    {
        [SerializeField]
        private Image fillImage;
        
        [SerializeField]
        private GameObject background;
        
        [SerializeField]
        private GameObject instructionText;
        
        [SerializeField]
        private GameObject canvas;

        public void Init(IHmdConnection hmdConnection)
        {
            hmdConnection.HmdConnected += ShowCanvas;
            hmdConnection.HmdNotConnected += HideCanvas;
            hmdConnection.HmdDisconnected += HideCanvas;
        }

        public void ShowCanvas()
        {
            canvas.SetActive(true);
        }

        public void HideCanvas()
        {
            canvas.SetActive(false);
        }

        public void ShowInstructionText()
        {
            instructionText.SetActive(true);
        }

        public void ShowProgressBar()
        {
            fillImage.gameObject.SetActive(true);
        }

        public void ShowBackground()
        {
            background.SetActive(true);
        }

        public void HideInstructionText()
        {
            instructionText.SetActive(false);
        }

        public void HideProgressBar()
        {
            fillImage.gameObject.SetActive(false);
        }

        public void HideBackground()
        {
            background.SetActive(false);
        }

        /// <summary>
        /// progress is the fill fraction of the image, from 0 for empty to 1 for full, such as 0.25
        /// for a quarter.
        /// </summary>
        public void UpdateProgressBar(float progress)
        {
            fillImage.fillAmount = progress;
        }
        
        public void DeactivateSelf()
        {
            gameObject.SetActive(false);
        }

        public void ActivateSelf()
        {
            gameObject.SetActive(true);
        }
    }
}
