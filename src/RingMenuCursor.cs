/*
 * Places the ring menu cursor from polar input, with the distance clamped to 0.3. When snapping is
 * on, the cursor is pulled harder toward the nearest vertical or horizontal axis the further it is
 * from the centre. The stored input angle decides which axis applies.
 */
using UnityEngine;

namespace TorlaNor {
    public class RingMenuCursor : IRingMenuCursor {
        private readonly IRingMenuCursorBehaviour cursorController_;
        private const float SNAPPING_START = 0.3f;
        private const float SNAPPING_END = 0f;
        private const float MAX_CURSOR_DISTANCE = 0.3f;
        private PolarCoordinates inputPosition_;
        private Vector2 targetPosition;
        

        public RingMenuCursor(IRingMenuCursorBehaviour cursorController) {
            cursorController_ = cursorController;
            // Snapping is on by default. Callers can switch it on or off but cannot read it.
            Snapping = true;
        }

        public bool Snapping { private get; set; }

        public void SetPosition(PolarCoordinates cursorPosition) {
            inputPosition_ = new PolarCoordinates(cursorPosition.Angle, Mathf.Clamp(cursorPosition.Distance, 0f, MAX_CURSOR_DISTANCE));
            targetPosition = Snapping ? SnapPosition(inputPosition_.ToCartesian()) : inputPosition_.ToCartesian();
            cursorController_.SetPosition(targetPosition);
        }

        private Vector2 SnapPosition(Vector2 input) {
            if ( IsVectorUpOrDown() ) {
                // In the up and down sectors, the x offset shrinks as the distance along y grows.
                float snappingFactor = Mathf.Abs(input.y) / MAX_CURSOR_DISTANCE;
                snappingFactor = CalculateSnappingFactor(snappingFactor);
                input.x *= snappingFactor;
                return input;
            } 
            
            if (IsVectorLeftOrRight()) {
                float snappingFactor = Mathf.Abs(input.x) / MAX_CURSOR_DISTANCE;
                snappingFactor = CalculateSnappingFactor(snappingFactor);
                input.y *= snappingFactor;
                return input;
            }

            return input;
        }

        private bool IsVectorLeftOrRight() {
            return (inputPosition_.Angle >= 45f && inputPosition_.Angle < 135f) ||
                   (inputPosition_.Angle >= 225f && inputPosition_.Angle < 315f);
        }

        /// <summary>
        /// The 90-degree sectors centred on 0 and 180 count as up or down. The sectors centred on
        /// 90 and 270 count as left or right.
        /// </summary>
        private bool IsVectorUpOrDown() {
           return inputPosition_.Angle >= 315f || inputPosition_.Angle < 45f ||
                  (inputPosition_.Angle >= 135f && inputPosition_.Angle < 225f);
        }

        /// <summary>
        /// Maps a 0 to 1 distance ratio to a multiplier. Ratios up to 0.3 keep 1, a ratio of 1
        /// gives 0, and values in between are linear; 0.7 is 1 - 0.3. For example, |y| of 0.195
        /// gives a ratio of 0.65, and (0.65 - 0.3) / 0.7 = 0.5, so x is halved.
        /// </summary>
        private static float CalculateSnappingFactor(float factor) {

            factor = Mathf.Clamp(factor, SNAPPING_START, 1);
            factor -= SNAPPING_START;
            factor /= 0.7f; 
            factor = Mathf.Clamp(factor,0, 1);
            return 1 - factor;
        }

        public void SetActive(bool shouldBeActive) {
            cursorController_.SetVisible( shouldBeActive );
        }
    }
}
