/*
 * Builds the minimap zoom controller from five zoom buttons and three ring distance labels, and
 * passes max range events from Unity on to it. Init must run before UnityEventSetMaxRange, which
 * uses the controller Init creates.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This class holds the behaviour for the minimap's zoom level.
    /// </summary>
    public class MinimapZoomBehaviour : MonoBehaviour
    {

        [SerializeField] private TextMesh innerRingDistanceText;
        
        [SerializeField] private TextMesh middleRingDistanceText;
        
        [SerializeField] private TextMesh outerRingDistanceText;
        
        [SerializeField] private ButtonBehaviour[] zoomButtonsBehaviour;

        public IMinimapZoomController MinimapZoomController { get; private set; }
        private IMinimapZoomRangeText MinimapZoomRangeText { get; set; }
        private IButtonController[] ButtonControllers { get; set; }

        public void Init(IMinimapBehaviour minimapBehaviour)
        {
            SetButtonControllers();
            MinimapZoomRangeText = new MinimapZoomRangeText(innerRingDistanceText, middleRingDistanceText, outerRingDistanceText);
            // The button controllers and the range text must exist before this line, because the
            // controller receives both.
            MinimapZoomController = new MinimapZoomController(ButtonControllers, minimapBehaviour, MinimapZoomRangeText);
        }

        private void SetButtonControllers()
        {
            // Only the first five serialized buttons are used; fewer than five entries makes the
            // loop throw IndexOutOfRangeException.
            ButtonControllers = new IButtonController[5];
            for (var i = 0; i < ButtonControllers.Length; i++)
            {
                ButtonControllers[i] = zoomButtonsBehaviour[i].Controller;
            }
        }

        public void UnityEventSetMaxRange(int maxRange)
        {
            MinimapZoomController.UnityEventSetMaxRange(maxRange);
        }
    }
}
