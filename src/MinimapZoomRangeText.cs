/*
 * Labels the three minimap rings with distances at one third, two thirds and the whole of the
 * maximum range.
 */
using UnityEngine;

namespace TorlaNor {
    public class MinimapZoomRangeText : IMinimapZoomRangeText {
        private readonly TextMesh innerRingDistanceText_;
        private readonly TextMesh middleRingDistanceText_;
        private readonly TextMesh outerRingDistanceText_;
        
        public MinimapZoomRangeText ( TextMesh innerRingDistanceText, TextMesh middleRingDistanceText, TextMesh outerRingDistanceText ) {
            innerRingDistanceText_ = innerRingDistanceText;
            middleRingDistanceText_ = middleRingDistanceText;
            outerRingDistanceText_ = outerRingDistanceText;
        }
        
        public void OnRangeChanged ( float maxRange ) {
            // Uses float division. A range of 21 gives 7m, 14m and 21m, and a range of 3 gives 1m,
            // 2m and 3m.
            innerRingDistanceText_.text = maxRange / 3 + "m";
            middleRingDistanceText_.text = ( maxRange / 3 * 2 ) + "m";
            outerRingDistanceText_.text = maxRange + "m";
            
        }
    }
}
