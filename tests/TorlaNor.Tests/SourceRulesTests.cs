/*
 * Checks the helpers the source views rely on, with no running scene: the gain text validator,
 * linear remapping, conversion between spherical coordinates and world points, placing a transform
 * around a reference, and reading a touchpad point as a direction. Each case feeds fixed inputs
 * and compares exact or near results, so every assertion is a worked example of the rule it pins.
 * Only the polar placement test creates game objects, and it resets the shared player loop before
 * and after.
 */
using TorlaNor.Core;
using UnityEngine;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// The rules under S1-S4: the gain entry's check, the linear maps of gains and the flat view,
    /// spherical and polar placement, and the touchpad's quarters.
    /// </summary>
    public class SourceRulesTests
    {
        [Fact]
        public void GainEntryIsRefusedWhenEmptyUnfinishedOrUnchangedAndHeldToItsRange()
        {
            // Validate returns null to refuse an entry and otherwise the value to apply; the
            // second argument is the current value, so an entry equal to it is refused.
            var validator = new DecimalInputTextValidator();
            Assert.Null(validator.Validate("", 0f));
            Assert.Null(validator.Validate("-", 0f));
            Assert.Null(validator.Validate("12.", 0f));
            // 3.004 against a current 3 is refused as unchanged while 3.02 passes, so a difference
            // in the third decimal does not count.
            Assert.Null(validator.Validate("3.004", 3f));
            Assert.Equal(-12f, validator.Validate("-12", 0f));
            Assert.Equal(3.02f, validator.Validate("3.02", 3f));
            // Out-of-range entries are clamped, not refused: 30 becomes the top 24 and -200 the
            // bottom -96.
            Assert.Equal(24f, validator.Validate("30", 0f));
            Assert.Equal(-96f, validator.Validate("-200", 0f));
            // 25 clamps to 24, which is already the current value, so the clamped result is
            // refused as unchanged.
            Assert.Null(validator.Validate("25", 24f));
        }

        [Fact]
        public void RemapIsLinearBothWaysWithoutClamping()
        {
            // A gain parameter of 0.8 is 0 dB on the -96..24 dB scale, and back.
            Assert.Equal(0f, MathUtility.Remap(0.8f, 0f, 1f, -96f, 24f), 4);
            // The inverse of the gain map: (-12 + 96) / 120 = 84 / 120 = 0.7.
            Assert.Equal(0.7f, MathUtility.Remap(-12f, -96f, 24f, 0f, 1f), 4);
            // The flat view: 800 points wide for 360°, 400 high for 180°.
            Assert.Equal(90f, MathUtility.Remap(200f, -400f, 400f, -180f, 180f), 4);
            // -45 lies a quarter of the way along -90..90, so it lands a quarter of the way along
            // -200..200, at -100.
            Assert.Equal(-100f, MathUtility.Remap(-45f, -90f, 90f, -200f, 200f), 4);
            // An input past the source range comes out past the target range, which shows that
            // Remap does not clamp.
            Assert.Equal(1.1f, MathUtility.Remap(1.1f, 0f, 1f, 0f, 1f), 4);
        }

        [Fact]
        public void SphericalCoordinatesTurnIntoTheSamePointEveryWayAndBack()
        {
            // Azimuth 0 is ahead (+z), 90 to the right (+x); elevation 90 is up.
            Close(new Vector3(2f, 0f, 0f), MathUtility.ConvertToCartesian(90f, 0f, 2f));
            Close(new Vector3(0f, 0f, -1f), MathUtility.ConvertToCartesian(180f, 0f, 1f));
            Close(new Vector3(0f, 3f, 0f), MathUtility.ConvertToCartesian(0f, 90f, 3f));
            foreach (var point in new[] { new Vector3(1f, 2f, 3f), new Vector3(-2f, -1f, 0.5f), new Vector3(0.3f, 0f, -4f) })
            {
                // The constructor from a world point and all three conversions back must agree,
                // for points in several octants and one with zero height.
                var spherical = new SphericalCoordinates(point);
                Close(point, spherical.Cartesian);
                Close(point, MathUtility.ConvertToCartesian(spherical));
                var written = Vector3.zero;
                MathUtility.ConvertToCartesian(spherical, ref written);
                Close(point, written);
            }
            // (-1, 1, 0) lies to the left and 45° up: azimuth -90, elevation 45, distance √2.
            var back = new SphericalCoordinates(new Vector3(-1f, 1f, 0f));
            Assert.Equal(-90f, back.Azimuth, 3);
            Assert.Equal(45f, back.Elevation, 3);
            Assert.Equal(Mathf.Sqrt(2f), back.Distance, 3);
        }

        [Fact]
        public void NormalizedSphericalCoordinatesComeBackToTheWorld()
        {
            var world = new SphericalCoordinates(-45f, 30f, 12f);
            // Azimuth maps from -180..180 and elevation from -90..90 onto 0..1: (-45 + 180) / 360
            // = 0.375 and (30 + 90) / 180 = 2/3.
            var normalized = world.GetNormalized();
            Assert.Equal(0.375f, normalized.Azimuth, 4);
            Assert.Equal(2f / 3f, normalized.Elevation, 4);
            // AdjustSelfToWorld undoes GetNormalized in place, so the round trip gives back all
            // three world values.
            normalized.AdjustSelfToWorld();
            Assert.Equal(world.Azimuth, normalized.Azimuth, 3);
            Assert.Equal(world.Elevation, normalized.Elevation, 3);
            Assert.Equal(world.Distance, normalized.Distance, 3);
            // A distance of 0.1 maps to 0 and one of 30 maps to 1, the two ends of the normalized
            // range.
            Assert.Equal(0f, SphericalCoordinates.NormalizeDistance(0.1f), 4);
            Assert.Equal(1f, SphericalCoordinates.NormalizeDistance(30f), 4);
        }

        [Fact]
        public void PolarPlacementPutsATransformAroundItsReference()
        {
            PlayerLoop.Reset();
            var reference = new GameObject("reference").transform;
            reference.position = new Vector3(1f, 2f, 3f);
            var source = new GameObject("source").transform;
            source.SetParent(reference, false);
            var spherical = new SphericalCoordinates(90f, 30f, 2f);

            // Scaled by a quarter, as the minimap places its sources.
            source.FromPolar(reference, spherical, 0.25f);
            // With the reference at (1, 2, 3), the 2-unit offset at azimuth 90 and elevation 30 is
            // about (1.73, 1, 0); a quarter of it puts the source near (1.43, 2.25, 3).
            Close(reference.position + MathUtility.ConvertToCartesian(spherical) * 0.25f, source.position);
            PlayerLoop.Reset();
        }

        [Fact]
        public void TouchpadPointsFallIntoTheirQuarterOutsideTheDeadZone()
        {
            // The second argument is passed as about the point's length; (0.2, 0.9) has a length
            // of about 0.92 and points mostly up.
            Assert.Equal(Touchpad.Direction.Up, Touchpad.DirectionFromPoint(new Vector2(0.2f, 0.9f), 0.92f));
            Assert.Equal(Touchpad.Direction.Right, Touchpad.DirectionFromPoint(new Vector2(1f, 0f), 1f));
            Assert.Equal(Touchpad.Direction.Down, Touchpad.DirectionFromPoint(new Vector2(-0.1f, -1f), 1f));
            Assert.Equal(Touchpad.Direction.Left, Touchpad.DirectionFromPoint(new Vector2(-1f, 0.5f), 1.1f));
            // A length of 0.2 falls inside the dead zone, so even a point lying fully to the left
            // gives Unknown.
            Assert.Equal(Touchpad.Direction.Unknown, Touchpad.DirectionFromPoint(new Vector2(-1f, 0f), 0.2f));
            // UpOrDown looks only at the vertical sign: (-1, -0.1) points mostly left but still
            // counts as Down.
            Assert.Equal(Touchpad.Direction.Down, Touchpad.UpOrDown(new Vector2(-1f, -0.1f)));
        }

        private static void Close(Vector3 expected, Vector3 actual)
        {
            // A tolerance of 1e-4 absorbs float rounding in the trigonometry, and the message
            // shows both vectors when the check fails.
            Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual);
        }
    }
}
