using System.Reflection;
using TorlaNor.LicenseManagement;
using UnityEngine;
using UnityEngine.EventSystems;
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
            new GameObject("Main", typeof(Main));
            new GameObject("EventSystem", typeof(EventSystem));
            new GameObject("MainSpaceSourceList", typeof(MainSpaceSourceListBehaviour));
            new GameObject("SourceListView", typeof(SourceListBehaviour));
            new GameObject("MeteringBridgeView", typeof(MeteringBridgeBehaviour));
            new GameObject("GuiSources", typeof(GuiSourceListBehaviour));
            new GameObject("GuiMainbar", typeof(GuiTransportBehaviour));
            new GameObject("GuiSettings", typeof(GuiApplicationSettingsBehaviour), typeof(GuiProjectSettingsBehaviour));
            new GameObject("MarkerView", typeof(MarkerBehaviour));
            new GameObject("MinimapView", typeof(MinimapBehaviour), typeof(MinimapVideoBehaviour), typeof(MinimapZoomBehaviour));
            new GameObject("EquirectangularView", typeof(EquirectangularViewBehaviour), typeof(Canvas));
            new GameObject("DashboardView", typeof(DashboardBehaviour), typeof(DashboardTransportBehaviour));
            new GameObject("RoomPresetList", typeof(RoomPresetListBehaviour));
            new GameObject("Dashboard", typeof(SurfaceCursorBehaviour));
            new GameObject("MinimapSourceHooks");

            Wire("MainSpaceSourceList", typeof(MainSpaceSourceListBehaviour), "sourcePrefab", Prefab("Source", typeof(MainSpaceSourceBehaviour)));
            Wire("MinimapView", typeof(MinimapBehaviour), "minimapSourcePrefab", Prefab("MinimapSource", typeof(MinimapSourceBehaviour), typeof(LineRenderer)));
            Wire("MeteringBridgeView", typeof(MeteringBridgeBehaviour), "vrSourceEntryPrefab", Prefab("MeterBridgeItem", typeof(MeterBridgeItemBehaviour), typeof(SurfaceCursorBehaviour)));
            Wire("SourceListView", typeof(SourceListBehaviour), "vrSourceEntryPrefab", Prefab("SourceListItem", typeof(SourceListItemBehaviour), typeof(SurfaceCursorBehaviour)));
            Wire("RoomPresetList", typeof(RoomPresetListBehaviour), "listItemPrefab", Prefab("RoomPresetListItem", typeof(RoomPresetListItemBehaviour)));
            Wire("GuiSources", typeof(GuiSourceListBehaviour), "sourceEntryPrefab", Prefab("GuiSourceListItem", typeof(GuiSourceListItemBehaviour)));
            Wire("EquirectangularView", typeof(EquirectangularViewBehaviour), "equirectangularSourcePrefab", Prefab("EquirectangularSource", typeof(EquirectangularSourceBehaviour), typeof(EquirectangularInteractionBehaviour)));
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

        private static GameObject Prefab(string name, params System.Type[] components)
        {
            return PlayerLoop.MakeAsset(new GameObject(name, components));
        }
    }
}
