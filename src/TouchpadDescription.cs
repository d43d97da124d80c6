/*
 * Shows exactly one of four serialized touchpad tool displays at a time: each Show method hides
 * all four, then shows the requested one. The read-only properties hand out the same behaviours
 * through their interfaces.
 */
namespace TorlaNor
{
    using UnityEngine;

    public class TouchpadDescription : MonoBehaviour, ITouchpadDescription
    {
        [SerializeField] private LevelTouchpadBehaviour levelTouchpadBehaviour;
        [SerializeField] private PositionTouchpadBehaviour positionTouchpadBehaviour;
        [SerializeField] private SoloMuteTouchpadBehaviour soloMuteTouchpadBehaviour;
        [SerializeField] private AutomationModeTouchpadBehaviour automationModeTouchpadBehaviour;

        /// <summary>
        /// HideAll runs first, so switching tools never leaves two displays visible; e.g. after
        /// ShowLevelTool, calling ShowPositionTool hides the level display.
        /// </summary>
        public void ShowLevelTool()
        {
            HideAll();
            levelTouchpadBehaviour.Show();
        }

        public void ShowPositionTool()
        {
            HideAll();
            positionTouchpadBehaviour.Show();
        }

        public void ShowSoloMuteTool()
        {
            HideAll();
            soloMuteTouchpadBehaviour.Show();
        }

        public void ShowAutomationModeTool()
        {
            HideAll();
            automationModeTouchpadBehaviour.Show();
        }

        /// <summary>
        /// Private, so outside callers can only switch between tools and cannot hide all four
        /// through this class.
        /// </summary>
        private void HideAll()
        {
            levelTouchpadBehaviour.Hide();
            positionTouchpadBehaviour.Hide();
            soloMuteTouchpadBehaviour.Hide();
            automationModeTouchpadBehaviour.Hide();
        }

        /// <summary>
        /// These return the serialized fields as interfaces, so callers act on the same objects
        /// that Show and Hide use.
        /// </summary>
        public ILevelTouchpadBehaviour LevelTouchpadBehaviour
        {
            get { return levelTouchpadBehaviour; }
        }

        public IPositionTouchpadBehaviour PositionTouchpadBehaviour
        {
            get { return positionTouchpadBehaviour; }
        }

        public ISoloMuteTouchpadBehaviour SoloMuteTouchpadBehaviour
        {
            get { return soloMuteTouchpadBehaviour; }
        }

        public IAutomationModeTouchpadBehaviour AutomationModeTouchpadBehaviour
        {
            get { return automationModeTouchpadBehaviour; }
        }
    }
}
