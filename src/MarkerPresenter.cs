/*
 * Drives one marker button. A marker number shows the button labelled with that number, and a null
 * number clears the label and deactivates the button. Each new timecode moves the button along the
 * timeline, and the timecode is kept so UpdatePosition can place the button again later from that
 * last value.
 */
using UnityEngine;

namespace TorlaNor {
    public class MarkerPresenter {
        private readonly IButtonBehaviour buttonBehaviour_;
        private readonly ITimelineUtility timelineUtility_;
        private float timecode_;

        public MarkerPresenter ( IButtonBehaviour buttonBehaviour, 
            ITimelineUtility timelineUtility,
            IMarkerResponder markerResponder ) {
            buttonBehaviour_ = buttonBehaviour;
            timelineUtility_ = timelineUtility;
            
            markerResponder.MarkerNumberChanged += OnMarkerNumberChanged;
            markerResponder.MarkerTimecodeChanged += OnMarkerTimecodeChanged;
        }

        /// <summary>
        /// A null from the responder means the marker slot is empty.
        /// </summary>
        private void OnMarkerNumberChanged ( int? number ) {
            if( number.HasValue ) {
                Create(number.Value);
            } else {
                Delete();
            }
        }

        private void OnMarkerTimecodeChanged ( float time ) {
            timecode_ = time;
            UpdatePosition();
        }

        public void Create ( int number ) {
            buttonBehaviour_.SetButtonText ( number.ToString ( ) );
            buttonBehaviour_.SetButtonActive ( );
        }

        public void Delete ( ) {
            buttonBehaviour_.SetButtonText ( string.Empty );
            buttonBehaviour_.SetButtonInactive ( );
        }

        /// <summary>
        /// Only x follows the timeline. y is kept from the button's current position, and z is
        /// forced to 0.
        /// </summary>
        public void UpdatePosition ( ) {
            var localPosition = buttonBehaviour_.GetLocalPosition ( );
            var offset = timelineUtility_.GetLocalPosition ( timecode_ );
            buttonBehaviour_.SetLocalPosition ( new Vector3 ( offset, localPosition.y, 0f ) );
        }
    }
}
