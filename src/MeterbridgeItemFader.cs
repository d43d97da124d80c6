/*
 * Lets a tracked hand controller drag a channel fader. OnTriggerStay records which device is
 * inside the fader's collider. FaderInteraction then starts a drag from that device's position and
 * the current level. Update turns hand travel along the fader's up axis into a new level on each
 * frame until the trigger is released. A double press ends the drag and sends a level reset.
 */
using System;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor {
    public class MeterbridgeItemFader : IMeterbridgeItemFader {
        public event Action ClippingReset;
        
        private readonly IInputDevices inputDevices_;
        private readonly IButtonController fader_;
        private readonly IFaderBehaviour faderBehaviour_;
        private readonly IVuMeterBehaviour vuMeterBehaviour_;
        private readonly IDoublePressDetector doublePressDetector_;
        
        /// <summary>
        /// Level units per unit of hand travel along the fader axis. A travel of 0.1 moves the
        /// level by 0.46.
        /// </summary>
        private const float FADER_SCALE = 4.6f;

        private IInputDevice inputDevice_;
        private GameObject deviceHandle_;
        private Vector3 startPosition_;
        private float faderValue_;
        private bool singlePress_;
        private bool isLeveling_;

        
        public MeterbridgeItemFader ( IFaderBehaviour faderBehaviour,
            IInputDevices inputDevices,
            IButtonController fader,
            IDoublePressDetector doublePressDetector = null ) {
            faderBehaviour_ = faderBehaviour;
            inputDevices_ = inputDevices;
            fader_ = fader;
            doublePressDetector_ = doublePressDetector ?? new DoublePressDetector( null );
            // A double press first ends any drag in progress, sending its release, and only then
            // sends the reset.
            doublePressDetector_.DoublePressed += ( ) => {
                EndFaderInteraction();
                faderBehaviour_.SendLevelReset();
            };
        }
        
        
        public void Update ( ) {
            if ( isLeveling_ == false ) {
                return;
            }

            // Movement is measured from where the drag started, not from the last frame, and is
            // added to the level at drag start. Starting at 0.2, a hand 0.1 up the axis gives 0.2
            // + 0.46 = 0.66. A hand 0.3 up gives 1.58, which is clamped to 1.
            var delta = inputDevice_.Position - startPosition_;
            var position = Vector3.Project ( delta, faderBehaviour_.FaderTransform.up );
            var x = position.magnitude * FADER_SCALE;
            // The magnitude of the projection has no sign, so movement pointing more than 90
            // degrees away from the up axis is made negative.
            if( Vector3.Angle(delta, faderBehaviour_.FaderTransform.up) > 90f ) {
                x *= -1;
            }
            var result = Mathf.Clamp ( x + faderValue_, -1f, 1f );
            faderBehaviour_.SendLevel( result );
            faderBehaviour_.ActiveFaderScale ( );

            if ( inputDevice_.ContinuousPressTrigger == false ) {
                EndFaderInteraction ( );
            }
        }

        public void OnTriggerStay ( Collider other ) {
            if ( inputDevices_.IsEitherLeftOrRight ( other.gameObject ) == false ) {
                return;
            }

            if ( deviceHandle_ != null ) {
                return;
            }

            // Until a device holds the fader, the device is refreshed on every stay.
            // FaderInteraction therefore uses whichever device touched the fader last.
            inputDevice_ = inputDevices_.GetDevice( other.gameObject );

            if( inputDevice_.PressedDownTrigger ) {
                deviceHandle_ = other.gameObject;
            }
        }

        private void ResetClippingLed ( ) {
            if( ClippingReset != null ) {
                ClippingReset();
            }
        }
        
        public void FaderInteraction ( ) {

            if ( inputDevice_ == null ) {
                return;
            }

            // A drag already in progress on the behaviour blocks a new one.
            if( faderBehaviour_.IsLeveling == true ) {
                return;
            }
            
            // Touch is sent only when this drag starts, not on later calls during the same drag.
            if ( isLeveling_ == false ) {
                faderBehaviour_.SendLevelTouch ( );
            }

            startPosition_ = inputDevice_.Position;
            faderValue_ = faderBehaviour_.Level;
            isLeveling_ = true;
            ResetClippingLed ( );
            fader_.IsHighlighted = true;
            doublePressDetector_.Press();
        }

        private void EndFaderInteraction ( ) {
            if ( isLeveling_ == true ) {
                faderBehaviour_.SendLevelRelease ( );
            }
            
            isLeveling_ = false;
            faderBehaviour_.DefaultFaderScale ( );
            deviceHandle_ = null;
            fader_.IsHighlighted = false;
        }
    }
}
