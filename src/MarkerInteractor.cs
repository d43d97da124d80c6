/*
 * Lets the controller grab a timeline marker, drag it to a new time, or delete it with a double
 * press. Process runs once per frame and moves through StandBy, Trying and Dragging. A press on a
 * touched marker moves the playhead to it, movement past a threshold starts the drag, and release
 * sends the marker's new time. During the drag the marker is moved directly, and playhead updates
 * go through a task reducer.
 */
using System;
using UnityEngine;

namespace TorlaNor
{
    public class MarkerInteractor : ITimelineInteractor
    {
        private const float MARKER_MOVEMENT_THRESHOLD = 0.02f;
        /// <summary>
        /// The fixed local y given to a dragged marker.
        /// </summary>
        private const float MARKER_POS_Y = -0.0133f;

        private GameObject touchingObject_;
        private GameObject targetMarker_;

        private readonly IInputDevice inputDevice_;
        private readonly IThreshold movementThreshold_;
        private readonly IMarkerController markerController_;
        private readonly IDoublePressDetector doublePressDetector_;
        private readonly ITaskReducer taskReducer_;

        private MoverState state_;
        /// <summary>
        /// Read from the MarkerIdentifier component at press time and kept for release and delete.
        /// </summary>
        private int markerNumber_;
        

        public MarkerInteractor(IInputDevice inputDevice, IMarkerController markerController, 
                                IThreshold movementThreshold = null, IDoublePressDetector doublePressDetector = null, ITaskReducer taskReducer = null)
        {
            inputDevice_ = inputDevice;
            markerController_ = markerController;
            movementThreshold_ = movementThreshold ?? new Threshold(MARKER_MOVEMENT_THRESHOLD);
            doublePressDetector_ = doublePressDetector ?? new DoublePressDetector();
            taskReducer_ = taskReducer ?? new TaskReducer(0.1f);
            doublePressDetector_.DoublePressed += OnDoublePressed;
            state_ = MoverState.StandBy;
        }

        /// <summary>
        /// The first marker touched is kept; others are ignored until Detach or release clears it.
        /// </summary>
        public void Attach(GameObject gameObject)
        {
            if (touchingObject_ != null)
            {
                return;
            }
            
            touchingObject_ = gameObject;
        }

        public void Detach(GameObject gameObject)
        {
            // Only the touched marker's leaving clears the touch.
            if (touchingObject_ == gameObject)
            {
                touchingObject_ = null;
            }
        }

        public void Process(Vector3 origin)
        {
            if (inputDevice_.PressedDownTrigger)
            {
                ProcessPressedDownTrigger();
            }

            if (inputDevice_.ContinuousPressTrigger)
            {
                ProcessContinuousPressTrigger(origin);
            }

            if (inputDevice_.PressedUpTrigger)
            {
                ProcessPressedUpTrigger();
            }
        }

        private void ProcessPressedDownTrigger()
        {
            if (touchingObject_ == null)
            {
                return;
            }

            var localPosition = touchingObject_.transform.localPosition;
            markerController_.SetTimecodeToDraggedMarker(localPosition.x);

            targetMarker_ = touchingObject_;
            // The touched object must carry a MarkerIdentifier component for this lookup.
            markerNumber_ = targetMarker_.GetComponent<MarkerIdentifier>().markerNumber;
            state_ = MoverState.Trying;
            // Press is called last, so if it raises DoublePressed here, that handler finds
            // targetMarker_ set and deletes this marker.
            doublePressDetector_.Press();
        }

        private void ProcessContinuousPressTrigger(Vector3 origin)
        {
            if (targetMarker_ == null)
            {
                return;
            }

            switch (state_)
            {
                case MoverState.StandBy:
                    break;

                case MoverState.Trying:
                    if (movementThreshold_.Exceeded)
                    {
                        state_ = MoverState.Dragging;
                        // The threshold is reset on entering Dragging, so the next press starts
                        // from zero.
                        movementThreshold_.Reset();
                    }
                    else
                    {
                        var rootTransform = targetMarker_.transform.parent;
                        float posX = rootTransform.InverseTransformPoint(origin).x;
                        float localPositionX = targetMarker_.transform.localPosition.x;
                        float movement = Mathf.Abs(posX - localPositionX);
                        movementThreshold_.Evaluate(movement);
                    }
                    break;

                case MoverState.Dragging:
                    var markerRootTransform = targetMarker_.transform.parent;
                    var localPos = markerRootTransform.InverseTransformPoint(origin);

                    // The parent-space x is clamped to 0..1; for example, a pointer at 1.3 places
                    // the marker at 1. y and z are forced, so the marker stays on the timeline
                    // line.
                    localPos.x = Mathf.Clamp(localPos.x, 0f, 1f);
                    localPos.y = MARKER_POS_Y;
                    localPos.z = 0f;

                    targetMarker_.transform.localPosition = localPos;

                    // Playhead updates pass through the task reducer. The lambda captures this
                    // frame's clamped position.
                    taskReducer_.TryExecute(() =>
                    {
                        markerController_.SetTimecodeToDraggedMarker(localPos.x);
                    });
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ProcessPressedUpTrigger()
        {
            // Only a drag sends a change, and it uses the marker's placed, clamped position rather
            // than the pointer.
            if (state_ == MoverState.Dragging)
            {
                var localPosition = targetMarker_.transform.localPosition;
                markerController_.SetMarkerTimecode(localPosition.x, markerNumber_);
                markerController_.SetTimecodeToDraggedMarker(localPosition.x);
            }

            // Unlike the loop handles, the touch is cleared too, so another marker can be attached
            // next.
            touchingObject_ = null;
            targetMarker_ = null;
            state_ = MoverState.StandBy;
            movementThreshold_.Reset();
        }

        /// <summary>
        /// Deletes the marker held by the current press; when none is held, nothing is sent.
        /// </summary>
        private void OnDoublePressed()
        {
            if (targetMarker_ == null)
            {
                return;
            }

            markerController_.DeleteMarkerById(markerNumber_);

            touchingObject_ = null;
            targetMarker_ = null;
            state_ = MoverState.StandBy;
            movementThreshold_.Reset();
        }
    }
}
