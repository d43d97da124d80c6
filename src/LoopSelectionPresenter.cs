/*
 * Keeps a loop-region view in step with loop start and end timecodes that arrive as events. Each
 * event converts its timecode to a timeline-local position, moves the matching edge of the view,
 * stores the time and decides again whether the loop is shown. The two stored times are the only
 * state the handlers share. Dispose detaches both handlers from the responder.
 */
using System;

namespace TorlaNor {
    public class LoopSelectionPresenter : IDisposable {
        /// <summary>
        /// Start and end times closer than this count as the same point, and the loop is hidden.
        /// </summary>
        private const float TOLERANCE = 0.005f;
        private readonly ILoopSelectionResponder loopSelectionResponder_;
        private readonly ITimelineUtility timelineUtility_;
        private readonly ILoopSelectionBehaviour loopSelectionBehaviour_;

        /// <summary>
        /// Both times start at 0. Before any end arrives, a start of 2.0 already shows the loop,
        /// since |2.0 - 0| &gt;= 0.005.
        /// </summary>
        private float loopStartTime_;
        private float loopEndTime_;

        public LoopSelectionPresenter ( ILoopSelectionBehaviour loopSelectionBehaviour,
            ITimelineUtility timelineUtility,
            ILoopSelectionResponder loopSelectionResponder ) {
            loopSelectionBehaviour_ = loopSelectionBehaviour;
            timelineUtility_ = timelineUtility;
            loopSelectionResponder_ = loopSelectionResponder;

            loopSelectionResponder_.LoopSelectionStartChanged += OnLoopSelectionStartChanged;
            loopSelectionResponder_.LoopSelectionEndChanged += OnLoopSelectionEndChanged;
        }

        private void OnLoopSelectionStartChanged ( float timecode ) {
            var localPosition = timelineUtility_.GetLocalPosition ( timecode );
            loopSelectionBehaviour_.SetLoopStartLocalPosition ( localPosition );
            loopStartTime_ = timecode;
            ProcessVisibility();
        }

        private void OnLoopSelectionEndChanged ( float timecode ) {
            var localPosition = timelineUtility_.GetLocalPosition ( timecode );
            loopSelectionBehaviour_.SetLoopEndLocalPosition ( localPosition );
            loopEndTime_ = timecode;
            ProcessVisibility();
        }

        private void ProcessVisibility() {

            if( Math.Abs(loopStartTime_ - loopEndTime_ ) < TOLERANCE ) {
                loopSelectionBehaviour_.HideLoop();
                return;
            }
            
            loopSelectionBehaviour_.ShowLoop();
        }

        /// <summary>
        /// Passes the last stored start and end times to the view. It does not read positions from
        /// the timeline again.
        /// </summary>
        public void UpdateLoopTransform ( ) {
            loopSelectionBehaviour_.UpdateLoopTransform ( loopStartTime_, loopEndTime_ );
        }

        public void Dispose ( ) {
            loopSelectionResponder_.LoopSelectionStartChanged -= OnLoopSelectionStartChanged;
            loopSelectionResponder_.LoopSelectionEndChanged -= OnLoopSelectionEndChanged;
        }
    }
}
