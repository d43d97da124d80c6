/*
 * Tests whether a polar point lies in a wedge. The distance must be above the dead zone and at
 * most the maximum, and the angle must be within half the section width of the centre angle.
 */
namespace TorlaNor
{
    using UnityEngine;

    public class AngularSection : IAngularSection
    {
        readonly float angle_;
        readonly float deadZoneDistance_;
        readonly float maxDistance_;
        readonly float halfSectionWidth_;

        public AngularSection(float angle, float sectionWidth, float deadZoneDistance, float maxDistance)
        {
            angle_ = angle;
            deadZoneDistance_ = deadZoneDistance;
            maxDistance_ = maxDistance;
            halfSectionWidth_ = sectionWidth / 2.0f;
        }

        public bool IsInsideSection(PolarCoordinates polarCoordinates)
        {
            if (polarCoordinates.Distance <= deadZoneDistance_ || polarCoordinates.Distance > maxDistance_)
            {
                return false;
            }

            float deltaAngle = Mathf.Abs(polarCoordinates.Angle - angle_);

            // Takes the shorter way round the circle, e.g. centre 350 and point 5 give 345, then
            // 15.
            if (deltaAngle > 180f)
            {
                deltaAngle = 360f - deltaAngle;
            }

            return !(deltaAngle > halfSectionWidth_);
        }
    }
}
