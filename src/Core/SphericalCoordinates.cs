/*
 * Serializable value type holding a direction and distance as azimuth and elevation in degrees
 * plus a distance. It converts to and from Cartesian vectors and maps each component between world
 * ranges and a normalized 0 to 1 range. Normalize and AdjustToWorld are exact inverses, and
 * neither clamps, so out-of-range input maps outside 0 to 1.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    [System.Serializable]
    public struct SphericalCoordinates
    {
        /// <summary>
        /// Distance bounds used only by the normalized mapping: normalized 0 is 0.1 and normalized
        /// 1 is 30.
        /// </summary>
        const float MAX_DISTANCE = 30f;
        const float MIN_DISTANCE = 0.1f;

        float azimuth_;
        float elevation_;
        float distance_;

        public SphericalCoordinates(float azimuth = 0, float elevation = 0, float distance = 0)
        {
            azimuth_ = azimuth;
            elevation_ = elevation;
            distance_ = distance;
        }

        /// <summary>
        /// Chaining to this() assigns every field first, because a struct method cannot be called
        /// until all fields are set.
        /// </summary>
        public SphericalCoordinates(Vector3 cartesian) : this()
        {
            SetCartesianPosition(cartesian);
        }

        public float Azimuth
        {
            get { return azimuth_; }
            set { azimuth_ = value; }
        }

        public float Elevation
        {
            get { return elevation_; }
            set { elevation_ = value; }
        }

        public float Distance
        {
            get { return distance_; }
            set { distance_ = value; }
        }

        public void AdjustSelfToWorld()
        {
            Azimuth = AdjustAzimuthToWorld(Azimuth);
            Elevation = AdjustElevationToWorld(Elevation);
            Distance = AdjustDistanceToWorld(Distance);
        }

        public void NormalizeSelf()
        {
            Azimuth = NormalizeAzimuth(  Azimuth  );
            Elevation = NormalizeElevation(  Elevation  );
            Distance = NormalizeDistance(  Distance  );
        }

        /// <summary>
        /// Unlike NormalizeSelf, this leaves the instance unchanged and returns a normalized copy.
        /// </summary>
        public SphericalCoordinates GetNormalized()
        {
            return new SphericalCoordinates
            {
                Azimuth = NormalizeAzimuth(Azimuth),
                Elevation = NormalizeElevation(Elevation),
                Distance = NormalizeDistance(Distance),
            };
        }

        /// <summary>
        /// Azimuth is measured from +z toward +x, and elevation is the angle above the xz plane.
        /// For example, (1, 0, 0) gives azimuth 90, elevation 0 and distance 1.
        /// </summary>
        public void SetCartesianPosition(Vector3 pos)
        {
            Azimuth = Mathf.Atan2(pos.x, pos.z);
            var xz = new Vector2(pos.x, pos.z).magnitude;
            Elevation = -Mathf.Atan2(-pos.y, xz);
            Azimuth *= Mathf.Rad2Deg;
            Elevation *= Mathf.Rad2Deg;
            Distance = pos.magnitude;
        }

        public Vector3 Cartesian
        {
            get
            {
                // This inverts SetCartesianPosition, with phi being 90 minus azimuth, in radians.
                // For example, azimuth 0 gives phi 90°, so the result points along +z. Azimuth 90
                // gives phi 0 and points along +x.
                var phi = -(Azimuth - 90) / Mathf.Rad2Deg;
                var theta = Elevation / Mathf.Rad2Deg;
                var radLen = Distance * Mathf.Cos(theta);
                var x = radLen * Mathf.Cos(phi);
                var y = Distance * Mathf.Sin(theta);
                var z = radLen * Mathf.Sin(phi);
                return new Vector3(x, y, z);
            }
        }

        /// <summary>
        /// Clamps azimuth to plus or minus maxAllowedAngle degrees, flattens the point onto the
        /// horizontal plane and forces the given distance.
        /// </summary>
        public void ClampAzimuthNoElevationFixedDistance(float maxAllowedAngle, float distance)
        {
            Azimuth = Mathf.Clamp(Azimuth, -maxAllowedAngle, maxAllowedAngle);
            Elevation = 0f;
            Distance = distance;
        }

        #region Adjust To World

        public static float AdjustAzimuthToWorld(float value)
        {
            return value * 360f - 180f;//[0,1] maps to [-180, 180]
        }

        public static float AdjustElevationToWorld(float value)
        {
            return value * 180f - 90f;//[0,1] maps to [-90, 90]
        }

        public static float AdjustDistanceToWorld(float value)
        {
            // Linear mapping: 0 gives 0.1, 1 gives 30 and 0.5 gives 15.05.
            return value * (MAX_DISTANCE - MIN_DISTANCE) + MIN_DISTANCE;
        }

        #endregion

        #region Normalize

        public static float NormalizeAzimuth(float value)
        {
            return (value + 180f) / 360f;//[-180, 180] maps to [0,1]
        }

        public static float NormalizeElevation(float value)
        {
            return (value + 90f) / 180f;//[-90, 90] maps to [0,1]
        }

        public static float NormalizeDistance(float value)
        {
            // Inverse of AdjustDistanceToWorld. A distance of 0, the constructor default, gives a
            // small negative result instead of 0.
            return (value - MIN_DISTANCE) / (MAX_DISTANCE - MIN_DISTANCE);
        }

        #endregion

        #region Equality Members

        /// <summary>
        /// Compares all three components for exact float equality, with no tolerance.
        /// </summary>
        bool Equals(SphericalCoordinates other)
        {
            return Azimuth.Equals(other.Azimuth) && Elevation.Equals(other.Elevation) && Distance.Equals(other.Distance);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The type check rejects objects of other types before the unboxing cast.
            return obj.GetType() == GetType() && Equals((SphericalCoordinates)obj);
        }

        public override int GetHashCode()
        {
            return 0;
        }

        #endregion
    }
}
