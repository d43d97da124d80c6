using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Button = OVRInput.Button;
using Controller = OVRInput.Controller;

namespace TorlaNor.Tests
{
    /// <summary>
    /// S1-S6: what the user does to a source reaches the DAW. The main scene behind the licence,
    /// with three tracks (Vox, Bass, Keys) mirrored from a DAW played by a UDP socket, the welcome
    /// screen skipped, the right hand played by the controller stand-in and the rays and overlaps
    /// answered by the physics stand-in.
    /// </summary>
    public sealed class SourceControlTests : IDisposable
    {
        private static readonly string[] Names = { "Vox", "Bass", "Keys" };
        private readonly OscPeer daw_ = new OscPeer();
        private readonly OscPeer plugin_ = new OscPeer();
        private readonly MainScene scene_;
        private readonly Transform hand_;

        public SourceControlTests()
        {
            OVRInput.ResetState();
            OVRInput.SetConnected(Controller.LTouch, true);
            OVRInput.SetConnected(Controller.RTouch, true);
            scene_ = new MainScene(daw_, plugin_);
            scene_.Frames(30);
            Daw("/trackcount", 3);
            for (int i = 0; i < Names.Length; ++i)
            {
                Daw("/track/" + (i + 1) + "/name", Names[i]);
                // Spatializer-positioned, 2 m ahead.
                Daw("/track/" + (i + 1) + "/position", 0f, 0f, 2f, 1);
                Daw("/track/" + (i + 1) + "/volume", 0.5f);
            }
            Assert.True(OscPeer.RunUntil(() => View<MainSpaceSourceBehaviour>("Keys")?.Level == 0.5f && Ray("Keys").gameObject.activeInHierarchy));
            // The menu button skips the welcome screen.
            Click(Button.Two);
            hand_ = scene_.Find("ovrRight.ovrRaycastOriginTransform").transform;
            Sent();
        }

        public void Dispose()
        {
            Physics.RaycastHandler = null;
            Physics.Overlapping.Clear();
            Input.Clear();
            scene_.Dispose();
            daw_.Dispose();
            plugin_.Dispose();
            OVRInput.ResetState();
        }

        [Fact]
        public void DragAndWheelInTheEquirectangularViewPositionTheSource()
        {
            var bass = View<EquirectangularSourceBehaviour>("Bass").InteractionBehaviour;
            Assert.Equal(Vector3.zero, bass.transform.localPosition);

            // Dragged from the middle of the view, ahead, to 90° right and 45° up.
            Input.SetMouseButton(0, true);
            PlayerLoop.Call(bass, "OnPointerDown");
            scene_.Frames(2);
            Input.mousePosition = new Vector3(200f, 100f, 0f);
            scene_.Frames(2);
            Input.SetMouseButton(0, false);
            PlayerLoop.Call(bass, "OnPointerUp");
            scene_.Frames(2);
            Gesture(Sent(), "/track/2/position", "1.414 1.414 0");

            // The wheel moves Keys away by a step; the release follows half a second later.
            var keys = View<EquirectangularSourceBehaviour>("Keys").InteractionBehaviour;
            Input.SetAxis("Mouse ScrollWheel", 0.1f);
            PlayerLoop.Call(keys, "UnityEventOnScroll");
            Input.SetAxis("Mouse ScrollWheel", 0f);
            scene_.Frames(10);
            Assert.Equal(new[] { "/track/3/position/touch 1", "/track/3/position 0 0 2.25" }, Sent());
            scene_.Frames(30);
            Assert.Equal(new[] { "/track/3/position/touch 0" }, Sent());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void HandDragOnTheMinimapPositionsTheSource()
        {
            Input.SetKeyDown(KeyCode.F1);
            scene_.Frames(2);
            var keys = View<MinimapSourceBehaviour>("Keys").GetComponentInChildren<MinimapSourceReferenceBehaviour>().GetComponent<Collider>();
            var handle = scene_.Find("ovrRight.ovrDeviceHandle").transform;
            var centre = scene_.Find("MinimapView").GetComponent<MinimapBehaviour>().MinimapSourcesParent.position;

            // The hand touches the minimap, then the source, and drags it with the trigger.
            Enter(scene_.Find("MinimapView").GetComponent<Collider>());
            Physics.Overlapping.Add(keys);
            Enter(keys);
            handle.position = centre + new Vector3(0.1f, 0f, 0f);
            OVRInput.Press(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(3);
            handle.position = centre + new Vector3(0f, 0.05f, 0f);
            scene_.Frames(2);
            OVRInput.Release(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);

            // At the 6 m zoom a hand offset counts ten times, pushed along the source's heading.
            Gesture(Sent(), "/track/3/position", "0 0.5 0.5");
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void PositionToolMovesTheSourceAlongTheRay()
        {
            Tool(Vector3.up);
            PointAt("Vox");
            // The ray starts 1 m before the source.
            hand_.position = Ray("Vox").transform.position - new Vector3(0f, 0f, 1.01f);
            hand_.rotation = Quaternion.identity;
            OVRInput.Press(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);

            // The stick pushes it 0.1 m further each frame, then the hand turns right.
            OVRInput.SetAxis(OVRInput.Axis2D.PrimaryThumbstick, Controller.RTouch, new Vector2(0f, 1f));
            scene_.Frames(10);
            OVRInput.SetAxis(OVRInput.Axis2D.PrimaryThumbstick, Controller.RTouch, Vector2.zero);
            hand_.rotation = Quaternion.Euler(0f, 90f, 0f);
            scene_.Frames(2);
            OVRInput.Release(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);

            Gesture(Sent(), "/track/1/position", Text(hand_.position + new Vector3(2.01f, 0f, 0f)));
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void LevelToolFaderFollowsTheHandAndTheGripSolosForAWhile()
        {
            Tool(Vector3.down);
            PointAt("Keys");
            hand_.position = new Vector3(0f, 1f, 0f);
            OVRInput.Press(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);
            var fader = scene_.Find("rightFader");
            Assert.NotNull(fader);
            hand_.position = new Vector3(0f, 1.1f, 0f);
            scene_.Frames(2);

            // The grip solos the track while held; the DAW answers, and the release unsolos it.
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.RTouch);
            scene_.Frames(2);
            Daw("/track/3/solo", 1f);
            Assert.True(OscPeer.RunUntil(() => View<MainSpaceSourceBehaviour>("Keys").Solo));
            OVRInput.Release(Button.PrimaryHandTrigger, Controller.RTouch);
            scene_.Frames(2);
            OVRInput.Release(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);

            var sent = Sent();
            Assert.Equal(new[] { "/track/3/solo 1", "/track/3/solo 0" }, sent.Where(m => m.Contains("solo")));
            sent.RemoveAll(m => m.Contains("solo"));
            Gesture(sent, "/track/3/volume", "0.501");
            Assert.False(fader.activeSelf);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void MeterBridgeFaderSendsTheLevelAndADoublePressResetsIt()
        {
            Input.SetKeyDown(KeyCode.F2);
            scene_.Frames(2);
            hand_.position = new Vector3(0f, 1f, 0f);
            Touch("MeteringBridgeView", View<MeterBridgeItemBehaviour>("Bass"), "faderButton");

            // The fader button's click starts the drag; the level follows the hand up the fader.
            OVRInput.Press(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);
            hand_.position = new Vector3(0f, 1.05f, 0f);
            scene_.Frames(2);
            OVRInput.Release(Button.PrimaryIndexTrigger, Controller.RTouch);
            scene_.Frames(2);
            Gesture(Sent(), "/track/2/volume", "0.73");

            // Two clicks within 0.3 s, a while later, reset the volume.
            scene_.Frames(30);
            for (int i = 0; i < 2; ++i)
            {
                OVRInput.Press(Button.PrimaryIndexTrigger, Controller.RTouch);
                scene_.Frames(1);
                OVRInput.Release(Button.PrimaryIndexTrigger, Controller.RTouch);
                scene_.Frames(2);
            }
            Assert.Equal(new[]
            {
                "/track/2/volume/touch 1", "/track/2/volume 0.73", "/track/2/volume/touch 0",
                "/track/2/volume/touch 1", "/track/2/volume/touch 0", "/track/2/volume/reset"
            }, Sent());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void DesktopGainFieldsSendCheckedGainsWithTheirTouch()
        {
            foreach (var gain in new[] { "directgain", "reflectiongain", "reverbgain" })
            {
                Daw("/track/1/" + gain, 0.8f);
            }
            var vox = View<GuiSourceListItemBehaviour>("Vox");
            var direct = (GainInputField)vox.DirectGain;
            var reflection = (GainInputField)vox.ReflectionGain;
            var reverb = (GainInputField)vox.ReverbGain;
            Assert.True(OscPeer.RunUntil(() => reverb.text.Trim() == "0.0"));

            // A vertical drag: 10 points up are 3 dB more.
            PlayerLoop.Call(direct, "OnPointerDown", Pointer());
            PlayerLoop.Call(direct, "OnDrag", Pointer(delta: new Vector2(0f, 10f)));
            PlayerLoop.Call(direct, "OnPointerUp", Pointer());
            // Typed entries, opened with a double click: -12 dB; 30 dB is held to 24 dB.
            Type(reflection, "-12");
            Type(reverb, "30");
            scene_.Frames(2);
            Assert.Equal(new[]
            {
                "/track/1/directgain/touch 1", "/track/1/directgain 0.825", "/track/1/directgain/touch 0",
                "/track/1/reflectiongain 0.7", "/track/1/reverbgain 1"
            }, Sent());

            // A dotted entry means the same on a system that writes decimals with a comma.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Type(reflection, "-6.5");
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            scene_.Frames(2);
            Assert.Equal(new[] { "/track/1/reflectiongain 0.746" }, Sent());

            // An empty entry is refused and the field shows its gain again.
            Type(reverb, "");
            scene_.Frames(2);
            Assert.Empty(Sent());
            Assert.Equal("0.0", reverb.text.Trim());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void SoloAndMuteToolsToggleTheSourceAndTheGripSolosItWhileHeld()
        {
            Tool(Vector3.right);
            hand_.position = new Vector3(0f, 1f, 0f);
            PointAt("Vox");
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.Equal(new[] { "/track/1/solo 1" }, Sent());

            // The stick to the right takes the mute tool.
            OVRInput.SetAxis(OVRInput.Axis2D.PrimaryThumbstick, Controller.RTouch, new Vector2(1f, 0f));
            scene_.Frames(2);
            OVRInput.SetAxis(OVRInput.Axis2D.PrimaryThumbstick, Controller.RTouch, Vector2.zero);
            scene_.Frames(2);
            PointAt("Bass");
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.Equal(new[] { "/track/2/mute 1", "/track/2/mute 0" }, Sent());

            // The grip solos the source it points at until it is let go.
            PointAt("Keys");
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.RTouch);
            scene_.Frames(2);
            Assert.Equal(new[] { "/track/3/solo 1" }, Sent());
            OVRInput.Release(Button.PrimaryHandTrigger, Controller.RTouch);
            scene_.Frames(2);
            Assert.Equal(new[] { "/track/3/solo 0" }, Sent());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void MeterBridgeAndSourceListsSoloAndMute()
        {
            Input.SetKeyDown(KeyCode.F2);
            scene_.Frames(2);
            Input.SetKeyDown(KeyCode.F3);
            scene_.Frames(2);

            // The meter bridge's buttons ask for the state they don't show.
            var bass = View<MeterBridgeItemBehaviour>("Bass");
            Press("MeteringBridgeView", bass, "soloButton");
            Daw("/track/2/solo", 1f);
            Assert.True(OscPeer.RunUntil(() => View<MainSpaceSourceBehaviour>("Bass").Solo));
            Press("MeteringBridgeView", bass, "soloButton");
            Press("MeteringBridgeView", bass, "muteButton");
            Assert.Equal(new[] { "/track/2/solo 1", "/track/2/solo 0", "/track/2/mute 1" }, Sent());

            // So do the VR source list's, and each of its footer's buttons sets all tracks on and off
            // again.
            var keys = View<SourceListItemBehaviour>("Keys");
            Press("SourceListView", keys, "soloToggle");
            Press("SourceListView", keys, "muteToggle");
            Assert.Equal(new[] { "/track/3/solo 1", "/track/3/mute 1" }, Sent());
            var footer = scene_.Find("footer").GetComponent<SurfaceCursorBehaviour>();
            foreach (var all in new[] { "Solo", "Mute" })
            {
                Press("SourceListView", footer, "all" + all + "Button");
                Press("SourceListView", footer, "all" + all + "Button");
                Assert.Equal(new[] { 1, 0 }.SelectMany(state => new[] { 1, 2, 3 }.Select(n => "/track/" + n + "/" + all.ToLowerInvariant() + " " + state)), Sent());
            }
            Press("SourceListView", footer, "allVisibleButton");
            scene_.Frames(1);
            Assert.All(Names, name => Assert.False(View<MainSpaceSourceBehaviour>(name).IsVisible));
            Assert.All(Names, name => Assert.False(View<GuiSourceListItemBehaviour>(name).IsVisible));
            Press("SourceListView", footer, "allVisibleButton");
            scene_.Frames(1);
            Assert.All(Names, name => Assert.True(View<MainSpaceSourceBehaviour>(name).IsVisible));

            // The desktop list's toggles send their new state; its header's toggles set all tracks.
            var vox = View<GuiSourceListItemBehaviour>("Vox");
            Toggle(vox, "tglSolo");
            Toggle(vox, "tglMute");
            Assert.Equal(new[] { "/track/1/solo 1", "/track/1/mute 1" }, Sent());
            Toggle(scene_.Find("GuiSources").transform, "tglAllSolo");
            Assert.Equal(new[] { "/track/1/solo 1", "/track/2/solo 1", "/track/3/solo 1" }, Sent());
            Toggle(scene_.Find("GuiSources").transform, "tglAllVisibility");
            scene_.Frames(1);
            Assert.All(Names, name => Assert.False(View<GuiSourceListItemBehaviour>(name).IsVisible));
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void AutomationToolSendsTheModePickedOnTheTouchpad()
        {
            Tool(Vector3.left);
            hand_.position = new Vector3(0f, 1f, 0f);
            PointAt("Bass");

            // Right is latch, and lights up.
            Stick(new Vector2(1f, 0f));
            Assert.True(scene_.Find("automationModeTouchpad.right").GetComponent<Toggle>().isOn);
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.Equal(new[] { "/track/2/automationmode 5" }, Sent());

            // The session's mode switches the labels; left is then SKI off.
            Daw("/session/automationmode", 1);
            Assert.True(OscPeer.RunUntil(() => scene_.Find("upLabelLabelerBehaviour_.on").GetComponent<Text>().text == "R"));
            Assert.Equal("R / W", scene_.Find("rightLabelLabelerBehaviour_.on").GetComponent<Text>().text);
            Stick(new Vector2(-1f, 0f));
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.Equal(new[] { "/track/2/automationmode 10" }, Sent());
            Daw("/session/automationmode", 0);
            Assert.True(OscPeer.RunUntil(() => scene_.Find("upLabelLabelerBehaviour_.on").GetComponent<Text>().text == "TRIM"));
            Assert.Equal("TOUCH", scene_.Find("leftLabelLabelerBehaviour_.on").GetComponent<Text>().text);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void RoomPresetsPickedForOneSourceOrForAllThatHaveOne()
        {
            Daw("/track/1/roompreset", 3);
            Daw("/track/3/roompreset", 5);
            Assert.True(OscPeer.RunUntil(() => View<GuiSourceListItemBehaviour>("Keys").transform.Find("roomPresetText").GetComponent<Text>().text == "Large Rec. Hall"));
            Input.SetKeyDown(KeyCode.F3);
            scene_.Frames(2);

            // A source's own list opens from its row and closes on the pick.
            var vox = View<SourceListItemBehaviour>("Vox");
            Press("SourceListView", vox, "roomPresetButton");
            var voxList = vox.GetComponentInChildren<RoomPresetListBehaviour>(true);
            Assert.True(voxList.IsActive);
            Press("SourceListView", Preset(voxList, "Cathedral"), "presetButton");
            Assert.False(voxList.IsActive);
            Assert.Equal(new[] { "/track/1/roompreset 8" }, Sent());

            // The global list sets every track that has a preset, and highlights the pick.
            Input.SetKeyDown(KeyCode.F4);
            scene_.Frames(2);
            var global = scene_.Find("RoomPresetList").GetComponent<RoomPresetListBehaviour>();
            Press("RoomPresetList", Preset(global, "Church"), "presetButton");
            Assert.Equal(new[] { "/track/1/roompreset 9", "/track/3/roompreset 9" }, Sent());
            var highlighted = global.GetComponentsInChildren<RoomPresetListItemBehaviour>(true).Where(i => i.transform.Find("activePresetObj").gameObject.activeSelf);
            Assert.Equal(new[] { Preset(global, "Church") }, highlighted);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void ForeignSourceToggleHidesAndShowsThemInTheViews()
        {
            // Bass and Keys are placed by another tool than the spatializer.
            Daw("/track/2/position", 0f, 0f, 2f, 0);
            Daw("/track/3/position", 0f, 0f, 2f, 0);
            var toggle = scene_.Find("foreignSourceVisibilityBehaviour").GetComponent<Toggle>();
            Assert.True(OscPeer.RunUntil(() => Shown().SequenceEqual(new[] { "+++", "---", "---" })));

            // The toggle hides foreign sources while it is on.
            toggle.isOn = false;
            scene_.Frames(1);
            Assert.Equal(new[] { "+++", "+++", "+++" }, Shown());
            toggle.isOn = true;
            scene_.Frames(1);
            Assert.Equal(new[] { "+++", "---", "---" }, Shown());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        /// <summary>For each track, whether it shows in the main space, the minimap and the flat view.</summary>
        private static string[] Shown()
        {
            return Names.Select(name => string.Concat(new[]
            {
                View<MainSpaceSourceBehaviour>(name).gameObject,
                View<MinimapSourceBehaviour>(name).transform.Find("rootGameObject").gameObject,
                View<EquirectangularSourceBehaviour>(name).transform.Find("rootGameObject").gameObject
            }.Select(o => o.activeSelf ? "+" : "-"))).ToArray();
        }

        private static RoomPresetListItemBehaviour Preset(RoomPresetListBehaviour list, string name)
        {
            return list.GetComponentsInChildren<RoomPresetListItemBehaviour>(true).Single(i => i.transform.Find("presetNameText").GetComponent<Text>().text == name);
        }

        /// <summary>A click on a desktop list toggle: it flips, and the scene wires its change.</summary>
        private static void Toggle(Component item, string toggle)
        {
            var control = item.transform.Find(toggle).GetComponent<Toggle>();
            control.isOn = !control.isOn;
        }

        /// <summary>A double click opens the field; the typed text ends the edit.</summary>
        private static void Type(InputField field, string text)
        {
            PlayerLoop.Call(field, "OnPointerClick", Pointer(clicks: 2));
            field.text = text;
            field.onEndEdit.Invoke(field.text);
        }

        private static PointerEventData Pointer(int clicks = 1, Vector2 delta = default(Vector2))
        {
            return new PointerEventData(EventSystem.current) { clickCount = clicks, delta = delta };
        }

        private void Stick(Vector2 direction)
        {
            OVRInput.SetAxis(OVRInput.Axis2D.PrimaryThumbstick, Controller.RTouch, direction);
            scene_.Frames(2);
            OVRInput.SetAxis(OVRInput.Axis2D.PrimaryThumbstick, Controller.RTouch, Vector2.zero);
            scene_.Frames(2);
        }

        private void Gesture(List<string> sent, string address, string last)
        {
            Assert.Equal(address + "/touch 1", sent.First());
            Assert.Equal(address + "/touch 0", sent.Last());
            Assert.Equal(address + " " + last, sent[sent.Count - 2]);
            Assert.All(sent.Skip(1).Take(sent.Count - 2), m => Assert.StartsWith(address + " ", m));
        }

        private static string Text(Vector3 position)
        {
            return string.Join(" ", new object[] { position.x, position.y, position.z }.Select(Text));
        }

        private static string Text(object argument)
        {
            return argument is float f ? ((float)Math.Round(f, 3) + 0f).ToString(CultureInfo.InvariantCulture) : argument.ToString();
        }

        private void Daw(string address, params object[] arguments)
        {
            daw_.Send(scene_.ReceivePort, address, arguments);
        }

        /// <summary>What the DAW got since the last call, keep-alive left out.</summary>
        private List<string> Sent()
        {
            return daw_.Drain().Where(m => m.Item1 != "/spatcon/connected").Select(m => string.Join(" ",
                new[] { m.Item1 }.Concat(m.Item2.Select(Text)))).ToList();
        }

        /// <summary>A view's item for the track of that name.</summary>
        private static T View<T>(string name) where T : Component, ISourceNameBehaviour
        {
            return PlayerLoop.SceneObjects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null && c.Name == name);
        }

        /// <summary>The collider of the track's source in the main space, which rays hit.</summary>
        private static Collider Ray(string name)
        {
            return View<MainSpaceSourceBehaviour>(name)?.GetComponentInChildren<MainSpaceSourceReference>(true).GetComponent<Collider>();
        }

        private static void PointAt(string name)
        {
            var target = Ray(name);
            Physics.RaycastHandler = (origin, direction, distance, mask) => new RaycastHit { collider = target, point = target.transform.position };
        }

        /// <summary>The right hand picks a tool on the ring menu by moving that way.</summary>
        private void Tool(Vector3 direction)
        {
            var hand = scene_.Find("ovrRight.ovrRaycastOriginTransform").transform;
            hand.position = new Vector3(0.2f, 1f, 0.3f);
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            hand.position += direction * 0.05f;
            scene_.Frames(2);
            OVRInput.Release(Button.Two, Controller.RTouch);
            scene_.Frames(20);
        }

        /// <summary>
        /// The right hand touches the surface and the item on it, and rests on the item's button;
        /// each collider's trigger callbacks delivered as the physics engine would.
        /// </summary>
        private ButtonBehaviour Touch(string surface, Component item, string button)
        {
            var hand = scene_.Find("rightOvrHandleBehaviour").GetComponent<Collider>();
            foreach (var collider in new[] { scene_.Find(surface).GetComponent<Collider>(), item.GetComponent<Collider>() }.Where(c => c != null))
            {
                MainScene.Trigger("OnTriggerEnter", hand, collider);
                MainScene.Trigger("OnTriggerStay", hand, collider);
            }
            var target = item.GetComponentsInChildren<ButtonBehaviour>(true).Single(b => b.name == button);
            MainScene.Trigger("OnTriggerStay", hand, target.GetComponent<Collider>());
            return target;
        }

        /// <summary>The right hand presses the item's button on the surface with the trigger and moves off.</summary>
        private void Press(string surface, Component item, string button)
        {
            var target = Touch(surface, item, button);
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            MainScene.Trigger("OnTriggerExit", scene_.Find("rightOvrHandleBehaviour").GetComponent<Collider>(), target.GetComponent<Collider>());
        }

        /// <summary>The right hand's pointer enters a collider.</summary>
        private void Enter(Collider collider)
        {
            PlayerLoop.Call(scene_.Find("rightOvrHandleBehaviour").GetComponent<DeviceHandleBehaviour>(), "OnTriggerEnter", collider);
            scene_.Frames(1);
        }

        private void Click(Button button, Controller controller = Controller.LTouch)
        {
            OVRInput.Press(button, controller);
            scene_.Frames(2);
            OVRInput.Release(button, controller);
            scene_.Frames(2);
        }
    }
}
