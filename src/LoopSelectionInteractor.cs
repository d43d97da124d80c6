/*
 * Lets the controller grab and drag the loop-in and loop-out handles on the timeline. Process runs
 * once per frame. A trigger press on a touched handle enters Trying; movement past a small
 * threshold switches to Dragging, which moves the handle through the behaviour and sends playhead
 * updates through a task reducer. Release sends the new loop end and playhead time. A crossing
 * detector flips the marker visuals when one handle passes the other, and a double press resets
 * both handles to zero and hides the loop.
 */
using System;
using UnityEngine;

namespace TorlaNor
{
    public class
        LoopSelectionInteractor : ITimelineInteractor
    {
        /// <summary>
        /// This is the pointer's distance from the handle, in the parent's local x, needed before a
        /// press becomes a drag.
        /// </summary>
        private const float MARKER_MOVEMENT_THRESHOLD = 0.02f;

        private readonly GameObject loopIn_;
        private readonly GameObject loopOut_;

        /// <summary>
        /// The handle grabbed by the current press, or null when no press is in progress.
        /// </summary>
        private GameObject targetLoopSelection_;
        /// <summary>
        /// The last handle reported by Attach.
        /// </summary>
        private GameObject touchingObject_;
        private Threshold threshold_;

        private readonly ILoopSelectionController loopSelectionController_;
        private readonly IDoublePressDetector doublePressDetector_;
        private readonly ICrossingDetector crossingDetector_;
        private readonly ITimelineUtility timelineUtility_;

        private readonly IThreshold movementThreshold_;
        private readonly ILoopSelectionBehaviour loopSelectionBehaviour_;
        private readonly IInputDevice inputDevice_;
        private readonly ITaskReducer taskReducer_;

        private MoverState state_;

        public LoopSelectionInteractor(IInputDevice inputDevice,
                                ILoopSelectionController loopSelectionController,
                                ITimelineUtility timelineUtility,
                                ILoopSelectionBehaviour loopSelectionBehaviour,
                                GameObject loopIn,
                                GameObject loopOut,
                                IThreshold movementThreshold = null,
                                ICrossingDetector crossingDetector = null,
                                IDoublePressDetector doublePressDetector = null,
                                ITaskReducer taskReducer = null)
        {
            inputDevice_ = inputDevice;
            loopSelectionController_ = loopSelectionController;
            timelineUtility_ = timelineUtility;
            loopSelectionBehaviour_ = loopSelectionBehaviour;
            loopIn_ = loopIn;
            loopOut_ = loopOut;
            // Each optional collaborator falls back to a default instance when null.
            movementThreshold_ = movementThreshold ?? new Threshold(MARKER_MOVEMENT_THRESHOLD);
            crossingDetector_ = crossingDetector ?? new CrossingDetector();
            doublePressDetector_ = doublePressDetector ?? new DoublePressDetector();
            taskReducer_ = taskReducer ?? new TaskReducer(0.1f);
            crossingDetector_.Crossed += OnCrossed;
            doublePressDetector_.DoublePressed += OnDoublePressed;
            state_ = MoverState.StandBy;
        }

        /// <summary>
        /// Any earlier touch is replaced, so the most recently reported handle wins.
        /// </summary>
        public void Attach(GameObject gameObject)
        {
            touchingObject_ = gameObject;
        }

        public void Detach(GameObject gameObject)
        {
            // Only the touched object's leaving clears the touch.
            if (touchingObject_ == gameObject)
            {
                touchingObject_ = null;
            }
        }

        /// <summary>
        /// Down, hold and up are handled in that order, so if the device reports several in one
        /// frame, the press starts first.
        /// </summary>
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
                ProcessPressedUpTrigger(origin);
            }
        }

        private void ProcessPressedDownTrigger()
        {
            if (touchingObject_ == null)
            {
                return;
            }

            // Pressing a handle first moves the playhead to that handle's time.
            if (touchingObject_ == loopIn_)
            {
                float timecode = timelineUtility_.GetTimecodeFromLocalPosition(loopIn_.transform.localPosition.x);
                loopSelectionController_.SetTimecode(timecode);
            }
            if (touchingObject_ == loopOut_)
            {
                float timecode = timelineUtility_.GetTimecodeFromLocalPosition(loopOut_.transform.localPosition.x);
                loopSelectionController_.SetTimecode(timecode);
            }

            targetLoopSelection_ = touchingObject_;
            state_ = MoverState.Trying;
            // Press is called last. If it raises DoublePressed during this call, the reset there
            // overrides the target and state set above.
            doublePressDetector_.Press();
        }

        private void ProcessContinuousPressTrigger(Vector3 origin)
        {
            if (targetLoopSelection_ == null)
            {
                return;
            }

            switch (state_)
            {
                case MoverState.StandBy:
                    break;

                case MoverState.Trying:
                    // Exceeded reflects the previous frame's Evaluate, so the switch to Dragging
                    // happens one frame after the pointer passes the threshold.
                    if (movementThreshold_.Exceeded)
                    {
                        state_ = MoverState.Dragging;
                        
                        if (targetLoopSelection_ == loopIn_)
                        {
                            // Set receives the other handle's x first and the grabbed handle's x
                            // second.
                            crossingDetector_.Set(loopOut_.transform.localPosition.x, loopIn_.transform.localPosition.x);
                        } else {
                            crossingDetector_.Set(loopIn_.transform.localPosition.x, loopOut_.transform.localPosition.x);
                        }
                    }
                    else
                    {
                        // Movement is measured in the parent's space. For example, a pointer at
                        // local x 0.50 with the handle at 0.47 gives 0.03, which passes the 0.02
                        // default.
                        var loopRootTransform = targetLoopSelection_.transform.parent;
                        float posX = loopRootTransform.InverseTransformPoint(origin).x;
                        float localPositionX = targetLoopSelection_.transform.localPosition.x;
                        float movement = Mathf.Abs(posX - localPositionX);
                        movementThreshold_.Evaluate(movement);
                    }
                    break;

                case MoverState.Dragging:
                    var rootTransform = targetLoopSelection_.transform.parent;
                    var localPosition = rootTransform.InverseTransformPoint(origin);

                    if (targetLoopSelection_ == loopIn_)
                    {
                        // Unlike the marker drag, the x is not clamped here; the behaviour
                        // positions the handle.
                        loopSelectionBehaviour_.SetLoopStartLocalPosition(localPosition.x);
                    }
                    if (targetLoopSelection_ == loopOut_)
                    {
                        loopSelectionBehaviour_.SetLoopEndLocalPosition(localPosition.x);
                    }

                    // After the handle has moved, so a crossing shows the handles' new order.
                    crossingDetector_.Evaluate(localPosition.x);

                    // The timecode send is wrapped in the task reducer, so the playhead may not
                    // follow every frame. The lambda captures this frame's x.
                    taskReducer_.TryExecute(() =>
                    {
                        float timecode = timelineUtility_.GetTimecodeFromLocalPosition(localPosition.x);
                        loopSelectionController_.SetTimecode(timecode);
                    });
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ProcessPressedUpTrigger(Vector3 origin)
        {
            // Only a real drag sends a loop change; a press and release without passing the
            // threshold sends none.
            if (state_ == MoverState.Dragging)
            {
                var rootTransform = targetLoopSelection_.transform.parent;
                var localPosition = rootTransform.InverseTransformPoint(origin);

                // One last crossing check runs at the release point before the change is sent.
                crossingDetector_.Evaluate(localPosition.x);

                // The timecode comes from the pointer position, not from the handle's stored
                // position.
                float timecode = timelineUtility_.GetTimecodeFromLocalPosition(localPosition.x);

                if (targetLoopSelection_ == loopIn_)
                {
                    loopSelectionController_.SetLoopIn(timecode);
                }
                if (targetLoopSelection_ == loopOut_)
                {
                    loopSelectionController_.SetLoopOut(timecode);
                }

                loopSelectionController_.SetTimecode(timecode);
            }

            // If the handles ended up reversed, the visuals show them swapped. This is checked on
            // every release, even when there was no drag.
            if (loopIn_.transform.localPosition.x > loopOut_.transform.localPosition.x)
            {
                loopSelectionBehaviour_.SwitchLoopMarkerVisuals();
            }

            // Release always ends the press, whatever state it was in. touchingObject_ is kept, so
            // the same handle can be pressed again without being re-entered.
            targetLoopSelection_ = null;
            state_ = MoverState.StandBy;
            movementThreshold_.Reset();
        }

        private void OnCrossed()
        {
            loopSelectionBehaviour_.SwitchLoopMarkerVisuals();
        }
        
        /// <summary>
        /// A double press clears the loop: both ends are sent as 0, both handles move to local x 0
        /// with y and z kept, and the loop is hidden.
        /// </summary>
        private void OnDoublePressed()
        {
            touchingObject_ = null;
            targetLoopSelection_ = null;
            state_ = MoverState.StandBy;
            movementThreshold_.Reset();

            loopSelectionController_.SetLoopIn(0);
            loopSelectionController_.SetLoopOut(0);
            
            var loopInLocalPosition = loopIn_.transform.localPosition;
            loopInLocalPosition.x = 0;
            loopIn_.transform.localPosition = loopInLocalPosition;

            var loopOutLocalPosition = loopOut_.transform.localPosition;
            loopOutLocalPosition.x = 0;
            loopOut_.transform.localPosition = loopOutLocalPosition;

            loopSelectionBehaviour_.HideLoop();
        }
    }
}
