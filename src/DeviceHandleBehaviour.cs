/*
 * Drives a hand-held input device each frame. Init stores the device and a convertor and builds a
 * MarkerInteraction from the controllers, the in and out marker objects and this transform.
 * Unity's Update, LateUpdate and trigger callbacks then fan out to those objects. Init has to run
 * before the first Update, since every callback dereferences the fields it sets.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class DeviceHandleBehaviour : MonoBehaviour
    {
        [SerializeField]
        private LaserPointerBehaviour laserPointerBehaviour = null;
        [SerializeField]
        private GameObject inMarker = null;
        [SerializeField]
        private GameObject outMarker = null;

        private IInputDeviceConvertor inputDeviceConvertor_;
        private IMarkerInteraction markerInteraction_;
        private IInputDevice inputDevice_;

        public void Init(IInputDevice inputDevice, IInputDeviceConvertor inputDeviceConvertor, IMarkerController markerController, ILoopSelectionController loopSelectionController, ITimelineUtility timelineUtility, ILoopSelectionBehaviour loopSelectionBehaviour)
        {
            inputDeviceConvertor_ = inputDeviceConvertor;
            inputDevice_ = inputDevice;
            markerInteraction_ = new MarkerInteraction(inputDevice, markerController, loopSelectionController, loopSelectionBehaviour, timelineUtility, inMarker, outMarker, this.transform);
        }

        private void Update()
        {
            // The laser pointer gets the device pose and the x component of the trigger axis
            // before the convertor and the marker interaction update in this frame.
            laserPointerBehaviour.UpdateLaserPointer(inputDevice_.Position, inputDevice_.ForwardVector, inputDevice_.TriggerAxis.x);
            inputDeviceConvertor_.Update();
            markerInteraction_.Update();
        }

        private void LateUpdate()
        {
            inputDeviceConvertor_.LateUpdate();
        }

        private void OnTriggerEnter(Collider other)
        {
            // Trigger entry goes only to the convertor, while stay and exit also reach the marker
            // interaction.
            inputDeviceConvertor_.OnTriggerEnter(other);
        }

        private void OnTriggerStay(Collider other)
        {
            inputDeviceConvertor_.OnTriggerStay(other);
            markerInteraction_.OnTriggerStay(other);
        }

        private void OnTriggerExit(Collider other)
        {
            inputDeviceConvertor_.OnTriggerExit(other);
            markerInteraction_.OnTriggerExit(other);
        }
    }
}
