using System.Linq;
using System.Reflection;
using TorlaNor.LicenseManagement;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace TorlaNor.Player
{
    /// <summary>
    /// The scenes, as their scene files would hold them: the named objects with their components,
    /// and the prefabs. The scene loader fills every other serialized reference.
    /// </summary>
    public static class Scenes
    {
        public const string LICENCE = "License";
        public const string MAIN = "TorlaNorVR";

        public static void Register()
        {
            SceneManager.Register(LICENCE, BuildLicence);
            SceneManager.Register(MAIN, BuildMain);
        }

        private static void BuildLicence()
        {
            new GameObject("L1CenSe", typeof(LicensorDialogBehaviour), typeof(LicenseGuardBehaviour));
            new GameObject("EventSystem", typeof(EventSystem));
        }

        private static void BuildMain()
        {
            SceneFiller.Give("laserPointer", typeof(MeshRenderer));
            SceneFiller.Give("laserPointerStartTransform", typeof(MeshRenderer));
            SceneFiller.Give("loopInMarkerTransform", typeof(Image));
            SceneFiller.Give("loopOutMarkerTransform", typeof(Image));
            SceneFiller.Give("SurfaceCursorBehaviour", typeof(BoxCollider));
            SceneFiller.Give("MinimapSourceHighlight", typeof(LineRenderer));
            // The desktop cameras' mouse looks, and the high-res camera following the headset.
            SceneFiller.Give("screenCamera", typeof(SmoothMouseLook));
            SceneFiller.Give("camera3d", typeof(SphereMouseLook));
            SceneFiller.Give("highResCameraObj", typeof(HighResCameraBehaviour));

            new GameObject("Main", typeof(Main));
            // The hands' ring menu core: its radius band is in local units, 1 at its maximal radius.
            var ringMenuCore = new GameObject("ringMenuCoreBehaviour", typeof(RingMenuCoreBehaviour));
            ringMenuCore.transform.localScale = Vector3.one * 0.072f;
            // The hands' ring menu layer: each item with a label of its own.
            new GameObject("layerBehaviour", typeof(RingMenuLayerBehaviour));
            var ringMenuItems = new[] { "topMenuItemBehaviour", "rightMenuItemBehaviour", "bottomMenuItemBehaviour", "leftMenuItemBehaviour", "centerMenuItemBehaviour" };
            Own("layerBehaviour", typeof(RingMenuLayerBehaviour), "", ringMenuItems);
            foreach (var item in ringMenuItems)
            {
                Own(item, typeof(RingMenuItemBehaviour), item + ".", "textsMesh");
            }
            // The SteamVR and the Oculus rigs, each with its camera, input devices and hand
            // handles; the camera provider activates the one of the platform.
            // The rigs sit under the parent that calibration turns.
            var rigParent = new GameObject("cameraRigParent");
            var steamVr = Child(rigParent, "steamVrCameraRig");
            Child(steamVr, "steamVrCamera", typeof(Camera));
            Child(steamVr, "steamVrLeftInputDevice", typeof(InputDevice));
            Child(steamVr, "steamVrRightInputDevice", typeof(InputDevice));
            foreach (var handle in new[] { "leftRiftHandleBehaviour", "rightRiftHandleBehaviour", "leftViveHandleBehaviour", "rightViveHandleBehaviour", "leftQuestHandleBehaviour", "rightQuestHandleBehaviour" })
            {
                Child(steamVr, handle, typeof(DeviceHandleBehaviour));
                Hand(steamVr, handle, handle.StartsWith("left") ? "LeftPointer" : "RightPointer");
            }
            var ovr = Child(rigParent, "ovrCameraRig");
            Child(ovr, "OvrCamera", typeof(Camera));
            Child(ovr, "ovrLeftInputDevice", typeof(OvrInputDevice));
            Child(ovr, "ovrRightInputDevice", typeof(OvrInputDevice));
            Child(ovr, "leftOvrHandleBehaviour", typeof(DeviceHandleBehaviour));
            Child(ovr, "rightOvrHandleBehaviour", typeof(DeviceHandleBehaviour));
            // Each hand's pointer collider, tagged for the hand.
            Hand(ovr, "leftOvrHandleBehaviour", "LeftPointer");
            Hand(ovr, "rightOvrHandleBehaviour", "RightPointer");
            Wire("ovrLeftInputDevice", typeof(OvrInputDevice), "ovrDeviceType", OVRInput.Controller.LTouch);
            Wire("ovrRightInputDevice", typeof(OvrInputDevice), "ovrDeviceType", OVRInput.Controller.RTouch);
            Wire("ovrRightInputDevice", typeof(OvrInputDevice), "hand", TorlaNor.Core.InteractionHand.Right);
            // Each hand's ray, panels and touchpad hints are its own.
            foreach (var side in new[] { "ovrLeft", "ovrRight" })
            {
                Own(side + "InputDevice", typeof(OvrInputDevice), side + ".", "ovrVisualBehaviour", "ovrDeviceInfoBehaviour", "ovrTouchpadDesc", "ovrRaycastOriginTransform", "ovrDeviceHandle");
                Own(side + ".ovrDeviceInfoBehaviour", typeof(DeviceInfoBehaviour), side + ".", "positionPanel", "levelPanel", "soloMutePanel", "automationPanel", "trackIdText", "trackNameText", "phiText", "thetaText", "distanceText", "levelText", "automationText", "solo", "mute", "soloMute");
                Own(side + ".ovrTouchpadDesc", typeof(TouchpadDescription), side + ".", "levelTouchpadBehaviour", "positionTouchpadBehaviour", "soloMuteTouchpadBehaviour");
                Own(side + ".levelTouchpadBehaviour", typeof(LevelTouchpadBehaviour), side + ".hint.", "levelTouchpad");
                Own(side + ".positionTouchpadBehaviour", typeof(PositionTouchpadBehaviour), side + ".hint.", "positionTouchpad", "furtherDistance", "closerDistance");
                Own(side + ".soloMuteTouchpadBehaviour", typeof(SoloMuteTouchpadBehaviour), side + ".hint.", "soloMuteTouchpad", "solo", "mute");
            }
            // The SteamVR hands: their own tracked objects and per-model overlays, each overlay
            // holding that model's handle of the hand, so one handle a hand runs.
            Own("steamVrLeftInputDevice", typeof(InputDevice), "steamVrLeft.", "trackedObject", "riftOverlay", "viveOverlay", "questOverlay");
            Own("steamVrRightInputDevice", typeof(InputDevice), "steamVrRight.", "trackedObject", "riftOverlay", "viveOverlay", "questOverlay");
            Wire("steamVrRightInputDevice", typeof(InputDevice), "hand", TorlaNor.Core.InteractionHand.Right);
            foreach (var side in new[] { "Left", "Right" })
            {
                foreach (var model in new[] { "Rift", "Vive", "Quest" })
                {
                    var overlay = GameObject.Find("steamVr" + side + "." + model.ToLowerInvariant() + "Overlay").transform;
                    GameObject.Find(side.ToLowerInvariant() + model + "HandleBehaviour").transform.SetParent(overlay, false);
                }
            }
            // Each hand has its own interaction tree asset.
            Wire("Main", typeof(Main), "rightInteractionTree", ScriptableObject.CreateInstance<InteractionTree>());

            new GameObject("EventSystem", typeof(EventSystem));
            // The calibration instruction and progress canvases, each with parts of its own.
            new GameObject("calibrationCanvasWithInstruction", typeof(CalibrationCanvas));
            new GameObject("calibrationCanvas", typeof(CalibrationCanvas));
            Own("calibrationCanvasWithInstruction", typeof(CalibrationCanvas), "instruction.", "fillImage", "background", "instructionText", "canvas");
            Own("calibrationCanvas", typeof(CalibrationCanvas), "progress.", "fillImage", "background", "instructionText", "canvas");
            new GameObject("MainSpaceSourceList", typeof(MainSpaceSourceListBehaviour));
            var sourceList = new GameObject("SourceListView", typeof(SourceListBehaviour));
            var meterBridge = new GameObject("MeteringBridgeView", typeof(MeteringBridgeBehaviour));
            new GameObject("GuiSources", typeof(GuiSourceListBehaviour));
            new GameObject("GuiMainbar", typeof(GuiTransportBehaviour));
            // The desktop bar's own timecode text (else its field takes the scene's only Text).
            Child(GameObject.Find("GuiMainbar"), "timecodeText", typeof(Text));
            new GameObject("GuiSettings", typeof(GuiApplicationSettingsBehaviour), typeof(GuiProjectSettingsBehaviour));
            // The field of view slider spans a camera's range. (The transport bar's slider is
            // built too, so that the filler doesn't take the field of view slider for the scene's
            // only slider.) The backdrop and speaker setup choices fill the project settings'
            // dropdowns: one material for each Background, and the speaker setups, one shown.
            var guiSettings = GameObject.Find("GuiSettings");
            Child(GameObject.Find("GuiMainbar"), "progressSlider", typeof(Slider), typeof(SliderEventForwarder));
            var fovSlider = Child(guiSettings, "fovSlider", typeof(Slider)).GetComponent<Slider>();
            fovSlider.minValue = 1f;
            fovSlider.maxValue = 179f;
            new GameObject("backgroundSelection", typeof(BackgroundSelectionBehaviour));
            Wire("backgroundSelection", typeof(BackgroundSelectionBehaviour), "dropdown", Child(guiSettings, "backgroundDropdown", typeof(Dropdown)).GetComponent<Dropdown>());
            Wire("backgroundSelection", typeof(BackgroundSelectionBehaviour), "backgroundMaterials", System.Enum.GetNames(typeof(Background)).Select(name => new Material((Shader)null) { name = name }).ToArray());
            var speakerSetups = new GameObject("speakerSetupSelectionBehaviour", typeof(SpeakerSetupSelectionBehaviour));
            Wire("speakerSetupSelectionBehaviour", typeof(SpeakerSetupSelectionBehaviour), "dropdown", Child(guiSettings, "speakerSetupDropdown", typeof(Dropdown)).GetComponent<Dropdown>());
            Wire("speakerSetupSelectionBehaviour", typeof(SpeakerSetupSelectionBehaviour), "speakerSetupPrefabs", new[] { "Stereo", "5.1", "7.1" }.Select((name, i) =>
            {
                var setup = Child(speakerSetups, name);
                setup.SetActive(i == 0);
                return setup;
            }).ToArray());
            // The desktop window's fields, toggles, dropdowns and sliders call their handlers; the
            // three view toggles are one group, turning one on picks its view.
            var applicationSettings = guiSettings.GetComponent<GuiApplicationSettingsBehaviour>();
            var projectSettings = guiSettings.GetComponent<GuiProjectSettingsBehaviour>();
            Control<InputField>(guiSettings, "dawPortInputField").onEndEdit.AddListener(applicationSettings.UnityEventSetDawPort);
            Control<InputField>(guiSettings, "dawIpInputField").onEndEdit.AddListener(applicationSettings.UnityEventDawIp);
            Control<InputField>(guiSettings, "spatConPortInputField").onEndEdit.AddListener(applicationSettings.UnityEventSetSpatConPort);
            Control<InputField>(guiSettings, "headRotationPortInputField").onEndEdit.AddListener(applicationSettings.UnityEventSetHeadRotationPort);
            Control<InputField>(guiSettings, "sessionLengthInputField").onEndEdit.AddListener(projectSettings.UnityEventSetSessionLength);
            Control<InputField>(guiSettings, "videoOffsetInputField").onEndEdit.AddListener(projectSettings.UnityEventSetVideoOffset);
            Control<Toggle>(guiSettings, "sendHeadRotationRalvaRaToggle").onValueChanged.AddListener(projectSettings.UnityEventSetSendingHeadRotationToRalvaRa);
            fovSlider.onValueChanged.AddListener(projectSettings.UnityEventSetFov);
            Control<Dropdown>(guiSettings, "stereoscopyDropdown").onValueChanged.AddListener(projectSettings.UnityEventSetVideoStereoscopy);
            Control<Dropdown>(guiSettings, "backgroundDropdown").onValueChanged.AddListener(projectSettings.UnityEventSetBackground);
            Control<Dropdown>(guiSettings, "speakerSetupDropdown").onValueChanged.AddListener(projectSettings.UnityEventSetSpeakerSetup);
            var views = guiSettings.AddComponent<ToggleGroup>();
            var cameraRigManager = new GameObject("cameraRigManagerBehaviour", typeof(CameraRigManagerBehaviour)).GetComponent<CameraRigManagerBehaviour>();
            var viewHandlers = new UnityEngine.Events.UnityAction[] { cameraRigManager.UnityEventUseHmd, cameraRigManager.UnityEventUse2d, cameraRigManager.UnityEventUse3d };
            var viewToggles = new[] { "vrToggle", "equirectangularViewToggle", "camera3dViewToggle" };
            for (int i = 0; i < viewToggles.Length; ++i)
            {
                var toggle = Control<Toggle>(guiSettings, viewToggles[i]);
                var useView = viewHandlers[i];
                toggle.group = views;
                toggle.onValueChanged.AddListener(isOn =>
                {
                    if (isOn)
                    {
                        useView();
                    }
                });
            }
            // The desktop bar's progress slider forwards the user's drags to the scrub.
            var forwarder = GameObject.Find("progressSlider").GetComponent<SliderEventForwarder>();
            Set(forwarder, "slider", forwarder.GetComponent<Slider>());
            var scrubTime = new Slider.SliderEvent();
            scrubTime.AddListener(GameObject.Find("GuiMainbar").GetComponent<GuiTransportBehaviour>().UnityEventScrubTimeSlider);
            Set(forwarder, "onValueChange", scrubTime);
            new GameObject("MarkerView", typeof(MarkerBehaviour));
            var minimap = new GameObject("MinimapView", typeof(MinimapBehaviour), typeof(MinimapVideoBehaviour), typeof(MinimapZoomBehaviour));
            var zoomButtons = Child(minimap, "zoomButtons", typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            var zoomButtonBehaviours = new ButtonBehaviour[5];
            for (int i = 0; i < zoomButtonBehaviours.Length; ++i)
            {
                zoomButtonBehaviours[i] = Child(zoomButtons, "zoomButton" + i, typeof(ButtonBehaviour), typeof(BoxCollider)).GetComponent<ButtonBehaviour>();
            }
            Wire("MinimapView", typeof(MinimapZoomBehaviour), "zoomButtonsBehaviour", zoomButtonBehaviours);
            // The ring labels show the 6 m step that the zoom starts at.
            var ringTexts = new[] { "innerRingDistanceText", "middleRingDistanceText", "outerRingDistanceText" };
            for (int i = 0; i < ringTexts.Length; ++i)
            {
                Child(minimap, ringTexts[i], typeof(TextMesh)).GetComponent<TextMesh>().text = 2 * (i + 1) + "m";
            }
            Child(Child(minimap, "videoToggle", typeof(SurfaceCursorBehaviour), typeof(BoxCollider)), "videoToggleBehaviour", typeof(ButtonBehaviour), typeof(BoxCollider));
            new GameObject("EquirectangularView", typeof(EquirectangularViewBehaviour), typeof(Canvas));
            var dashboard = new GameObject("Dashboard", typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            Child(dashboard, "DashboardView", typeof(DashboardBehaviour), typeof(DashboardTransportBehaviour));
            // The dashboard's timeline: its slider event sets the time; the loop markers on it are
            // the ones the hands' marker interaction drags.
            var timeline = Child(GameObject.Find("DashboardView"), "timelineBehaviour", typeof(TimelineBehaviour));
            var scrub = new Slider.SliderEvent();
            scrub.AddListener(GameObject.Find("DashboardView").GetComponent<DashboardTransportBehaviour>().UnityEventSetTimecode);
            Wire("timelineBehaviour", typeof(TimelineBehaviour), "onSliderChangeEvent", scrub);
            var loopSelection = Child(timeline, "loopSelectionBehaviour", typeof(LoopSelectionBehaviour));
            Wire("loopSelectionBehaviour", typeof(LoopSelectionBehaviour), "loopInMarkerTransform", Child(loopSelection, "inMarker", typeof(Image), typeof(BoxCollider)).transform);
            Wire("loopSelectionBehaviour", typeof(LoopSelectionBehaviour), "loopOutMarkerTransform", Child(loopSelection, "outMarker", typeof(Image), typeof(BoxCollider)).transform);
            // Each loop marker's own (blank) art.
            GameObject.Find("inMarker").GetComponent<Image>().sprite = new Sprite { name = "loopIn" };
            GameObject.Find("outMarker").GetComponent<Image>().sprite = new Sprite { name = "loopOut" };
            // The timeline's slider handle, which the playhead moves and the loop buttons read;
            // the timeline's collider, which the hands drag the slider on.
            Wire("loopSelectionBehaviour", typeof(LoopSelectionBehaviour), "sliderHandleTransform", Child(timeline, "sliderTransform", typeof(MeshRenderer)).transform);
            timeline.AddComponent<BoxCollider>();
            timeline.tag = "timelineSlider";
            var roomPresets = new GameObject("RoomPresetList", typeof(RoomPresetListBehaviour));
            // The automation tool's touchpad: its direction toggles and labels, each with parts of
            // their own.
            var automationTouchpad = new GameObject("automationModeTouchpadBehaviour", typeof(AutomationModeTouchpadBehaviour));
            foreach (var direction in new[] { "automationModeTouchpad", "up", "right", "down", "left" })
            {
                Set(automationTouchpad.GetComponent<AutomationModeTouchpadBehaviour>(), direction, Child(automationTouchpad, "automationModeTouchpad." + direction, typeof(Toggle)).GetComponent<Toggle>());
            }
            foreach (var label in new[] { "upLabelLabelerBehaviour_", "rightLabelLabelerBehaviour_", "leftLabelLabelerBehaviour_" })
            {
                var labeler = Child(automationTouchpad, label, typeof(ToggleLabelerBehaviour)).GetComponent<ToggleLabelerBehaviour>();
                Set(labeler, "onLabelText", Child(labeler.gameObject, label + ".on", typeof(Text)).GetComponent<Text>());
                Set(labeler, "offLabelText", Child(labeler.gameObject, label + ".off", typeof(Text)).GetComponent<Text>());
                Set(automationTouchpad.GetComponent<AutomationModeTouchpadBehaviour>(), label, labeler);
            }
            // The desktop toggle that hides foreign sources, on at the start as they are hidden;
            // its change calls the behaviour.
            var foreignSources = new GameObject("foreignSourceVisibilityBehaviour", typeof(ForeignSourceVisibilityBehaviour), typeof(Toggle));
            foreignSources.GetComponent<Toggle>().isOn = true;
            foreignSources.GetComponent<Toggle>().onValueChanged.AddListener(isOn => foreignSources.GetComponent<ForeignSourceVisibilityBehaviour>().OnVisibilityChanged());
            new GameObject("MinimapSourceHooks");
            // The record indicator is off until a take starts.
            var recorder = new GameObject("GuiAutomationRecorder", typeof(GuiAutomationRecorderBehaviour));
            Child(recorder, "recordingState", typeof(Image)).GetComponent<Image>().enabled = false;
            var warning = new GameObject("projectNotFoundWarning", typeof(ProjectNotFoundWarningBehaviour), typeof(Text));
            warning.GetComponent<Text>().text = "Project not found";
            warning.SetActive(false);

            // The source's transform controller places the whole source.
            var source = Prefab("Source", typeof(MainSpaceSourceBehaviour), typeof(TransformController));
            Set(source.GetComponent<MainSpaceSourceBehaviour>(), "transformController", source.GetComponent<TransformController>());
            Wire("MainSpaceSourceList", typeof(MainSpaceSourceListBehaviour), "sourcePrefab", source);
            var minimapSource = Prefab("MinimapSource", typeof(MinimapSourceBehaviour), typeof(LineRenderer));
            // The minimap source's collider, which the hand touches, leads back to its behaviour.
            var minimapSourceCollider = Child(minimapSource, "minimapSourceCollider", typeof(SphereCollider), typeof(MinimapSourceReferenceBehaviour));
            minimapSourceCollider.tag = "minimapSource";
            minimapSourceCollider.layer = LayerMask.NameToLayer("MinimapSource");
            Set(minimapSourceCollider.GetComponent<MinimapSourceReferenceBehaviour>(), "behaviour", minimapSource.GetComponent<MinimapSourceBehaviour>());
            Wire("MinimapView", typeof(MinimapBehaviour), "minimapSourcePrefab", minimapSource);
            var meterBridgeItem = Prefab("MeterBridgeItem", typeof(MeterBridgeItemBehaviour), typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            Wire("MeteringBridgeView", typeof(MeteringBridgeBehaviour), "vrSourceEntryPrefab", meterBridgeItem);
            // The meter bridge item's collider, which the fader node takes, and its buttons.
            meterBridgeItem.tag = "meterbridgeItem";
            var strip = meterBridgeItem.GetComponent<MeterBridgeItemBehaviour>();
            OwnButton(strip, "faderButton", strip.UnityEventFaderInteraction);
            OwnButton(strip, "soloButton", strip.UnityEventToggleSolo);
            OwnButton(strip, "muteButton", strip.UnityEventToggleMute);
            var sourceListItem = Prefab("SourceListItem", typeof(SourceListItemBehaviour), typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            Wire("SourceListView", typeof(SourceListBehaviour), "vrSourceEntryPrefab", sourceListItem);
            // The source list row's buttons.
            var row = sourceListItem.GetComponent<SourceListItemBehaviour>();
            OwnButton(row, "visibilityToggle", row.UnityEventToggleVisibilty);
            OwnButton(row, "soloToggle", row.UnityEventToggleSolo);
            OwnButton(row, "muteToggle", row.UnityEventToggleMute);
            OwnButton(row, "selectionButton", row.UnityEventSelectSource);
            Button(sourceListItem, "roomPresetButton", row.UnityEventRoompresetList);
            var roomPresetListItem = Prefab("RoomPresetListItem", typeof(RoomPresetListItemBehaviour));
            Wire("RoomPresetList", typeof(RoomPresetListBehaviour), "listItemPrefab", roomPresetListItem);
            // The room preset item's button, on the surface cursor that the list starts.
            var preset = roomPresetListItem.GetComponent<RoomPresetListItemBehaviour>();
            var presetCursor = Child(roomPresetListItem, "surfaceCursor", typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            Set(preset, "surfaceCursor", presetCursor.GetComponent<SurfaceCursorBehaviour>());
            Button(presetCursor, "presetButton", preset.UnityEventSelectPreset);
            // Each source list row has its own room preset list of the same items.
            var itemPresetList = Child(sourceListItem, "roomPresetList", typeof(RoomPresetListBehaviour)).GetComponent<RoomPresetListBehaviour>();
            Set(itemPresetList, "listItemPrefab", roomPresetListItem);
            Set(sourceListItem.GetComponent<SourceListItemBehaviour>(), "roomPresetList", itemPresetList);
            // Each desktop source list row's toggles call its handlers.
            var guiSourceListItem = Prefab("GuiSourceListItem", typeof(GuiSourceListItemBehaviour));
            var guiSourceListItemBehaviour = guiSourceListItem.GetComponent<GuiSourceListItemBehaviour>();
            OwnToggle(guiSourceListItemBehaviour, "tglSolo", guiSourceListItemBehaviour.UnityEventToggleSolo);
            OwnToggle(guiSourceListItemBehaviour, "tglMute", guiSourceListItemBehaviour.UnityEventToggleMute);
            OwnToggle(guiSourceListItemBehaviour, "tglVisibility", guiSourceListItemBehaviour.UnityEventToggleVisibilty);
            Wire("GuiSources", typeof(GuiSourceListBehaviour), "sourceEntryPrefab", guiSourceListItem);
            // The desktop list's header toggles set all tracks; all visible at the start, as the
            // rows are.
            var guiSources = GameObject.Find("GuiSources").GetComponent<GuiSourceListBehaviour>();
            var allVisible = Control<Toggle>(guiSources.gameObject, "tglAllVisibility");
            allVisible.isOn = true;
            allVisible.onValueChanged.AddListener(guiSources.UnityEventSetAllSourcesVisible);
            Control<Toggle>(guiSources.gameObject, "tglAllSolo").onValueChanged.AddListener(guiSources.UnityEventSetAllSourcesSolo);
            Control<Toggle>(guiSources.gameObject, "tglAllMute").onValueChanged.AddListener(guiSources.UnityEventSetAllSourcesMute);
            var equirectangularSource = Prefab("EquirectangularSource", typeof(EquirectangularSourceBehaviour), typeof(EquirectangularInteractionBehaviour));
            Set(equirectangularSource.GetComponent<EquirectangularInteractionBehaviour>(), "equirectangularSourceBehaviour", equirectangularSource.GetComponent<EquirectangularSourceBehaviour>());
            Wire("EquirectangularView", typeof(EquirectangularViewBehaviour), "equirectangularSourcePrefab", equirectangularSource);
            var marker = Prefab("Marker", typeof(ButtonBehaviour), typeof(BoxCollider), typeof(MarkerIdentifier));
            marker.tag = "marker";
            // Markers that the DAW hasn't set are hidden, as a deleted one is.
            marker.SetActive(false);
            Wire("MarkerView", typeof(MarkerBehaviour), "markerButtonPrefab", marker);

            // The dashboard's touch collider, and its buttons calling its toggles.
            dashboard.tag = "dashboard";
            var dashboardView = GameObject.Find("DashboardView");
            var dashboardBehaviour = dashboardView.GetComponent<DashboardBehaviour>();
            OwnButton(dashboardBehaviour, "minimapButtonBehaviour", dashboardBehaviour.ToggleMinimap);
            OwnButton(dashboardBehaviour, "meterbridgeButtonBehaviour", dashboardBehaviour.ToggleMeterbridge);
            OwnButton(dashboardBehaviour, "sourceListButtonBehaviour", dashboardBehaviour.ToggleSourceList);
            OwnButton(dashboardBehaviour, "roompresetListButtonBehaviour", dashboardBehaviour.ToggleRoompresetList);
            OwnButton(dashboardBehaviour, "gridButtonBehaviour", dashboardBehaviour.ToggleGrid);
            OwnButton(dashboardBehaviour, "helpOverlayButtonBehaviour", dashboardBehaviour.ToggleHelpOverlay);
            // Its transport, marker and loop buttons.
            var dashboardTransport = dashboardView.GetComponent<DashboardTransportBehaviour>();
            OwnButton(dashboardTransport, "playPauseButtonBehaviour", dashboardTransport.UnityEventTogglePlayPause);
            OwnButton(dashboardTransport, "repeatButtonBehaviour", dashboardTransport.UnityEventToggleRepeat);
            Button(dashboardView, "stopButtonBehaviour", dashboardTransport.UnityEventStop);
            Button(dashboardView, "frameBackwardButtonBehaviour", dashboardTransport.UnityEventScrubFrameBackward);
            Button(dashboardView, "frameForwardButtonBehaviour", dashboardTransport.UnityEventScrubFrameForward);
            Button(dashboardView, "addMarkerButtonBehaviour", GameObject.Find("MarkerView").GetComponent<MarkerBehaviour>().UnityEventCreateMarker);
            Button(dashboardView, "loopInButtonBehaviour", loopSelection.GetComponent<LoopSelectionBehaviour>().UnityEventSetLoopInMarker);
            Button(dashboardView, "loopOutButtonBehaviour", loopSelection.GetComponent<LoopSelectionBehaviour>().UnityEventSetLoopOutMarker);
            // The minimap's touch collider.
            minimap.AddComponent<BoxCollider>();
            minimap.tag = "minimap";
            // The minimap's zoom buttons set their ranges, its video toggle shows the 360 video;
            // the minimap sets their state.
            var ranges = new[] { 3, 6, 12, 21, 30 };
            for (int i = 0; i < zoomButtonBehaviours.Length; ++i)
            {
                var range = ranges[i];
                OnClick(zoomButtonBehaviours[i], () => minimap.GetComponent<MinimapZoomBehaviour>().UnityEventSetMaxRange(range));
                Set(zoomButtonBehaviours[i], "updatedFromView", true);
            }
            var videoToggle = GameObject.Find("videoToggleBehaviour").GetComponent<ButtonBehaviour>();
            OnClick(videoToggle, minimap.GetComponent<MinimapVideoBehaviour>().UnityEventToggleSphereVideo);
            Set(videoToggle, "updatedFromView", true);
            // The source's collider, which the hands' rays hit, leads back to its behaviour.
            var sourceCollider = Child(source, "sourceCollider", typeof(SphereCollider), typeof(MainSpaceSourceReference));
            sourceCollider.tag = "soundsource";
            Set(sourceCollider.GetComponent<MainSpaceSourceReference>(), "behaviour", source.GetComponent<MainSpaceSourceBehaviour>());

            // The meter bridge's, source list's and room preset list's touch colliders.
            meterBridge.AddComponent<BoxCollider>();
            meterBridge.tag = "meterbridge";
            sourceList.AddComponent<BoxCollider>();
            sourceList.tag = "sourceList";
            // The source list's footer, the list's own surface cursor: for each of visible, solo
            // and mute a button whose press flips all tracks. The button starts on, as the tracks
            // are visible, so visible follows its active event, solo and mute its inactive one.
            var footer = Child(sourceList, "footer", typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            var list = sourceList.GetComponent<SourceListBehaviour>();
            Set(list, "footer", footer.transform);
            Set(list, "surfaceCursorBehaviour", footer.GetComponent<SurfaceCursorBehaviour>());
            var setAll = new (string, UnityEngine.Events.UnityAction<bool>, string)[]
            {
                ("Visible", list.UnityEventSetAllSourcesVisible, "onActiveButton"),
                ("Solo", list.UnityEventSetAllSourcesSolo, "onInactiveButton"),
                ("Mute", list.UnityEventSetAllSourcesMute, "onInactiveButton"),
            };
            foreach (var (what, setAllSources, buttonEvent) in setAll)
            {
                var button = Child(footer, "all" + what + "Button", typeof(ButtonBehaviour), typeof(BoxCollider)).GetComponent<ButtonBehaviour>();
                var pressed = new Toggle.ToggleEvent();
                pressed.AddListener(setAllSources);
                Set(button, buttonEvent, pressed);
            }
            roomPresets.AddComponent<BoxCollider>();
            roomPresets.tag = "roomPresetList";
            // Each surface sits under its own position behaviour, which moves it when grabbed.
            // The behaviour's parent holds the colliders that a drag turns off; the meter
            // bridge's and the source list's are their rows, which they centre on.
            Set(Mover("dashboardConsolePositionBehaviour", typeof(LookAtPlayerPositionBehaviour), dashboard, dashboard.transform), "surface", Surface.Dashboard);
            Set(Mover("vrMeterBridgeConsolePositionBehaviour", typeof(LookAtPlayerPositionBehaviour), meterBridge, Child(meterBridge, "vrMeterbridgeParent").transform), "surface", Surface.Meterbridge);
            Set(Mover("vrSourceListConsolePositionBehaviour", typeof(LookAtPlayerPositionBehaviour), sourceList, Child(sourceList, "vrSourcesListParent").transform), "surface", Surface.SourceList);
            Set(Mover("roomPresetListPositionBehaviour", typeof(LookAtPlayerPositionBehaviour), roomPresets, roomPresets.transform), "surface", Surface.Roompresetlist);
            Mover("minimapPositionBehaviour", typeof(LookFrontPositionBehaviour), minimap, minimap.transform);
            // Each surface cursor shows touch cursors of its own.
            foreach (var cursor in new[] { "zoomButtons", "videoToggle", "Dashboard", "footer" })
            {
                Own(cursor, typeof(SurfaceCursorBehaviour), cursor + ".", "touchCursorLeft", "touchCursorRight", "touchCursorPlane");
            }
            // Leaving one of the surfaces' colliders takes the hand back to the main space.
            var surfaces = new[] { dashboard, minimap, meterBridge, sourceList, roomPresets }.Select(surface => surface.GetComponent<Collider>()).ToArray();
            Set(new GameObject("nodeColliderBehaviour", typeof(NodeColliderBehaviour)).GetComponent<NodeColliderBehaviour>(), "nodeColliders", surfaces);
        }

        /// <summary>Sets a serialized field, as the scene's author did in the editor.</summary>
        private static void Wire(string objectName, System.Type componentType, string field, object value)
        {
            var component = GameObject.Find(objectName).GetComponent(componentType);
            componentType.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }

        /// <summary>Sets a serialized field of a prefab's component.</summary>
        private static void Set(Component component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }

        /// <summary>
        /// Gives the component parts of its own (children named prefix + field) where the scene
        /// loader would hand it the parts of an earlier object with fields of the same names.
        /// </summary>
        private static void Own(string objectName, System.Type componentType, string prefix, params string[] fields)
        {
            var owner = GameObject.Find(objectName);
            foreach (var field in fields)
            {
                var type = componentType.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FieldType;
                var part = Child(owner, prefix + field);
                Wire(objectName, componentType, field, type == typeof(GameObject) ? part : (object)(part.GetComponent(type) ?? part.AddComponent(type)));
            }
        }

        /// <summary>A hand's handle: the pointer collider, tagged for the hand, and the hand's model.</summary>
        private static void Hand(GameObject rig, string handle, string tag)
        {
            var hand = rig.transform.Find(handle).gameObject;
            hand.AddComponent<SphereCollider>();
            hand.AddComponent<MeshRenderer>();
            hand.tag = tag;
        }

        /// <summary>A button with its collider, whose click calls the action.</summary>
        private static ButtonBehaviour Button(GameObject parent, string name, UnityEngine.Events.UnityAction action)
        {
            var button = Child(parent, name, typeof(ButtonBehaviour), typeof(BoxCollider)).GetComponent<ButtonBehaviour>();
            OnClick(button, action);
            return button;
        }

        /// <summary>
        /// The component's button in that field, a child of its own, whose click calls the action;
        /// the component sets the button's state.
        /// </summary>
        private static void OwnButton(Component owner, string field, UnityEngine.Events.UnityAction action)
        {
            var button = Button(owner.gameObject, field, action);
            Set(button, "updatedFromView", true);
            Set(owner, field, button);
        }

        /// <summary>
        /// A button's click event, as its author wired it. A call of a component's method is kept
        /// as the editor keeps it, so that a prefab's clone calls its own component.
        /// </summary>
        private static void OnClick(ButtonBehaviour button, UnityEngine.Events.UnityAction action)
        {
            var click = new UnityEngine.Events.UnityEvent();
            if (action.Target is Component)
            {
                click.AddPersistentListener(action);
            }
            else
            {
                click.AddListener(action);
            }
            typeof(ButtonBehaviour).GetField("onClickEvent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(button, click);
        }

        /// <summary>The component's toggle in that field, a child of its own, whose change calls the action.</summary>
        private static void OwnToggle(Component owner, string field, UnityEngine.Events.UnityAction action)
        {
            var toggle = Child(owner.gameObject, field, typeof(Toggle)).GetComponent<Toggle>();
            toggle.onValueChanged.AddPersistentListener(action);
            Set(owner, field, toggle);
        }

        /// <summary>The parent's UI control of that name, made where the scene holds none yet.</summary>
        private static T Control<T>(GameObject parent, string name) where T : Component
        {
            var control = parent.transform.Find(name);
            return (control != null ? control.gameObject : Child(parent, name, typeof(T))).GetComponent<T>();
        }

        /// <summary>
        /// A surface's position behaviour, which the surface sits under, with the parent whose
        /// colliders a drag turns off.
        /// </summary>
        private static Component Mover(string name, System.Type type, GameObject surface, Transform parent)
        {
            var mover = new GameObject(name, type, typeof(Rigidbody));
            surface.transform.SetParent(mover.transform, false);
            Set(mover.GetComponent(type), "parent", parent);
            return mover.GetComponent(type);
        }

        private static GameObject Child(GameObject parent, string name, params System.Type[] components)
        {
            var child = new GameObject(name, components);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        private static GameObject Prefab(string name, params System.Type[] components)
        {
            return PlayerLoop.MakeAsset(new GameObject(name, components));
        }
    }
}
