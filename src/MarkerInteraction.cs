/*
 * Routes a controller's trigger contacts to two timeline interactors. Objects tagged "marker" go
 * to the marker interactor, and the in and out objects go to the loop selection interactor. Update
 * passes the device handle's world position to both each frame, marker interactor first, and each
 * one decides from the input device whether a press applies to it.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MarkerInteraction : IMarkerInteraction
    {
        private readonly ITimelineInteractor loopSelectionTimelineInteractor_;
        private readonly ITimelineInteractor markerTimelineInteractor_;

        private readonly Transform deviceHandleTransform_;
        private readonly GameObject inMarker_;
        private readonly GameObject outMarker_;

        public MarkerInteraction(IInputDevice inputDevice,
                                  IMarkerController markerController,
                                  ILoopSelectionController loopSelectionController,
                                  ILoopSelectionBehaviour loopSelectionBehaviour,
                                  ITimelineUtility timelineUtility,
                                  GameObject inMarker,
                                  GameObject outMarker,
                                  Transform deviceHandleTransform,
                                  ITimelineInteractor markerTimelineInteractor = null,
                                  ITimelineInteractor loopSelectionTimelineInteractor = null)
        {
            deviceHandleTransform_ = deviceHandleTransform;
            inMarker_ = inMarker;
            outMarker_ = outMarker;

            // Both interactors share the input device. The in and out markers passed here are the
            // same objects the trigger checks compare against.
            markerTimelineInteractor_ = markerTimelineInteractor ?? new MarkerInteractor(inputDevice, markerController);
            loopSelectionTimelineInteractor_ = loopSelectionTimelineInteractor ?? 
            new LoopSelectionInteractor(inputDevice, loopSelectionController, timelineUtility, loopSelectionBehaviour, inMarker, outMarker);
        }

        public void Update()
        {
            // This is a world position; each interactor converts it into the grabbed object's
            // parent space.
            Vector3 position = deviceHandleTransform_.position;
            markerTimelineInteractor_.Process(position);
            loopSelectionTimelineInteractor_.Process(position);
        }

        public void OnTriggerStay(Collider other)
        {
            // Attach runs on every frame of contact. The tag check comes first, so an in or out
            // marker tagged "marker" would go to the marker interactor.
            if (other.gameObject.CompareTag("marker"))
            {
                markerTimelineInteractor_.Attach(other.gameObject);
            }
            else if (other.gameObject == inMarker_ ||
                     other.gameObject == outMarker_)
            {
                loopSelectionTimelineInteractor_.Attach(other.gameObject);
            }
        }

        public void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag("marker"))
            {
                markerTimelineInteractor_.Detach(other.gameObject);
            }
            else if (other.gameObject == inMarker_ ||
                   other.gameObject == outMarker_)
            {
                loopSelectionTimelineInteractor_.Detach(other.gameObject);
            }
        }
    }
}
