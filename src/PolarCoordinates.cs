/*
 * Holds an angle in degrees and a distance, where the angle is measured from the +y axis toward
 * +x: ToCartesian maps angle 90 with distance 2 to (2, 0), and angle 0 to (0, 2).
 */
using System;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Custom struct to handle polar coordinates.
    /// </summary> 
    public struct PolarCoordinates
    {
        public readonly float Angle;
        public readonly float Distance;

        public PolarCoordinates(float angle, float distance)
        {
            // Distances under 1e-10 collapse to the origin with angle 0, so near-zero vectors
            // share one form.
            if (distance < 1.0e-10f)
            {
                Angle = 0.0f;
                Distance = 0.0f;
            }
            else
            {
                Angle = angle;
                Distance = distance;
            }
        }

        /// <summary>
        /// Return cartesian coordinates as Vector2 (x, y).
        /// </summary>
        public Vector2 ToCartesian()
        {
            var radians = Angle * Mathf.Deg2Rad;
            var y = Mathf.Sin(radians);
            var x = Mathf.Cos(radians);
            return new Vector2(Distance * y, Distance * x + 0.0f * y);
        }

        /// <summary>
        /// Returns polar coordinates as Polarcoordinates.
        /// </summary>
        public static PolarCoordinates FromCartesian(Vector2 cartesianVector)
        {
            if (cartesianVector.magnitude.Equals(0.0f))
            {
                return new PolarCoordinates(0.0f, 0.0f);
            }

            float angle;
            if (cartesianVector.x < 0.0f)
            {
                // Atan2 gives a negative angle when x is negative, so adding 360 keeps results in
                // [0, 360): (-1, 0) gives -90, which becomes 270.
                angle = 360.0f - (Mathf.Atan2(cartesianVector.x, cartesianVector.y) * (180.0f / Mathf.PI) * -1);
            }
            else
            {
                angle = Mathf.Atan2(cartesianVector.x, cartesianVector.y) * (180.0f / Mathf.PI);
            }

            return new PolarCoordinates(angle, cartesianVector.magnitude);
        }
    }
}
