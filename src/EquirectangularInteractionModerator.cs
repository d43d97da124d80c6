/*
 * A three-state machine turns pointer and wheel events into calls on an
 * IEquirectangularInteractionBehaviour. Pointer down moves to IsDragging and pointer up returns to
 * Idle. A scroll from Idle enters IsScrolling, which ends 0.5 seconds after the last scroll.
 * Update must run every frame: it repositions while dragging and runs that countdown.
 */
namespace TorlaNor
{
    public class EquirectangularInteractionModerator
    {
        private enum State
        {
            Idle,
            IsDragging,
            IsScrolling
        }

        /// <summary>
        /// Seconds without wheel input before a scroll session ends and a release is sent.
        /// </summary>
        private const float DISTANCE_RELEASE_DELAY = 0.5f;

        private State currentState_;
        private float scrollTime_;

        private readonly IEquirectangularInteractionBehaviour behaviour_;

        public EquirectangularInteractionModerator(IEquirectangularInteractionBehaviour behaviour)
        {
            behaviour_ = behaviour;
        }

        public void Update(float deltaTime)
        {
            switch (currentState_)
            {
                case State.Idle: break;

                case State.IsDragging:
                    behaviour_.UpdateSphericalPosition();
                    break;
                
                case State.IsScrolling:
                    // Counts down from the last reset in OnScroll.
                    scrollTime_ -= deltaTime;
                    if (scrollTime_ <= 0) 
                    { 
                        behaviour_.SendReleasePosition();
                        currentState_ = State.Idle;
                    }
                    break;
            }
        }

        public void OnPointerDown()
        {
            switch (currentState_)
            {
                case State.Idle:
                    // A touch in Idle is ignored while the behaviour is positioning, so no drag
                    // starts.
                    if (behaviour_.IsPositioning) return;
                    behaviour_.SendTouchPosition();

                    break;
            }

            // Reached from IsScrolling too. No new TouchPosition is raised then, since one was
            // sent when scrolling began, and the scroll countdown stops, so the release later
            // comes from OnPointerUp.
            currentState_ = State.IsDragging;
            behaviour_.DraggingMode = true;
        }

        public void OnPointerUp()
        {
            // Pointer up outside a drag, including during a scroll session, changes nothing.
            if (currentState_ != State.IsDragging) return;

            currentState_ = State.Idle;
            behaviour_.SendReleasePosition();
            behaviour_.DraggingMode = false;
        }

        public void OnScroll()
        {
            switch (currentState_)
            {
                // Wheel input is ignored during a drag.
                case State.IsDragging: return;

                case State.Idle:
                    if (behaviour_.IsPositioning) return;
                    behaviour_.SendTouchPosition();
                    currentState_ = State.IsScrolling;
                    break;

                case State.IsScrolling:
                    break;
            }

            // Each scroll resets the timer, so the release comes 0.5 seconds after the final
            // scroll event.
            scrollTime_ = DISTANCE_RELEASE_DELAY;
            behaviour_.UpdateSphericalPosition();
        }
    }
}
