/*
 * Turns spherical coordinates into three display strings held in fixed-size GcFreeString buffers.
 * Setting Spherical rewrites all three strings in place, and the getters read the padded results.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This is the Spherical Constructor for our Source Visualisation 
    /// </summary>
    public class GcFreeSphericalPositionString
    {
        private readonly string degreeFormatPositive_;
        private readonly string degreeFormatNegative_;
        private readonly string distanceFormat_;
        private readonly GcFreeString azimuth_ = new GcFreeString(5);
        private readonly GcFreeString elevation_ = new GcFreeString(5);
        private readonly GcFreeString distance_ = new GcFreeString(5);

        /// <summary>
        /// Each buffer's size comes from the length of its format string. The defaults give 6
        /// characters for the angles and 7 for distance, replacing the 5-character buffers from the
        /// field initializers.
        /// </summary>
        public GcFreeSphericalPositionString(string degreeFormat="{0:0}°", string distanceFormat="{0:0.0}")
        {
            degreeFormatPositive_ = degreeFormat;
            degreeFormatNegative_ = degreeFormat;
            distanceFormat_ = distanceFormat;
            azimuth_ = new GcFreeString(degreeFormatPositive_.Length);
            elevation_ = new GcFreeString(degreeFormatPositive_.Length);
            distance_ = new GcFreeString(distanceFormat_.Length);
        }

        public SphericalCoordinates Spherical
        {
            set
            {
                ToDegreeString(azimuth_, value.Azimuth);
                ToDegreeString(elevation_, value.Elevation);
                // Distance is rounded to one decimal first; for example, 3.46 becomes 3.5 and is
                // shown as "3.5" padded to the buffer size.
                distance_.FormatFromDataType(distanceFormat_, (float)System.Math.Round(value.Distance,1));
            }
        }

        public string Azimuth { get { return azimuth_.String; } }
        public string Elevation { get { return elevation_.String; } }
        public string Distance { get { return distance_.String; } }

        private void ToDegreeString(IGcFreeString gcFreeString, float value)
        {
            // Angles above 180 are moved into the negative range: 270 becomes -90, written as
            // "-90°". A value of exactly 180 stays 180.
            if (value > 180)
            {
                value -= 360;
            }
            gcFreeString.FormatFromDataType(value > 0 ? degreeFormatPositive_ : degreeFormatNegative_, Mathf.RoundToInt(value));
        }
    }
}
