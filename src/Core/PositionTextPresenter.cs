/*
 * Shows a channel position's azimuth, elevation and distance as text, formatted through one
 * reusable GcFreeSphericalPositionString. It updates on ValueChangedFromSpatializer and once at
 * construction. When the position is not set from the spatializer, all three fields show a
 * placeholder mask instead.
 */
using System;

namespace TorlaNor.Core
{
    public class PositionTextPresenter : IDisposable
    {
        /// <summary>
        /// Placeholder shown in all three fields when no spatializer position is available.
        /// </summary>
        private const string PositionMask = "---     ";

        private readonly GcFreeSphericalPositionString positionStrings_;
        private readonly ISpatialPosition spatialPosition_;
        private readonly IPositionTextBehaviour behaviour_;

        public PositionTextPresenter(IVirtualChannel channel, IPositionTextBehaviour behaviour,
            string degreeFormat = "{0:0}°", string distanceFormat = "{0:0.0}")
        {
            behaviour_ = behaviour;
            spatialPosition_ = channel.Position;
            positionStrings_ = new GcFreeSphericalPositionString(degreeFormat, distanceFormat);

            spatialPosition_.ValueChangedFromSpatializer += OnSpatialPositionFromSpatializer;
            OnSpatialPositionFromSpatializer();
        }

        private void OnSpatialPositionFromSpatializer()
        {
            if (spatialPosition_.IsPositionedFromSpatializer)
            {
                // Set before the three strings are read, so all three come from this same
                // position.
                positionStrings_.Spherical = spatialPosition_.Spherical;
                behaviour_.Azimuth = positionStrings_.Azimuth;
                behaviour_.Elevation = positionStrings_.Elevation;
                behaviour_.Distance = positionStrings_.Distance;
            }
            else
            {
                behaviour_.Azimuth = behaviour_.Elevation = behaviour_.Distance = PositionMask;
            }
        }

        public void Dispose()
        {
            spatialPosition_.ValueChangedFromSpatializer -= OnSpatialPositionFromSpatializer;
        }
    }
}
