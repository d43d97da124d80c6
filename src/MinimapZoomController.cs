/*
 * Holds the selected minimap range and shows it on five toggle buttons. A new range is stored and
 * broadcast through RangeChanged to the ring-distance text and the minimap view. The matching
 * button is then toggled on and all the others are toggled off.
 */
using System;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor {
    public class MinimapZoomController : IMinimapZoomController, IMinimapRange {
        private readonly IButtonController[] zoomButtonControllers_;
        /// <summary>
        /// Starts at 6, so a first request for 6 returns early and highlights no button.
        /// </summary>
        private int selectedRange_ = 6;
        
        /// <summary>
        /// The empty default handler lets RangeChanged be invoked without a null check.
        /// </summary>
        public event Action<float> RangeChanged = ( float range ) => {
            
        };
        public MinimapZoomController ( IButtonController[] zoomButtonControllers,
            IMinimapBehaviour minimapBehaviour,
            IMinimapZoomRangeText minimapZoomRangeText ) {
            zoomButtonControllers_ = zoomButtonControllers;
            RangeChanged += minimapZoomRangeText.OnRangeChanged;
            RangeChanged += minimapBehaviour.OnRangeChanged;
        }
        
        public void UnityEventSetMaxRange ( int maxRange ) {
            if ( selectedRange_ == maxRange ) {
                return;
            }

            SetRange( maxRange );
            
            // Only 3, 6, 12, 21 and 30 map to buttons 0 to 4. Any other range is still applied,
            // but the highlights stay as they were.
            switch ( maxRange ) {
                case 3:
                    SetButtonActiveHighlight( zoomButtonControllers_[0] );
                    break;
                case 6:
                    SetButtonActiveHighlight( zoomButtonControllers_[1] );
                    break;
                case 12:
                    SetButtonActiveHighlight( zoomButtonControllers_[2] );
                    break;
                case 21:
                    SetButtonActiveHighlight( zoomButtonControllers_[3] );
                    break;
                case 30:
                    SetButtonActiveHighlight( zoomButtonControllers_[4] );
                    break;
            }
        }

        public int Range => selectedRange_;

        private void SetRange ( int maxRange ) {
            selectedRange_ = maxRange;
            RangeChanged( maxRange );
        }

        private void SetButtonActiveHighlight ( IButtonController activeButtonController ) {
            // Turns every button off, including the one about to be set, so exactly one button
            // ends up on.
            foreach ( var buttonController in zoomButtonControllers_ ) {
                buttonController.SetToggleState( false );
            }
            
            activeButtonController.SetToggleState( true );
        }
    }
}
