/*
 * Exercises the VR workspace in a running main scene: calibration with both pads, skipping the
 * welcome screen, the ring menu's tools, touching and gripping surfaces, function keys, the
 * minimap, help overlays, headset connect and disconnect, and a hand's info panel. Two further
 * classes cover the OpenVR rig and the desktop cameras, each in a scene of its own. Buttons are
 * pressed and released through the OVRInput and SteamVR controller classes and time advances in
 * frames, while trigger callbacks are called directly on colliders and behaviours. The tests set
 * many globals (connected controllers, OVRManager and SteamVR handlers, tracked device classes, XR
 * settings, mouse input), so the classes reset them in Dispose or in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR;
using Xunit;
using Button = OVRInput.Button;
using Controller = OVRInput.Controller;

namespace TorlaNor.Tests
{
    /// <summary>
    /// V1-V9: the VR workspace in the main scene, the hands played by the controller stand-in
    /// (both connected), the trigger callbacks delivered as the physics engine would.
    /// </summary>
    public sealed class VrWorkspaceTests : IDisposable
    {
        /// <summary>
        /// The DAW peer receives the ring menu's play commands and sends the track messages that
        /// the info panel shows.
        /// </summary>
        private readonly OscPeer daw_ = new OscPeer();
        private readonly OscPeer plugin_ = new OscPeer();
        private readonly MainScene scene_;

        public VrWorkspaceTests()
        {
            // Reset before connecting, so no input from an earlier test is held when the scene
            // starts.
            OVRInput.ResetState();
            OVRInput.SetConnected(Controller.LTouch, true);
            OVRInput.SetConnected(Controller.RTouch, true);
            scene_ = new MainScene(daw_, plugin_);
            // The ring menu fades out at the start.
            scene_.Frames(30);
        }

        public void Dispose()
        {
            scene_.Dispose();
            daw_.Dispose();
            plugin_.Dispose();
            OVRInput.ResetState();
            // Clears the OVRManager handlers and SteamVR listeners left from this scene before the
            // next test builds another.
            OVRManager.RemoveAllHandlers();
            SteamVR_Events.DeviceConnected.RemoveAllListeners();
            // Undoes the device classes that the headset test gives to indices 0 and 3.
            Valve.VR.OpenVR.System.SetTrackedDeviceClass(0, Valve.VR.ETrackedDeviceClass.Invalid);
            Valve.VR.OpenVR.System.SetTrackedDeviceClass(3, Valve.VR.ETrackedDeviceClass.Invalid);
            SteamVR_Controller.ResetState();
            // Presence and device name are global, so the next scene starts with no device name,
            // as the OVR rig tests expect.
            XRDevice.isPresent = false;
            XRSettings.loadedDeviceName = "";
        }

        [Fact]
        public void BothPadsHeldCalibrateTheRigAndStoreThePose()
        {
            var instruction = scene_.Find("calibrationCanvasWithInstruction");
            var progress = scene_.Find("calibrationCanvas").GetComponentInChildren<Image>(true);
            var rig = scene_.Find("ovrCameraRig").transform;
            var camera = scene_.Find("OvrCamera").transform;
            // The headset is moved and turned inside the rig, so calibration has a pose to cancel.
            camera.localPosition = new Vector3(1f, 1.7f, 2f);
            camera.localRotation = Quaternion.Euler(0f, 30f, 0f);
            Assert.True(instruction.activeSelf);

            // Released early: the calibration aborts and the instruction opens again.
            Pads(OVRInput.Press);
            // After three frames with both pads held, the instruction hides and the progress bar
            // shows.
            scene_.Frames(3);
            Assert.False(instruction.activeSelf);
            Assert.True(progress.gameObject.activeInHierarchy);
            // Letting go of the right pad alone is enough to abort.
            OVRInput.Release(Button.PrimaryThumbstick, Controller.RTouch);
            scene_.Frames(2);
            Assert.True(instruction.activeSelf);
            Assert.False(progress.gameObject.activeInHierarchy);
            // An aborted calibration leaves the rig at its start position.
            Assert.Equal(new Vector3(0f, -1.85f, 0f), rig.position);

            // Held 1.5 s: the bar runs down, the rig takes the headset's pose.
            Pads(OVRInput.Release);
            // One released frame separates the attempts, so the next press is seen as a new hold.
            scene_.Frames(1);
            Pads(OVRInput.Press);
            // The fill amount is caught partway, which shows that the bar runs over several
            // frames.
            Assert.True(OscPeer.RunUntil(() => progress.fillAmount > 0.1f && progress.fillAmount < 0.9f));
            Assert.True(OscPeer.RunUntil(() => !progress.gameObject.activeInHierarchy));
            Assert.False(instruction.activeSelf);
            // The rig is shifted and turned so that the headset's pose of (1, 1.7, 2) and 30° yaw
            // lands at the origin, facing forward.
            Assert.Equal(Vector3.zero, camera.position);
            Assert.Equal(0f, camera.eulerAngles.y, 1);

            // Later both pads recalibrate a turned and moved headset; the next start on the same
            // settings puts the rig back where that calibration left it.
            Pads(OVRInput.Release);
            var pose = new Vector3(0.5f, 1.5f, -0.3f);
            camera.localPosition = pose;
            camera.localRotation = Quaternion.Euler(0f, 60f, 0f);
            scene_.Frames(1);
            Pads(OVRInput.Press);
            // The new pose of (0.5, 1.5, -0.3) and 60° is cancelled again, this time without the
            // instruction.
            Assert.True(OscPeer.RunUntil(() => camera.position == Vector3.zero));
            // Quit writes the calibration into the settings file that the restart copies.
            PlayerLoop.Quit();
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
            var settings = Path.Combine(scene_.DataPath, "torlanor_settings.spatcon");
            PlayerLoop.Reset();
            // The restart's callback copies the saved settings into its own data folder before
            // start.
            using (var restart = new MainScene(dataPath => File.Copy(settings, Path.Combine(dataPath, "torlanor_settings.spatcon"))))
            {
                restart.Frames(1);
                var headset = restart.Find("OvrCamera").transform;
                headset.localPosition = pose;
                headset.localRotation = Quaternion.Euler(0f, 60f, 0f);
                // With the same headset pose as at calibration, the stored rig pose puts the
                // headset at the origin, facing forward.
                Near(Vector3.zero, headset.position);
                Assert.Equal(0f, headset.eulerAngles.y, 1);
                Assert.True(restart.Errors.ToString() == "", restart.Errors.ToString());
            }
        }

        [Fact]
        public void MenuButtonOnTheWelcomeScreenSkipsCalibration()
        {
            var instruction = scene_.Find("calibrationCanvasWithInstruction");
            var progress = scene_.Find("calibrationCanvas").GetComponentInChildren<Image>(true);
            // The right hand's menu button on the welcome screen closes the instruction without
            // starting calibration.
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            Assert.False(instruction.activeSelf);
            Assert.False(progress.gameObject.activeInHierarchy);
            // Skipping calibration leaves the rig at its start position.
            Assert.Equal(new Vector3(0f, -1.85f, 0f), scene_.Find("ovrCameraRig").transform.position);

            // The workspace is on: both pads now calibrate without the instruction.
            Pads(OVRInput.Press);
            scene_.Frames(3);
            // Once past the welcome screen, a pad hold shows the progress bar straight away.
            Assert.True(progress.gameObject.activeInHierarchy);
            Assert.False(instruction.activeSelf);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void RingMenuOpensOnMenuAndTheHandsMovePicksTheTool()
        {
            // The left hand's menu button leaves the welcome screen, so the right hand's menu
            // button then opens the ring.
            Click(Button.Two, Controller.LTouch);
            var ringMenu = scene_.Find("ringMenuCoreBehaviour").GetComponent<RingMenuCoreBehaviour>();
            var hand = scene_.Find("ovrRight.ovrRaycastOriginTransform").transform;
            hand.position = new Vector3(0.2f, 1f, 0.3f);
            var positionPanel = scene_.Find("ovrRight.positionPanel");
            var levelPanel = scene_.Find("ovrRight.levelPanel");
            Assert.False(ringMenu.IsVisible());

            // Up picks the position tool, down the level tool: the hand's panel shows it.
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            Assert.True(ringMenu.IsVisible());
            // Moving 0.05 up after opening picks the upper item.
            hand.position += new Vector3(0f, 0.05f, 0f);
            scene_.Frames(2);
            OVRInput.Release(Button.Two, Controller.RTouch);
            // Twenty frames let the ring finish hiding.
            scene_.Frames(20);
            Assert.False(ringMenu.IsVisible());
            Assert.True(positionPanel.activeSelf);
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            hand.position += new Vector3(0f, -0.05f, 0f);
            scene_.Frames(2);
            OVRInput.Release(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            Assert.True(levelPanel.activeSelf);
            Assert.False(positionPanel.activeSelf);

            // The centre plays, and the level tool stays.
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            // A 0.003 sideways move stays within the centre item.
            hand.position += new Vector3(0.003f, 0f, 0f);
            scene_.Frames(2);
            OVRInput.Release(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            daw_.Drain();
            // The centre sends exactly one /play.
            Assert.Single(daw_.Messages("/play"));
            Assert.True(levelPanel.activeSelf);

            // A release over no item picks nothing, and the next press opens the ring again.
            Click(Button.Two, Controller.RTouch);
            scene_.Frames(20);
            // Neither /play nor /pause is sent.
            Assert.DoesNotContain(daw_.Drain(), m => m.Item1 == "/play" || m.Item1 == "/pause");
            Assert.False(ringMenu.IsVisible());
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            Assert.True(ringMenu.IsVisible());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void TouchingASurfaceEnablesThatHandsButtonsAndGripMovesItOneHandAtATime()
        {
            Click(Button.Two, Controller.LTouch);
            var right = scene_.Find("rightOvrHandleBehaviour");
            var left = scene_.Find("leftOvrHandleBehaviour");
            var dashboard = scene_.Find("Dashboard").GetComponent<BoxCollider>();
            var minimapButton = scene_.Find("minimapButtonBehaviour").GetComponent<ButtonBehaviour>();
            var minimap = scene_.Find("MinimapView").transform.Find("minimapMainGameObject").gameObject;
            var dashboardPosition = scene_.Find("dashboardConsolePositionBehaviour").transform;
            var minimapPosition = scene_.Find("minimapPositionBehaviour").transform;
            // SceneObject finds the cursor even while it is inactive.
            var cursor = SceneObject("Dashboard.touchCursorRight");
            // The hands get known places for the grips below: (0.5, 1, 1) on the right and (-0.5,
            // 1, 1) on the left.
            scene_.Find("ovrRight.ovrRaycastOriginTransform").transform.position = new Vector3(0.5f, 1f, 1f);
            scene_.Find("ovrLeft.ovrRaycastOriginTransform").transform.position = new Vector3(-0.5f, 1f, 1f);
            Assert.False(minimap.activeSelf);

            // Buttons answer a hand only after it touched their surface; the hand's touch cursor
            // shows on the surface while it stays.
            PlayerLoop.Call(minimapButton, "OnTriggerStay", right.GetComponent<Collider>());
            // The right hand touches the button but not yet the dashboard, so its trigger does
            // nothing.
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.False(minimap.activeSelf);
            // Entering and staying on the dashboard arms the right hand and shows its touch
            // cursor.
            MainScene.Trigger("OnTriggerEnter", right.GetComponent<Collider>(), dashboard);
            MainScene.Trigger("OnTriggerStay", right.GetComponent<Collider>(), dashboard);
            Assert.True(cursor.activeSelf);
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.True(minimap.activeSelf);
            // The left hand never touched the dashboard, so its trigger on the same button leaves
            // the minimap on.
            PlayerLoop.Call(minimapButton, "OnTriggerStay", left.GetComponent<Collider>());
            Click(Button.PrimaryIndexTrigger, Controller.LTouch);
            Assert.True(minimap.activeSelf);

            // The right hand grabs the dashboard, which faces away from the head; the left hand
            // can't take it meanwhile.
            var head = scene_.Find("OvrCamera").transform;
            head.position = new Vector3(0f, 1.5f, 0f);
            // The left hand touches the dashboard too, so the test can show that it is refused
            // while the right hand holds it.
            PlayerLoop.Call(left.GetComponent<DeviceHandleBehaviour>(), "OnTriggerEnter", dashboard);
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.RTouch);
            scene_.Frames(60);
            // After 60 frames the dashboard sits at the right hand's (0.5, 1, 1), plus 0.01 in z.
            Near(new Vector3(0.5f, 1f, 1.01f), dashboardPosition.position);
            // Its rotation looks along the line from the head to the dashboard, so it faces away
            // from the head.
            Assert.Equal(Quaternion.LookRotation(dashboardPosition.position - head.position), dashboardPosition.rotation);
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.LTouch);
            scene_.Frames(60);
            // A left grip while the right hand holds the dashboard changes nothing.
            Near(new Vector3(0.5f, 1f, 1.01f), dashboardPosition.position);
            OVRInput.Release(Button.PrimaryHandTrigger, Controller.RTouch);
            OVRInput.Release(Button.PrimaryHandTrigger, Controller.LTouch);
            scene_.Frames(2);
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.LTouch);
            scene_.Frames(60);
            // Once both grips are released, the left hand can take the dashboard to its own
            // position.
            Near(new Vector3(-0.5f, 1f, 1.01f), dashboardPosition.position);
            OVRInput.Release(Button.PrimaryHandTrigger, Controller.LTouch);

            // Leaving the surface hides the right hand's cursor.
            MainScene.Trigger("OnTriggerExit", right.GetComponent<Collider>(), dashboard);
            Assert.False(cursor.activeSelf);

            // The minimap follows the right hand while the dashboard stays.
            PlayerLoop.Call(right.GetComponent<DeviceHandleBehaviour>(), "OnTriggerEnter", scene_.Find("MinimapView").GetComponent<BoxCollider>());
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.RTouch);
            scene_.Frames(60);
            // The minimap moves to the right hand while the dashboard keeps the left hand's
            // position.
            Near(new Vector3(0.5f, 1f, 1.01f), minimapPosition.position);
            Near(new Vector3(-0.5f, 1f, 1.01f), dashboardPosition.position);

            // Meanwhile the left hand moves the meter bridge.
            Input.SetKeyDown(KeyCode.F2);
            // F2 shows the meter bridge, so the left hand has it to grab.
            scene_.Frames(1);
            PlayerLoop.Call(left.GetComponent<DeviceHandleBehaviour>(), "OnTriggerEnter", scene_.Find("MeteringBridgeView").GetComponent<BoxCollider>());
            OVRInput.Press(Button.PrimaryHandTrigger, Controller.LTouch);
            scene_.Frames(60);
            // Each hand moves a different surface at the same time.
            Near(new Vector3(-0.5f, 1f, 1.01f), scene_.Find("MeteringBridgeView").transform.position);

            // A hand that leaves its surface has its ring menu again.
            OVRInput.Release(Button.PrimaryHandTrigger, Controller.RTouch);
            // The grip is released and the hand leaves the minimap before the menu button is
            // pressed.
            PlayerLoop.Call(right.GetComponent<DeviceHandleBehaviour>(), "OnTriggerExit", scene_.Find("MinimapView").GetComponent<BoxCollider>());
            OVRInput.Press(Button.Two, Controller.RTouch);
            scene_.Frames(2);
            Assert.True(scene_.Find("ringMenuCoreBehaviour").GetComponent<RingMenuCoreBehaviour>().IsVisible());
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void DashboardButtonsAndFunctionKeysShowAndHideTheSurfaces()
        {
            var minimap = scene_.Find("MinimapView").transform.Find("minimapMainGameObject").gameObject;
            var meterBridge = SceneObject("MeteringBridgeView");
            var sourceList = SceneObject("SourceListView");
            var roomPresets = SceneObject("RoomPresetList");
            // All four surfaces start hidden.
            Assert.False(minimap.activeSelf || meterBridge.activeSelf || sourceList.activeSelf || roomPresets.activeSelf);

            // F1 to F4 show the minimap, the meter bridge, the source list and the room presets.
            foreach (var key in new[] { KeyCode.F1, KeyCode.F2, KeyCode.F3, KeyCode.F4 })
            {
                Input.SetKeyDown(key);
                scene_.Frames(1);
            }
            Assert.True(minimap.activeSelf && meterBridge.activeSelf && sourceList.activeSelf && roomPresets.activeSelf);

            // The dashboard's button hides the meter bridge; F3 the source list.
            Click(Button.Two, Controller.LTouch);
            var right = scene_.Find("rightOvrHandleBehaviour");
            // The right hand enters the dashboard before its trigger on the meter bridge button
            // counts.
            PlayerLoop.Call(right.GetComponent<DeviceHandleBehaviour>(), "OnTriggerEnter", scene_.Find("Dashboard").GetComponent<BoxCollider>());
            PlayerLoop.Call(scene_.Find("meterbridgeButtonBehaviour").GetComponent<ButtonBehaviour>(), "OnTriggerStay", right.GetComponent<Collider>());
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            Assert.False(meterBridge.activeSelf);
            // The function keys toggle, so a second F3 hides the source list.
            Input.SetKeyDown(KeyCode.F3);
            scene_.Frames(1);
            Assert.False(sourceList.activeSelf);
            Assert.True(minimap.activeSelf && roomPresets.activeSelf);

            // The minimap's choice is saved.
            PlayerLoop.Quit();
            // Quit writes the settings file, and the minimap's shown state is read back from its
            // JSON.
            var settings = JsonUtility.FromJson<ApplicationSettings.SerializableSettings>(File.ReadAllText(Path.Combine(scene_.DataPath, "torlanor_settings.spatcon")));
            Assert.True(settings.minimap);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void MinimapZoomRelabelsTheRingsAndItsToggleShowsThe360Video()
        {
            // The right hand on the minimap presses the 12 m button.
            Click(Button.Two, Controller.LTouch);
            var right = scene_.Find("rightOvrHandleBehaviour");
            // Entering the minimap's collider arms the right hand for its zoom buttons.
            PlayerLoop.Call(right.GetComponent<DeviceHandleBehaviour>(), "OnTriggerEnter", scene_.Find("MinimapView").GetComponent<BoxCollider>());
            PlayerLoop.Call(scene_.Find("zoomButton2").GetComponent<ButtonBehaviour>(), "OnTriggerStay", right.GetComponent<Collider>());
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            // The second zoom button labels the rings 4, 8 and 12 m.
            Assert.Equal("4m", scene_.Find("innerRingDistanceText").GetComponent<TextMesh>().text);
            Assert.Equal("8m", scene_.Find("middleRingDistanceText").GetComponent<TextMesh>().text);
            Assert.Equal("12m", scene_.Find("outerRingDistanceText").GetComponent<TextMesh>().text);
            // The zoom buttons act as a group: the pressed one is toggled and the other is not.
            Assert.True(scene_.Find("zoomButton2").GetComponent<ButtonBehaviour>().Controller.IsToggled());
            Assert.False(scene_.Find("zoomButton1").GetComponent<ButtonBehaviour>().Controller.IsToggled());

            // With a 360 video loaded its toggle shows, and shows the video in place of the half sphere.
            var video = scene_.Find("MinimapView").transform.Find("videoToggle").gameObject;
            var halfSphere = scene_.Find("halfSphere");
            // The load call below picks up this path.
            SFB.StandaloneFileBrowser.NextPath = Path.Combine(scene_.DataPath, "room.mp4");
            File.WriteAllText(SFB.StandaloneFileBrowser.NextPath, "360");
            scene_.Find("GuiSettings").GetComponent<GuiProjectSettingsBehaviour>().UnityEventLoadVideo();
            // The toggle appears only once the 360 video is loaded, which takes several frames.
            Assert.True(OscPeer.RunUntil(() => video.activeSelf));
            PlayerLoop.Call(scene_.Find("videoToggleBehaviour").GetComponent<ButtonBehaviour>(), "OnTriggerStay", right.GetComponent<Collider>());
            Click(Button.PrimaryIndexTrigger, Controller.RTouch);
            // Pressing the toggle shows the video sphere and hides the half sphere.
            Assert.True(scene_.Find("sphereVideo").activeSelf);
            Assert.False(halfSphere.activeSelf);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void HelpOverlaysHideAfterFirstUseAndTheHelpSettingShowsOrHidesThemAll()
        {
            var camera = scene_.Find("OvrCamera").GetComponent<Camera>();
            var dashboard = scene_.Find("DashboardView").GetComponent<DashboardBehaviour>();
            var layers = new[] { "HelpOverlay", "DeviceHelpOverlayLeft", "DeviceHelpOverlayRight", "DeviceHelpOverlayLeftGrip", "DeviceHelpOverlayRightGrip", "DeviceHelpOverlayLeftTrigger", "DeviceHelpOverlayRightTrigger", "DeviceHelpOverlayLeftMode", "DeviceHelpOverlayRightMode" };
            // A layer counts as shown when its bit is set in the headset camera's culling mask.
            Func<string, bool> shown = layer => (camera.cullingMask & (1 << LayerMask.NameToLayer(layer))) != 0;
            // All overlays start hidden.
            Assert.DoesNotContain(layers, layer => shown(layer));

            dashboard.ToggleHelpOverlay();
            scene_.Frames(1);
            Assert.All(layers, layer => Assert.True(shown(layer)));

            // Each overlay hides once its button was used.
            Click(Button.PrimaryHandTrigger, Controller.RTouch);
            // Right grip, left trigger and right thumbstick are used, and each hides only its own
            // overlay.
            Click(Button.PrimaryIndexTrigger, Controller.LTouch);
            Click(Button.PrimaryThumbstick, Controller.RTouch);
            // The hidden overlays are listed in the order of the layers array; the thumbstick's
            // overlay is the right Mode one.
            Assert.Equal(new[] { "DeviceHelpOverlayRightGrip", "DeviceHelpOverlayLeftTrigger", "DeviceHelpOverlayRightMode" }, System.Linq.Enumerable.Where(layers, layer => !shown(layer)));

            // The setting hides and shows them all.
            dashboard.ToggleHelpOverlay();
            // Toggling off hides all nine, including those not yet used.
            scene_.Frames(1);
            Assert.DoesNotContain(layers, layer => shown(layer));
            dashboard.ToggleHelpOverlay();
            scene_.Frames(1);
            // Toggling on shows all nine again, including the three that use had hidden.
            Assert.All(layers, layer => Assert.True(shown(layer)));
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void HeadsetConnectAndDisconnectSwitchBetweenVrAndTheDesktop3dView()
        {
            var screen = scene_.Find("screenCamera");
            var camera3d = scene_.Find("camera3d").GetComponent<Camera>();
            // The Dashboard layer in camera3d's mask tells the VR view from the desktop 3D view.
            var dashboardLayer = 1 << LayerMask.NameToLayer("Dashboard");
            Func<bool> vr = () => !screen.activeSelf && scene_.Find("OvrCamera") != null && (camera3d.cullingMask & dashboardLayer) != 0;
            Func<bool> desktop = () => screen.activeSelf && (camera3d.cullingMask & dashboardLayer) == 0;
            // The desktop window's view toggles (VR, 2D, 3D) follow, one on at a time.
            var views = new[] { "vrToggle", "equirectangularViewToggle", "camera3dViewToggle" }.Select(name => scene_.Find(name).GetComponent<Toggle>()).ToArray();
            // Three characters, + for a toggle that is on, in the order VR, 2D, 3D.
            Func<string> on = () => string.Concat(views.Select(view => view.isOn ? "+" : "-"));
            // The scene starts on the desktop 3D view.
            Assert.True(desktop() && on() == "--+");

            // Acquiring the headset switches both the view and the VR toggle at once, with no
            // frame run.
            OVRManager.RaiseHMDAcquired();
            Assert.True(vr() && on() == "+--");
            views[2].isOn = true;
            // The 3D toggle brings back the screen camera while the headset stays connected.
            Assert.True(screen.activeSelf && on() == "--+");
            views[0].isOn = true;
            Assert.True(vr() && on() == "+--");
            // A click on the view that is on leaves it on.
            views[0].isOn = false;
            Assert.True(vr() && on() == "+--");
            // Losing the headset returns to the desktop 3D view.
            OVRManager.RaiseHMDLost();
            Assert.True(desktop() && on() == "--+");

            // Of the SteamVR devices only the headset switches the view.
            Valve.VR.OpenVR.System.SetTrackedDeviceClass(0, Valve.VR.ETrackedDeviceClass.HMD);
            Valve.VR.OpenVR.System.SetTrackedDeviceClass(3, Valve.VR.ETrackedDeviceClass.Controller);
            // Device 3 is a controller, so its connect leaves the desktop view in place.
            SteamVR_Events.DeviceConnected.Send(3, true);
            Assert.True(desktop());
            // Device 0 is the headset: its connect switches to VR and its disconnect switches
            // back, while the controller's disconnect changes nothing.
            SteamVR_Events.DeviceConnected.Send(0, true);
            Assert.True(vr());
            SteamVR_Events.DeviceConnected.Send(3, false);
            Assert.True(vr());
            SteamVR_Events.DeviceConnected.Send(0, false);
            Assert.True(desktop());
            // Two frames run after the switches, so errors raised on later frames would also show.
            scene_.Frames(2);
            Assert.True(scene_.Errors.ToString() == "", scene_.Errors.ToString());
        }

        [Fact]
        public void TheHandsInfoPanelFollowsItsSelectedChannel()
        {
            // A source the spatializer positions shows in the main space.
            daw_.Send(scene_.ReceivePort, "/trackcount", 1);
            daw_.Send(scene_.ReceivePort, "/track/1/name", "Lead Vocals Left");
            daw_.Send(scene_.ReceivePort, "/track/1/solo", 1f);
            daw_.Send(scene_.ReceivePort, "/track/1/position", 0f, 0f, 2f, 1);
            var sources = scene_.Find("MainSpaceSourceList").transform;
            Assert.True(OscPeer.RunUntil(() => sources.GetComponentInChildren<MainSpaceSourceReference>() != null));
            // (The track mirroring's own faults are its tests' business.)
            var mirrored = scene_.Errors.ToString().Length;
            var id = scene_.Find("ovrRight.trackIdText").GetComponent<Text>();
            var name = scene_.Find("ovrRight.trackNameText").GetComponent<Text>();
            var solo = scene_.Find("ovrRight.solo");
            var distance = scene_.Find("ovrRight.distanceText").GetComponent<Text>();
            Assert.Equal("", id.text);

            // The right hand's position tool points at the source and takes it.
            Click(Button.Two, Controller.LTouch);
            var target = sources.GetComponentInChildren<MainSpaceSourceReference>().GetComponent<Collider>();
            // Every raycast now hits the source's collider at its position, so the right hand's
            // pointer takes it wherever it aims.
            Physics.RaycastHandler = (origin, direction, maxDistance, mask) => new RaycastHit { collider = target, point = target.transform.position };
            OVRInput.Press(Button.PrimaryIndexTrigger, Controller.RTouch);
            // Two frames after the trigger, the right hand's panel shows the channel.
            scene_.Frames(2);
            Assert.Equal("1", id.text);
            // The panel shortens the name rather than showing it whole.
            Assert.Equal("Lead...Left", name.text);
            Assert.True(solo.activeSelf);
            // Trim allows for padding around the distance text.
            Assert.Equal("2.0", distance.text.Trim());
            // The left hand's panel stays empty.
            Assert.Equal("", scene_.Find("ovrLeft.trackIdText").GetComponent<Text>().text);

            // It follows the channel's changes.
            daw_.Send(scene_.ReceivePort, "/track/1/name", "Bass");
            daw_.Send(scene_.ReceivePort, "/track/1/solo", 0f);
            // Name and solo changes from the DAW reach the panel without another selection.
            Assert.True(OscPeer.RunUntil(() => name.text == "Bass" && !solo.activeSelf));
            Assert.Equal("", scene_.Errors.ToString().Substring(mirrored));
        }

        internal static GameObject SceneObject(string name)
        {
            // Searches the player loop's scene objects, including inactive ones, and throws if
            // none has the name; the first match wins.
            return System.Linq.Enumerable.First(PlayerLoop.SceneObjects, o => o.name == name);
        }

        private void Click(Button button, Controller controller)
        {
            // Two frames pressed and two released, so each state is seen on frames of its own
            // before the next step.
            OVRInput.Press(button, controller);
            scene_.Frames(2);
            OVRInput.Release(button, controller);
            scene_.Frames(2);
        }

        internal static void Near(Vector3 expected, Vector3 actual)
        {
            // Looser than Close in the source tests: a tolerance of 0.01 allows for positions
            // reached by following a hand over frames.
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
        }

        private static void Pads(Action<Button, Controller> action)
        {
            // The same action on both thumbsticks, left first within one frame, so a hold starts
            // or ends on both pads together.
            action(Button.PrimaryThumbstick, Controller.LTouch);
            action(Button.PrimaryThumbstick, Controller.RTouch);
        }
    }

    /// <summary>V7: the platform the XR device name picks, in a main scene of its own.</summary>
    public sealed class VrPlatformTests
    {
        [Fact]
        public void TheOpenVrDeviceRunsTheSteamVrRigAndItsHands()
        {
            // Set before the scene is built, since the device name picks the rig at start.
            XRSettings.loadedDeviceName = "OpenVR";
            try
            {
                using (var daw = new OscPeer())
                using (var plugin = new OscPeer())
                using (var steamVr = new MainScene(daw, plugin))
                {
                    // With OpenVR, the SteamVR rig replaces the OVR one.
                    Assert.NotNull(steamVr.Find("steamVrCameraRig"));
                    Assert.Null(steamVr.Find("ovrCameraRig"));
                    // The runtime gives each hand its controller.
                    steamVr.Find("steamVrLeft.trackedObject").GetComponent<SteamVR_TrackedObject>().index = (SteamVR_TrackedObject.EIndex)1;
                    steamVr.Find("steamVrRight.trackedObject").GetComponent<SteamVR_TrackedObject>().index = (SteamVR_TrackedObject.EIndex)2;
                    steamVr.Frames(30);
                    var pad = Valve.VR.EVRButtonId.k_EButton_SteamVR_Touchpad;
                    var progress = steamVr.Find("calibrationCanvas").GetComponentInChildren<Image>(true);
                    // Holding both touchpads shows the calibration's progress bar, as both
                    // thumbsticks do on the OVR rig.
                    SteamVR_Controller.Input(1).Press(pad);
                    SteamVR_Controller.Input(2).Press(pad);
                    steamVr.Frames(3);
                    Assert.True(progress.gameObject.activeInHierarchy);
                    SteamVR_Controller.Input(1).Release(pad);
                    SteamVR_Controller.Input(2).Release(pad);
                    steamVr.Frames(2);

                    // The right hand's menu skips the welcome, then the ring's centre plays once.
                    var menu = Valve.VR.EVRButtonId.k_EButton_ApplicationMenu;
                    // The first menu click leaves the welcome screen; the second opens the ring,
                    // and the small move below picks its centre.
                    SteamVR_Controller.Input(2).Press(menu);
                    steamVr.Frames(2);
                    SteamVR_Controller.Input(2).Release(menu);
                    steamVr.Frames(2);
                    SteamVR_Controller.Input(2).Press(menu);
                    steamVr.Frames(2);
                    steamVr.Find("raycastOriginTransformQuest").transform.position += new Vector3(0.003f, 0f, 0f);
                    steamVr.Frames(2);
                    SteamVR_Controller.Input(2).Release(menu);
                    steamVr.Frames(2);
                    daw.Drain();
                    Assert.Single(daw.Messages("/play"));

                    // The right hand (its Quest handle, for an unknown model) touches the
                    // dashboard, and its trigger on the minimap button opens the minimap.
                    var trigger = Valve.VR.EVRButtonId.k_EButton_SteamVR_Trigger;
                    var hand = steamVr.Find("rightQuestHandleBehaviour").GetComponent<Collider>();
                    var minimapButton = steamVr.Find("minimapButtonBehaviour").GetComponent<Collider>();
                    var dashboard = steamVr.Find("Dashboard").GetComponent<Collider>();
                    MainScene.Trigger("OnTriggerEnter", hand, dashboard);
                    MainScene.Trigger("OnTriggerStay", hand, dashboard);
                    MainScene.Trigger("OnTriggerStay", hand, minimapButton);
                    // Controller 2's trigger is the right hand's, pressing the minimap button it
                    // touches.
                    SteamVR_Controller.Input(2).Press(trigger);
                    steamVr.Frames(2);
                    SteamVR_Controller.Input(2).Release(trigger);
                    steamVr.Frames(2);
                    Assert.True(steamVr.Find("MinimapView").transform.Find("minimapMainGameObject").gameObject.activeSelf);
                    Assert.True(steamVr.Errors.ToString() == "", steamVr.Errors.ToString());
                }
            }
            finally
            {
                // Restored even when an assertion fails, since the device name and the SteamVR
                // input state are global.
                XRSettings.loadedDeviceName = "";
                SteamVR_Controller.ResetState();
            }
        }
    }

    /// <summary>V9: the desktop cameras, in a main scene whose project has the high-res VR camera on.</summary>
    public sealed class DesktopCameraTests
    {
        [Fact]
        public void ViewSwitchMouseLooksHighResAndScreenshotCameras()
        {
            // A unique temporary file keeps runs apart, and the finally block deletes it.
            var project = Path.Combine(Path.GetTempPath(), "torlanor-" + Guid.NewGuid().ToString("N") + ".spatcon");
            File.WriteAllText(project, JsonUtility.ToJson(new ProjectSettings.SerializableSettings { highResVr = true }));
            try
            {
                using (var daw = new OscPeer())
                using (var plugin = new OscPeer())
                using (var scene = new MainScene(daw, plugin, settings => settings.RecentProjectsFullPath = new[] { project }))
                {
                    scene.Frames(2);
                    var screen = scene.Find("screenCamera");
                    var equirectangular = VrWorkspaceTests.SceneObject("equirectangularVideoScreen");
                    var headset = scene.Find("OvrCamera").transform;
                    // Each view toggle switches which of the screen camera and the equirectangular
                    // screen is shown.
                    scene.Find("equirectangularViewToggle").GetComponent<Toggle>().isOn = true;
                    Assert.True(equirectangular.activeSelf && !screen.activeSelf);
                    scene.Find("camera3dViewToggle").GetComponent<Toggle>().isOn = true;
                    Assert.True(screen.activeSelf && !equirectangular.activeSelf);

                    // The right mouse button turns both mouse looks; the wheel moves the sphere's out.
                    var sphere = scene.Find("camera3d").transform;
                    // Holding the right button with Mouse X at 1 turns both looks, and the scroll
                    // of -1 lasts a single frame.
                    Input.SetMouseButton(1, true);
                    Input.SetAxis("Mouse X", 1f);
                    Input.SetAxis("Mouse ScrollWheel", -1f);
                    scene.Frames(1);
                    Input.SetAxis("Mouse ScrollWheel", 0f);
                    scene.Frames(4);
                    // Input.Clear releases the button and axes before the final frame.
                    Input.Clear();
                    scene.Frames(1);
                    // The screen camera has turned by some amount between 1 and 90 degrees.
                    Assert.InRange(screen.transform.localEulerAngles.y, 1f, 90f);
                    Assert.Equal(10f, sphere.eulerAngles.y, 1);
                    Assert.Equal(6f, sphere.position.magnitude, 2);
                    // The orbiting camera3d faces the origin: its forward is the opposite of its
                    // position's direction.
                    VrWorkspaceTests.Near(-sphere.position.normalized, sphere.forward);

                    // The high-res camera follows the headset; the screenshots are the headset's.
                    headset.localPosition = new Vector3(1f, 1.7f, 2f);
                    headset.localRotation = Quaternion.Euler(0f, 30f, 0f);
                    scene.Frames(1);
                    var highRes = scene.Find("highResCameraObj").transform;
                    // The high-res camera copies the headset's world position and rotation.
                    VrWorkspaceTests.Near(headset.position, highRes.position);
                    Assert.Equal(headset.rotation, highRes.rotation);
                    // The first screenshot camera entry is the headset's object.
                    Assert.Same(headset.gameObject, scene.Find("screenshotCompanionCamera").GetComponent<ScreenshotCompanion>().list[0].cam);
                    Assert.True(scene.Errors.ToString() == "", scene.Errors.ToString());
                }
            }
            finally
            {
                // Input is cleared and the temporary project deleted even when an assertion fails.
                Input.Clear();
                File.Delete(project);
            }
        }
    }
}
