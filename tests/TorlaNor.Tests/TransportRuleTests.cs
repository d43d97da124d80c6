/*
 * Pins the transport's numeric rules: formatting seconds as HH:MM:SS:FF text and parsing it back,
 * mapping session times to 0..1 timeline positions and back, and pairing presses into double
 * presses. The timeline test builds a transport on a fresh player loop, with an inactive video
 * object and a project offset of 10 s over 100 s. The double press test advances simulated time
 * with frames between presses.
 */
using TorlaNor.Core;
using UnityEngine;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// The rules under the transport jobs: timecode texts, the timeline's time-to-position
    /// mapping, and double presses.
    /// </summary>
    public class TransportRuleTests
    {
        [Fact]
        public void TimecodesFormatInFramesAndParseBack()
        {
            // The 1/120 s nudge keeps 12.7 s (stored a hair below) on frame 21 at 30 fps.
            Assert.Equal("01:02:12:21", TimecodeFormatter.FormatToHH_MM_SS_FRAMES(3732.7f, 30f));
            // At 25 fps, 0.7 s is 17.5 frames, truncated to 17.
            Assert.Equal("01:02:12:17", TimecodeFormatter.FormatToHH_MM_SS_FRAMES(3732.7f, 25f));
            // A negative time formats as zero rather than with a sign.
            Assert.Equal("00:00:00:00", TimecodeFormatter.FormatToHH_MM_SS_FRAMES(-3f, 30f));

            Assert.True(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("01:01:02:12", 24f, out var seconds));
            // 1 h + 1 min + 2 s + 12 frames at 24 fps = 3600 + 60 + 2 + 0.5.
            Assert.Equal(3662.5f, seconds);
            // Shorter texts are read from the right, here as seconds and frames only.
            Assert.True(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("02:12", 24f, out seconds));
            Assert.Equal(2.5f, seconds);
            // Five fields, a non-digit field or a single field are all refused.
            Assert.False(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("00:00:00:00:00", 24f, out _));
            Assert.False(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("00:0x:00:00", 24f, out _));
            Assert.False(TimecodeFormatter.FormatHH_MM_SS_FRAMES_ToSeconds("12", 24f, out _));
        }

        [Fact]
        public void TimelinePositionsStayWithinTheSessionAndAZeroLengthMapsToZero()
        {
            PlayerLoop.Reset();
            var oscManager = new OscManager(new GameObject("Main"));
            var video = new GameObject("video");
            video.SetActive(false);
            var project = new ProjectSettings(null, null);
            project.TimecodeOffset = 10f;
            project.SessionLength = 100f;
            var transport = new TransportController(new VrVideoPlayer(video.AddComponent<AvProMediaPlayer>()), project, new ReaperTransport(oscManager.Transmitter, oscManager.Receiver));
            var timeline = new TimelineUtility(transport, project);

            // (35 - 10) / 100 = 0.25, and the inverse below gives 10 + 0.25 × 100 = 35.
            Assert.Equal(0.25f, timeline.GetLocalPosition(35f));
            // Times before the offset clamp to 0, and times past the session's end clamp to 1.
            Assert.Equal(0f, timeline.GetLocalPosition(5f));
            Assert.Equal(1f, timeline.GetLocalPosition(500f));
            Assert.Equal(35f, timeline.GetTimecodeFromLocalPosition(0.25f));

            // A zero session length makes both directions return 0 instead of dividing by zero.
            project.SessionLength = 0f;
            Assert.Equal(0f, timeline.GetLocalPosition(35f));
            Assert.Equal(0f, timeline.GetTimecodeFromLocalPosition(0.25f));
            PlayerLoop.Reset();
        }

        [Fact]
        public void PressesUnderAThirdOfASecondApartAreDoublePresses()
        {
            PlayerLoop.Reset();
            var detector = new DoublePressDetector();
            int doublePresses = 0;
            detector.DoublePressed += () => ++doublePresses;

            detector.Press();
            Assert.Equal(0, doublePresses);
            // 0.25 s is inside the third-of-a-second window.
            PlayerLoop.Frame(0.25f);
            detector.Press();
            Assert.Equal(1, doublePresses);
            // Every press starts a new window, so a third quick press counts again.
            PlayerLoop.Frame(0.25f);
            detector.Press();
            Assert.Equal(2, doublePresses);
            // A 0.5 s gap is outside the window, so the fourth press starts afresh.
            PlayerLoop.Frame(0.5f);
            detector.Press();
            Assert.Equal(2, doublePresses);
            PlayerLoop.Reset();
        }
    }
}
