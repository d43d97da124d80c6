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
            SceneFiller.Give("sliderTransform", typeof(MeshRenderer));
            SceneFiller.Give("loopInMarkerTransform", typeof(Image));
            SceneFiller.Give("loopOutMarkerTransform", typeof(Image));
            SceneFiller.Give("ButtonBehaviour", typeof(BoxCollider));
            SceneFiller.Give("SurfaceCursorBehaviour", typeof(BoxCollider));
            SceneFiller.Give("progressSlider", typeof(SliderEventForwarder));
            SceneFiller.Give("MinimapSourceHighlight", typeof(LineRenderer));

            new GameObject("Main", typeof(Main));
            // The SteamVR and the Oculus rigs, each with its camera, input devices and hand
            // handles; the camera provider activates the one of the platform.
            var steamVr = new GameObject("steamVrCameraRig");
            Child(steamVr, "steamVrCamera", typeof(Camera));
            Child(steamVr, "steamVrLeftInputDevice", typeof(InputDevice));
            Child(steamVr, "steamVrRightInputDevice", typeof(InputDevice));
            foreach (var handle in new[] { "leftRiftHandleBehaviour", "rightRiftHandleBehaviour", "leftViveHandleBehaviour", "rightViveHandleBehaviour", "leftQuestHandleBehaviour", "rightQuestHandleBehaviour" })
            {
                Child(steamVr, handle, typeof(DeviceHandleBehaviour));
            }
            var ovr = new GameObject("ovrCameraRig");
            Child(ovr, "OvrCamera", typeof(Camera));
            Child(ovr, "ovrLeftInputDevice", typeof(OvrInputDevice));
            Child(ovr, "ovrRightInputDevice", typeof(OvrInputDevice));
            Child(ovr, "leftOvrHandleBehaviour", typeof(DeviceHandleBehaviour));
            Child(ovr, "rightOvrHandleBehaviour", typeof(DeviceHandleBehaviour));

            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("MainSpaceSourceList", typeof(MainSpaceSourceListBehaviour));
            new GameObject("SourceListView", typeof(SourceListBehaviour));
            new GameObject("MeteringBridgeView", typeof(MeteringBridgeBehaviour));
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
            new GameObject("MarkerView", typeof(MarkerBehaviour));
            var minimap = new GameObject("MinimapView", typeof(MinimapBehaviour), typeof(MinimapVideoBehaviour), typeof(MinimapZoomBehaviour));
            var zoomButtons = Child(minimap, "zoomButtons", typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            var zoomButtonBehaviours = new ButtonBehaviour[5];
            for (int i = 0; i < zoomButtonBehaviours.Length; ++i)
            {
                zoomButtonBehaviours[i] = Child(zoomButtons, "zoomButton" + i, typeof(ButtonBehaviour), typeof(BoxCollider)).GetComponent<ButtonBehaviour>();
            }
            Wire("MinimapView", typeof(MinimapZoomBehaviour), "zoomButtonsBehaviour", zoomButtonBehaviours);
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
            new GameObject("RoomPresetList", typeof(RoomPresetListBehaviour));
            new GameObject("MinimapSourceHooks");
            new GameObject("GuiAutomationRecorder", typeof(GuiAutomationRecorderBehaviour));
            var warning = new GameObject("projectNotFoundWarning", typeof(ProjectNotFoundWarningBehaviour), typeof(Text));
            warning.GetComponent<Text>().text = "Project not found";
            warning.SetActive(false);

            // The source's transform controller places the whole source.
            var source = Prefab("Source", typeof(MainSpaceSourceBehaviour), typeof(TransformController));
            Set(source.GetComponent<MainSpaceSourceBehaviour>(), "transformController", source.GetComponent<TransformController>());
            Wire("MainSpaceSourceList", typeof(MainSpaceSourceListBehaviour), "sourcePrefab", source);
            Wire("MinimapView", typeof(MinimapBehaviour), "minimapSourcePrefab", Prefab("MinimapSource", typeof(MinimapSourceBehaviour), typeof(LineRenderer)));
            Wire("MeteringBridgeView", typeof(MeteringBridgeBehaviour), "vrSourceEntryPrefab", Prefab("MeterBridgeItem", typeof(MeterBridgeItemBehaviour), typeof(SurfaceCursorBehaviour), typeof(BoxCollider)));
            var sourceListItem = Prefab("SourceListItem", typeof(SourceListItemBehaviour), typeof(SurfaceCursorBehaviour), typeof(BoxCollider));
            Wire("SourceListView", typeof(SourceListBehaviour), "vrSourceEntryPrefab", sourceListItem);
            var roomPresetListItem = Prefab("RoomPresetListItem", typeof(RoomPresetListItemBehaviour));
            Wire("RoomPresetList", typeof(RoomPresetListBehaviour), "listItemPrefab", roomPresetListItem);
            // Each source list row has its own room preset list of the same items.
            var itemPresetList = Child(sourceListItem, "roomPresetList", typeof(RoomPresetListBehaviour)).GetComponent<RoomPresetListBehaviour>();
            Set(itemPresetList, "listItemPrefab", roomPresetListItem);
            Set(sourceListItem.GetComponent<SourceListItemBehaviour>(), "roomPresetList", itemPresetList);
            Wire("GuiSources", typeof(GuiSourceListBehaviour), "sourceEntryPrefab", Prefab("GuiSourceListItem", typeof(GuiSourceListItemBehaviour)));
            var equirectangularSource = Prefab("EquirectangularSource", typeof(EquirectangularSourceBehaviour), typeof(EquirectangularInteractionBehaviour));
            Set(equirectangularSource.GetComponent<EquirectangularInteractionBehaviour>(), "equirectangularSourceBehaviour", equirectangularSource.GetComponent<EquirectangularSourceBehaviour>());
            Wire("EquirectangularView", typeof(EquirectangularViewBehaviour), "equirectangularSourcePrefab", equirectangularSource);
            var marker = Prefab("Marker", typeof(ButtonBehaviour), typeof(BoxCollider), typeof(MarkerIdentifier));
            marker.tag = "marker";
            Wire("MarkerView", typeof(MarkerBehaviour), "markerButtonPrefab", marker);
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
