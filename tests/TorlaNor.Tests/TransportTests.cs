/*
 * Drives the transport from the desktop bar, the VR dashboard, the ring menu and the keyboard in a
 * running main scene, with one OscPeer as the DAW and one as the plugin. Outgoing messages are
 * drained from the DAW peer and flattened to text, so a test can compare a whole sequence at once.
 * Incoming ones are sent to the scene's receive port and awaited with RunUntil. Each test gets a
 * fresh scene from the constructor, which writes the project and leaves the welcome screen, and
 * Dispose resets input state, then the scene, then the peers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TorlaNor.Tests
{
    /// <summary>
    /// T1-T4 in the main scene, with the DAW played by a socket, and a project with a video, a
    /// timecode offset of 10 s and a session of 100 s (timeline position x is time 10 + 100 x).
    /// </summary>
    public class TransportTests : IDisposable
    {
        /// <summary>
        /// Every test reads what the scene sent from this peer and sends the DAW's replies through
        /// it.
        /// </summary>
        private readonly OscPeer daw_ = new OscPeer();
        private readonly OscPeer plugin_ = new OscPeer();
        private readonly MainScene scene_;

        public TransportTests()
        {
            // The callback gets the application settings before start and overwrites the last
            // recent project, so the scene opens a project whose video file exists.
            scene_ = new MainScene(daw_, plugin_, settings =>
            {
                var video = Path.Combine(Application.persistentDataPath, "clip.mp4");
                File.WriteAllText(video, "frames");
                var project = new ProjectSettings.SerializableSettings { videoPath = video, timecodeOffset = 10f, sessionLength = 100f };
                File.WriteAllText(settings.RecentProjectsFullPath.Last(), JsonUtility.ToJson(project));
            });
            // Ten frames let the scene open the project before the menu button is pressed.
            scene_.Frames(10);
            // The left hand's menu button leaves the welcome screen.
            OVRInput.Press(OVRInput.Button.Two, OVRInput.Controller.LTouch);
            scene_.Frames(2);
            OVRInput.Release(OVRInput.Button.Two, OVRInput.Controller.LTouch);
            scene_.Frames(2);
        }

        /// <summary>
        /// Looked up on each use, so it always refers to the current scene.
        /// </summary>
        private GuiTransportBehaviour Gui => scene_.Find("GuiMainbar").GetComponent<GuiTransportBehaviour>();

        /// <summary>A drag of the desktop bar's progress slider.</summary>
        private void Scrub(float progress) => scene_.Find("progressSlider").GetComponent<Slider>().value = progress;

        /// <summary>
        /// The left hand's handle, whose trigger callbacks the tests call directly to touch the
        /// dashboard, the timeline and markers.
        /// </summary>
        private DeviceHandleBehaviour LeftHand => scene_.Find("leftOvrHandleBehaviour").GetComponent<DeviceHandleBehaviour>();

        [Fact]
        public void TransportCommandsReachTheDawAndItsStateShowsInBothBarsAndTheVideo()
        {
            // Calls the bar's event handlers by name, as its desktop buttons would.
            PlayerLoop.Call(Gui, "UnityEventPlay");
            PlayerLoop.Call(Gui, "UnityEventStop");
            // Play/pause toggles, so two presses send /play and then /pause.
            Press("playPauseButtonBehaviour");
            Press("playPauseButtonBehaviour");
            Press("repeatButtonBehaviour");
            Press("stopButtonBehaviour");
            SelectRingMenuCentre();
            // The key is read on the next frame, which is why one frame runs before the check.
            Input.SetKeyDown(KeyCode.Space);
            scene_.Frames(1);
            // The order pins every path: bar play and stop, dashboard play, pause, repeat and
            // stop, the ring's centre playing, and the space key sending stop.
            Assert.Equal("/play 1 /stop 1 /play 1 /pause 1 /repeat 1 /stop 1 /play 1 /stop 1", Show(Sent()));

            var video = scene_.Find("mediaPlayer").GetComponent<MediaPlayer>();
            var playState = scene_.Find("playState").GetComponent<Image>();
            var playPause = scene_.Find("playPauseButtonBehaviour").GetComponent<ButtonBehaviour>().Controller;
            var repeat = scene_.Find("repeatButtonBehaviour").GetComponent<ButtonBehaviour>().Controller;
            // The DAW's replies arrive asynchronously, so the test waits on the timecode text
            // before it reads the rest.
            daw_.Send(scene_.ReceivePort, "/repeat", 0f);
            daw_.Send(scene_.ReceivePort, "/time", 12.5f);
            // 12.5 s at 30 fps is 12 s and frame 15.
            Assert.True(OscPeer.RunUntil(() => scene_.Find("timecodeText").GetComponent<Text>().text == "00:00:12:15"));
            Assert.Equal("00:00:12:15", scene_.Find("tcText").GetComponent<Text>().text);
            Assert.False(repeat.IsToggled());
            // The video trails the DAW by the 10 s offset (12.5 - 10 = 2.5 s), and the slider sits
            // at 2.5 / 100 = 0.025.
            Assert.Equal(2.5f, video.Control.GetCurrentTimeMs() / 1000f, 3);
            Assert.Equal(0.025f, scene_.Find("progressSlider").GetComponent<Slider>().value, 3);

            daw_.Send(scene_.ReceivePort, "/play", 0f);
            // The playState image shows only while the DAW reports playing.
            Assert.True(OscPeer.RunUntil(() => !playState.enabled));
            Assert.False(playPause.IsToggled());
            daw_.Send(scene_.ReceivePort, "/repeat", 1f);
            daw_.Send(scene_.ReceivePort, "/play", 1f);
            Assert.True(OscPeer.RunUntil(() => playState.enabled));
            Assert.True(playPause.IsToggled());
            Assert.True(repeat.IsToggled());
            // The DAW's play state also starts the video.
            Assert.True(video.Control.IsPlaying());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void SliderFrameStepsAndTheVrTimelineSetTheTime()
        {
            // 0.25 maps to 10 + 0.25 × 100 = 35.
            Scrub(0.25f);
            Assert.Equal(35f, LastTime());
            PlayerLoop.Call(Gui, "UnityEventScrubByFrameForward");
            // A frame step at 30 fps adds 1/30 s.
            Assert.Equal(35f + 1f / 30f, LastTime(), 4);
            Press("frameBackwardButtonBehaviour");
            Assert.Equal(35f, LastTime(), 4);

            // The left hand on the dashboard's timeline drags its slider to the middle.
            var timeline = scene_.Find("timelineBehaviour");
            // The hand must touch the dashboard before the timeline answers it.
            PlayerLoop.Call(LeftHand, "OnTriggerEnter", scene_.Find("Dashboard").GetComponent<Collider>());
            PlayerLoop.Call(LeftHand, "OnTriggerEnter", timeline.GetComponent<Collider>());
            // The device handle is placed halfway along the timeline's local x, so the drag ends
            // at 10 + 0.5 × 100 = 60.
            scene_.Find("ovrLeft.ovrDeviceHandle").transform.position = timeline.transform.TransformPoint(new Vector3(0.5f, 0f, 0f));
            OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
            scene_.Frames(10);
            OVRInput.Release(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
            scene_.Frames(1);
            Assert.Equal(60f, LastTime());

            // Frame steps are ignored while playing.
            PlayerLoop.Call(Gui, "UnityEventPlay");
            PlayerLoop.Call(Gui, "UnityEventScrubByFrameForward");
            // The frame step sends nothing; only the play command reaches the DAW.
            Assert.Equal("/play 1", Show(Sent()));
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void MarkersAreAddedShownDraggedAndDeleted()
        {
            Scrub(0.25f);
            Press("addMarkerButtonBehaviour");
            // Adding a marker first sends the playhead time, then the marker at that time.
            Assert.Equal("/time 35 /marker/addAt 35", Show(Sent()));

            // The DAW announces its marker 2, and the scene shows it on the object whose
            // markerNumber is 1, labelled with the DAW's number.
            daw_.Send(scene_.ReceivePort, "/marker/2/number/str", "2");
            daw_.Send(scene_.ReceivePort, "/marker/2/time", 60f);
            var marker = PlayerLoop.SceneObjects.Single(o => o.GetComponent<MarkerIdentifier>()?.markerNumber == 1);
            // (60 - 10) / 100 = 0.5 along the timeline.
            Assert.True(OscPeer.RunUntil(() => marker.transform.localPosition.x == 0.5f));
            // Only that one marker object is active.
            Assert.Equal(new[] { marker }, PlayerLoop.SceneObjects.Where(o => o.GetComponent<MarkerIdentifier>() != null && o.activeSelf));
            Assert.Equal("2", marker.GetComponentInChildren<Text>().text);

            Drag(marker, marker.transform.parent.TransformPoint(new Vector3(0.75f, 0f, 0f)));
            var dragged = Sent();
            // Grabbing the marker first moves the playhead to its 60 s.
            Assert.Equal("/time 60", Show(dragged.Take(1)));
            // Dropping at 0.75 sends the new marker time 10 + 75 = 85 and moves the playhead
            // there; the sends in between are not pinned.
            Assert.Equal("/marker/2/time 85 /time 85", Show(dragged.Skip(dragged.Count - 2)));
            Assert.Equal(0.75f, marker.transform.localPosition.x, 4);

            DoublePress(marker);
            Assert.Contains("/marker/2/delete", Show(Sent()));
            // An empty number string from the DAW hides the marker.
            daw_.Send(scene_.ReceivePort, "/marker/2/number/str", "");
            Assert.True(OscPeer.RunUntil(() => !marker.activeSelf));
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void LoopPointsAreSetAtThePlayheadShownDraggedAndCleared()
        {
            var loop = scene_.Find("loopSelectionBehaviour").GetComponent<LoopSelectionBehaviour>();
            var loopIn = scene_.Find("inMarker");
            var loopOut = scene_.Find("outMarker");
            // The DAW reports the playhead where the desktop slider put it.
            Scrub(0.3f);
            // The loop buttons use the playhead the DAW reports, so each button is pressed only
            // after tcText shows the reported time.
            daw_.Send(scene_.ReceivePort, "/time", 40f);
            Assert.True(OscPeer.RunUntil(() => scene_.Find("tcText").GetComponent<Text>().text == "00:00:40:00"));
            Press("loopInButtonBehaviour");
            Scrub(0.6f);
            daw_.Send(scene_.ReceivePort, "/time", 70f);
            // 70 s formats as 00:01:10:00.
            Assert.True(OscPeer.RunUntil(() => scene_.Find("tcText").GetComponent<Text>().text == "00:01:10:00"));
            Press("loopOutButtonBehaviour");
            // Each scrub sends /time, and each loop button sends the time just confirmed.
            Assert.Equal("/time 40 /loop/start/time 40 /time 70 /loop/end/time 70", Show(Sent()));
            Assert.Equal(0.3f, loopIn.transform.localPosition.x, 4);
            Assert.Equal(0.6f, loopOut.transform.localPosition.x, 4);

            daw_.Send(scene_.ReceivePort, "/loop/start/time", 30f);
            daw_.Send(scene_.ReceivePort, "/loop/end/time", 60f);
            // 30 s and 60 s give 0.2 and 0.5, and the fill between them covers 0.5 - 0.2 = 0.3.
            Assert.True(OscPeer.RunUntil(() => loopOut.transform.localPosition.x == 0.5f));
            Assert.Equal(0.2f, loopIn.transform.localPosition.x, 4);
            Assert.Equal(0.3f, scene_.Find("loopFilledSliderTexture").GetComponent<Image>().fillAmount, 4);

            Drag(loopIn, loop.transform.TransformPoint(new Vector3(0.4f, 0f, 0f)));
            var dragged = Sent();
            // Grabbing moves the playhead to the handle's 30 s, and dropping at 0.4 sets the start
            // to 10 + 40 = 50.
            Assert.Equal("/time 30", Show(dragged.Take(1)));
            Assert.Equal("/loop/start/time 50 /time 50", Show(dragged.Skip(dragged.Count - 2)));
            Assert.Equal(0.4f, loopIn.transform.localPosition.x, 4);

            // Dragged past the out handle (well after the last press), the handles show each
            // other's art at once, and keep it on release.
            var inArt = loopIn.GetComponent<Image>().sprite;
            var outArt = loopOut.GetComponent<Image>().sprite;
            scene_.Frames(30);
            // The held check runs mid-drag, so the art must swap while dragging, not only on
            // release.
            Drag(loopIn, loop.transform.TransformPoint(new Vector3(0.7f, 0f, 0f)), () => Assert.Same(outArt, loopIn.GetComponent<Image>().sprite));
            Assert.Same(outArt, loopIn.GetComponent<Image>().sprite);
            Assert.Same(inArt, loopOut.GetComponent<Image>().sprite);

            DoublePress(loopIn);
            // Clearing sets both loop points to 0 and hides both handles.
            Assert.Contains("/loop/start/time 0 /loop/end/time 0", Show(Sent()));
            Assert.False(loopIn.activeSelf);
            Assert.False(loopOut.activeSelf);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        /// <summary>
        /// The right hand's menu button opens the ring menu; the hand moves into the centre item
        /// and lets go.
        /// </summary>
        private void SelectRingMenuCentre()
        {
            OVRInput.Press(OVRInput.Button.Two, OVRInput.Controller.RTouch);
            scene_.Frames(2);
            scene_.Find("ovrRightInputDevice").transform.position += new Vector3(0.003f, 0f, 0f);
            scene_.Frames(2);
            OVRInput.Release(OVRInput.Button.Two, OVRInput.Controller.RTouch);
            scene_.Frames(2);
        }

        /// <summary>
        /// The left hand touches the dashboard, presses the button on it with the trigger and
        /// moves off.
        /// </summary>
        private void Press(string button)
        {
            var target = scene_.Find(button).GetComponent<Collider>();
            var dashboard = scene_.Find("Dashboard").GetComponent<Collider>();
            var hand = LeftHand.GetComponent<Collider>();
            // The dashboard is entered and stayed on before the button, since buttons answer only
            // a hand that has touched their surface.
            MainScene.Trigger("OnTriggerEnter", hand, dashboard);
            MainScene.Trigger("OnTriggerStay", hand, dashboard);
            MainScene.Trigger("OnTriggerStay", hand, target);
            OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
            scene_.Frames(2);
            OVRInput.Release(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
            scene_.Frames(1);
            // The hand leaves only after the release frame has run, so the press lands while it
            // still touches the button.
            MainScene.Trigger("OnTriggerExit", hand, target);
            MainScene.Trigger("OnTriggerExit", hand, dashboard);
        }

        /// <summary>
        /// The left hand touches the target, holds the trigger, moves to the point (where the check
        /// runs) and lets go.
        /// </summary>
        private void Drag(GameObject target, Vector3 to, Action held = null)
        {
            // The hand starts on the target, and OnTriggerStay marks it as touching before the
            // trigger goes down.
            LeftHand.transform.position = target.transform.position;
            PlayerLoop.Call(LeftHand, "OnTriggerStay", target.GetComponent<Collider>());
            OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
            scene_.Frames(1);
            LeftHand.transform.position = to;
            // Three frames let the dragged object follow the hand before held runs.
            scene_.Frames(3);
            held?.Invoke();
            OVRInput.Release(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
            scene_.Frames(1);
        }

        /// <summary>Two trigger presses on the target, well after any earlier press.</summary>
        private void DoublePress(GameObject target)
        {
            scene_.Frames(30);
            // Two press-release cycles, one frame apart, each touching the target again first.
            for (int i = 0; i < 2; ++i)
            {
                PlayerLoop.Call(LeftHand, "OnTriggerStay", target.GetComponent<Collider>());
                OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
                scene_.Frames(1);
                OVRInput.Release(OVRInput.Button.PrimaryIndexTrigger, OVRInput.Controller.LTouch);
                scene_.Frames(1);
            }
        }

        /// <summary>What reached the DAW since the last look, less the keep-alive.</summary>
        private List<Tuple<string, object[]>> Sent()
        {
            // Drain consumes the messages, so each call sees only what was sent since the previous
            // one; /spatcon/connected is dropped so the keep-alive never lands in a compared
            // sequence.
            return daw_.Drain().Where(m => m.Item1 != "/spatcon/connected").ToList();
        }

        private float LastTime()
        {
            // This also drains, so other messages sent before it are gone for later checks; Last
            // throws if no /time was sent.
            return (float)Sent().Last(m => m.Item1 == "/time").Item2[0];
        }

        private static string Show(IEnumerable<Tuple<string, object[]>> messages)
        {
            // Each message becomes its address and arguments joined by spaces, with floats printed
            // to at most three decimals in the invariant culture, so 35 + 1/30 shows as 35.033 and
            // 35 as 35.
            return string.Join(" ", messages.Select(m => string.Join(" ", new[] { m.Item1 }.Concat(m.Item2.Select(a => a is float f ? f.ToString("0.###", CultureInfo.InvariantCulture) : a.ToString())))));
        }

        public void Dispose()
        {
            // Input state is reset first, so held buttons do not carry over into the next test's
            // scene.
            OVRInput.ResetState();
            scene_.Dispose();
            daw_.Dispose();
            plugin_.Dispose();
        }
    }
}
