using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public static class MathUtility
    {
        public static float ConvertToAngle(Vector2 pos)
        {
            // For negative x, Atan2 yields -180..0; this maps it into 180..360, so a result is
            // always in 0..360, e.g. (-1, 0) gives 270.
            if (pos.x < 0)
            {
                return 360 - (Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg) * -1;
            }
            return Mathf.Atan2(pos.x, pos.y) * Mathf.Rad2Deg;
        }

        public static Vector3 ConvertToCartesian(
            SphericalCoordinates sphericalCoordinates)
        {
            return ConvertToCartesian(
                sphericalCoordinates.Azimuth,
                sphericalCoordinates.Elevation,
                sphericalCoordinates.Distance);
        }

        /// <summary>
        /// Azimuth and elevation are in degrees. Azimuth 0 points along +z and 90 along +x;
        /// elevation 90 points along +y. Example: (90, 0, 2) gives (2, 0, 0).
        /// </summary>
        public static Vector3 ConvertToCartesian(float azimuth, float elevation, float distance)
        {
            double azimuthRad = azimuth * Math.PI / 180.0;
            double elevationRad = elevation * Math.PI / 180.0;

            return new Vector3
            {
                z = (float)(distance * Math.Cos(elevationRad) * Math.Cos(azimuthRad)),
                x = (float)(distance * Math.Cos(elevationRad) * Math.Sin(azimuthRad)),
                y = (float)(distance * Math.Sin(elevationRad))
            };
        }

        public static void ConvertToCartesian(
            SphericalCoordinates sphericalCoordinates, ref Vector3 cartesianVector)
        {
            ConvertToCartesian(
                sphericalCoordinates.Azimuth,
                sphericalCoordinates.Elevation,
                sphericalCoordinates.Distance,
                ref cartesianVector);
        }

        /// <summary>
        /// Same mapping as the returning overload, but it writes into an existing vector so no new
        /// Vector3 is built.
        /// </summary>
        private static void ConvertToCartesian(float azimuth, float elevation, float distance,
            ref Vector3 cartesianVector)
        {
            //convert degree to radian
            double azimuthRad = azimuth * Math.PI / 180.0;
            double elevationRad = elevation * Math.PI / 180.0;

            cartesianVector.Set(
                (float)(distance * Math.Cos(elevationRad) * Math.Sin(azimuthRad)),
                (float)(distance * Math.Sin(elevationRad)),
                (float)(distance * Math.Cos(elevationRad) * Math.Cos(azimuthRad)));
        }

        /// <summary>
        /// Interpolates a vector 3 value from spatcon to a unity world position vector3.
        /// </summary>
        /// <param name="normalizedPos">The spatcon vector3 with the value 0 to 1 for every axis.</param>
        /// <returns>A vector for the new position in unity world space.</returns>
        public static Vector3 AdjustToWorld(Vector3 normalizedPos)
        {
            float x = AdjustToWorld(normalizedPos.x);
            float y = AdjustToWorld(normalizedPos.y);
            float z = AdjustToWorld(normalizedPos.z);
            return new Vector3(x, y, z);
        }

        // In Unity type 1 unit = 1 meter. The world coordinates range from -30 to 30 on all axis.
        // In spatcon the coordinates are measured in normalized 0 to 1 and then adjust to unity world coordinates size.
        // For that reason the value is multiplied by 60 (the max size in the unity room scale on all axis)
        // and then 30 is subtracted to translate the base to the center.
        private static float AdjustToWorld(float value)
        {
            // Example: 0 maps to -30, 0.5 to 0 and 1 to 30. Values outside 0..1 are not clamped
            // and land outside the room.
            return (value * 60) - 30;
        }

        /// <summary>
        /// Interpolates a world space Vector3 to a spatcon normalized Vector 3 value.
        /// </summary>
        /// <param name="worldPos">The world space vector3.</param>
        /// <returns>The normalized vector3 with the value 0 to 1 for every axis in the shape of spatcon coordinates.</returns>
        public static Vector3 NormalizeFromWorld(Vector3 worldPos)
        {
            float x = NormalizeFromWorld(worldPos.x);
            float y = NormalizeFromWorld(worldPos.y);
            float z = NormalizeFromWorld(worldPos.z);
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Interpolates a world space float a normalized float value.
        /// </summary>
        /// <param name="value">the value</param>
        /// <returns>The normalized value</returns>
        private static float NormalizeFromWorld(float value)
        {
            // Inverse of AdjustToWorld, e.g. -30 maps to 0 and 15 maps to 0.75.
            return (value + 30)/ 60;
        }
        
        /// <summary>
        /// Turns decibels into a linear amplitude factor, e.g. 0 dB gives 1 and -20 dB gives 0.1.
        /// Results above 1 are possible for positive gain.
        /// </summary>
        public static float DbVolumeToNormalized (float dbGain){
            return Mathf.Pow(10.0f, dbGain / 20.0f);
        }
        
        /// <summary>
        /// Converts the normalized voltage [0,1] to dB.
        /// </summary>
        /// <param name="normalizedGain">In the range of [0,1].</param>
        /// <returns>Volume as dB.</returns>
        public static float NormalizedVolumeTodB( float normalizedGain ){
            // A gain of 0 gives negative infinity and a negative gain gives NaN, so callers must
            // pass a value above 0.
            return 20.0f * Mathf.Log10(normalizedGain);
        }

        public static float Remap(float value, float in_min, float in_max, float out_min, float out_max)
        {
            // Linear map with no clamping. It divides by zero when in_min equals in_max. Example:
            // 0.8 from 0..1 onto -96..24 gives 0.
            return (value - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
        }
    }
}
