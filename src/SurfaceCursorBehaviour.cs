using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the SurfaceCursorUI and Buttons prefab
    /// </summary>
    public class SurfaceCursorBehaviour : MonoBehaviour
    {
        [SerializeField]
        private GameObject touchCursorLeft;
        [SerializeField]
        private GameObject touchCursorRight;
        [SerializeField]
        private GameObject touchCursorPlane;

        private ISurfaceCursor surfaceCursor_;

        [SerializeField]
        private float distanceToPlane = -16f;
        private ButtonBehaviour[] ButtonBehaviours { get; set; }
        
        /// <summary>
        /// Search all ButtonBehaviour gameobjects and create the surface cursor
        /// </summary>
        /// <param name="inputDevices">Interface to access the vr controllers</param>
        /// GetComponentsInChildren, gameObject: get ButtonBehaviour gameobject with also inactive ones
        public void Init(IInputDevices inputDevices)
        {
            // Includes inactive children, so buttons that are hidden at start still get the input
            // devices.
            ButtonBehaviours = gameObject.GetComponentsInChildren<ButtonBehaviour>(true);

            foreach(ButtonBehaviour button in ButtonBehaviours)
            {
                button.Init(inputDevices);
            }

            // Trigger and late update calls forward to this object, so Init must run before the
            // first physics or frame update.
            surfaceCursor_ = new SurfaceCursor(new PointToPlaneProjector(touchCursorPlane),inputDevices,touchCursorLeft,touchCursorRight,GetComponent<Collider>());
        }
        
        private void OnTriggerStay(Collider other)
        {
            surfaceCursor_.OnTriggerStay(other);
        }
        
        private void OnTriggerExit(Collider other)
        {
            surfaceCursor_.OnTriggerExit(other);
        }

        private void LateUpdate()
        {
            surfaceCursor_.LateUpdate(distanceToPlane);
        }
        
        
        /// <summary>
        /// Disable the cursors that appear on the buttons
        /// </summary>
        public void DisableCursors()
        {
            surfaceCursor_.DisableBothCursors();
        }
    }
}
