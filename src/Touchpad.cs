/*
 * Turns a touchpad reading into one of four directions by angle, with a dead zone for light
 * touches.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public static class Touchpad
    {
        public enum Direction
        {
            Up,
            Right,
            Left,
            Down,
            Unknown
        }

        private const float deadZone_ = 0.3f;

        /// <summary>
        /// length is supplied by the caller; below 0.3 the result is Unknown whatever the point.
        /// </summary>
        public static Direction DirectionFromPoint(Vector2 input, float length)
        {
            return length < deadZone_ ? Direction.Unknown : DirectionFromPoint(input);
        }

        private static Direction DirectionFromPoint(Vector2 input)
        {
            float angle = MathUtility.ConvertToAngle(input);
            return DirectionFromAngle(angle);
        }

        public static Direction DirectionFromAngle(float angle)
        {
            // Each band is 90 wide and centred on 0, 90, 180 or 270, so 30 is Up, 100 Right, 200
            // Down and 300 Left. Unknown is reached only when no comparison holds, as for NaN.
            if (angle > 315 || angle <= 45)
            {
                return Direction.Up;
            }

            if (angle > 45 && angle <= 135)
            {
                return Direction.Right;
            }

            if (angle > 135 && angle <= 225)
            {
                return Direction.Down;
            }

            if (angle > 225 && angle <= 315)
            {
                return Direction.Left;
            }

            return Direction.Unknown;
        }

        public static Direction UpOrDown(Vector2 input)
        {
            var angle = MathUtility.ConvertToAngle(input);

            // Splits at 90 and 270 into two halves, so an angle of 100 is Down here but Right in
            // DirectionFromAngle.
            if (angle > 270 || angle <= 90)
            {
                return Direction.Up;
            }

            if (angle > 90 && angle <= 270)
            {
                return Direction.Down;
            }

            return Direction.Unknown;
        }
    }
}
