/*
 * Switches groups of scene layers on and off in the culling mask of one serialized 3D camera, so
 * the camera draws or skips objects on those layers. Each private Show method ORs a layer bit into
 * the mask, and each Hide method clears it with AND NOT. Both are therefore idempotent and leave
 * other bits alone. ShowAll and HideAll are the only public entry points and cover the same ten
 * groups, twelve layers in all.
 */
namespace TorlaNor
{
    using UnityEngine;

    public class Camera3dLayerBehaviour : MonoBehaviour, ICamera3dLayer
    {
        /// <summary>
        /// Must be assigned in the inspector, since every Show and Hide writes to this camera's
        /// mask.
        /// </summary>
        [SerializeField] private Camera camera3d;

        void ShowDashboard()
        {
            // The Dashboard and Timeline layers always switch together here.
            camera3d.cullingMask |= DashboardLayer();
            camera3d.cullingMask |= TimelineLayer();
        }

        void ShowSourceList()
        {
            camera3d.cullingMask |= SourceListLayer();
        }

        void ShowMeterbridge()
        {
            camera3d.cullingMask |= MeterbridgeLayer();
        }

        void ShowIgnoreRaycast()
        {
            camera3d.cullingMask |= IgnoreRaycastLayer();
        }

        void ShowMinimap()
        {
            // Minimap and MinimapSource switch together.
            camera3d.cullingMask |= MinimapLayer();
            camera3d.cullingMask |= MinimapSourceLayer();
        }

        void ShowRoompresetList()
        {
            camera3d.cullingMask |= RoompresetListLayer();
        }

        void ShowInteractable()
        {
            camera3d.cullingMask |= InteractableLayer();
        }

        void ShowCursor()
        {
            camera3d.cullingMask |= CursorLayer();
        }

        void ShowDeviceHandle()
        {
            camera3d.cullingMask |= DeviceHandleLayer();
        }

        void ShowVrUi()
        {
            camera3d.cullingMask |= VrUiLayer();
        }

        void HideDashboard()
        {
            // Clearing a bit uses the complement: with bit 256 set in a mask of 257, 257 & ~256
            // leaves 1.
            camera3d.cullingMask &= ~DashboardLayer();
            camera3d.cullingMask &= ~TimelineLayer();
        }

        void HideSourceList()
        {
            camera3d.cullingMask &= ~SourceListLayer();
        }

        void HideMeterbridge()
        {
            camera3d.cullingMask &= ~MeterbridgeLayer();
        }

        void HideIgnoreRaycast()
        {
            camera3d.cullingMask &= ~IgnoreRaycastLayer();
        }

        void HideMinimap()
        {
            camera3d.cullingMask &= ~MinimapLayer();
            camera3d.cullingMask &= ~MinimapSourceLayer();
        }

        void HideRoompresetList()
        {
            camera3d.cullingMask &= ~RoompresetListLayer();
        }

        void HideInteractable()
        {
            camera3d.cullingMask &= ~InteractableLayer();
        }

        void HideCursor()
        {
            camera3d.cullingMask &= ~CursorLayer();
        }

        void HideDeviceHandle()
        {
            camera3d.cullingMask &= ~DeviceHandleLayer();
        }

        void HideVrUi()
        {
            camera3d.cullingMask &= ~VrUiLayer();
        }

        /// <summary>
        /// Order does not matter, since ORing bits in gives the same mask in any sequence.
        /// </summary>
        public void ShowAll()
        {
            ShowDashboard();
            ShowSourceList();
            ShowMeterbridge();
            ShowIgnoreRaycast();
            ShowMinimap();
            ShowRoompresetList();
            ShowInteractable();
            ShowCursor();
            ShowDeviceHandle();
            ShowVrUi();
        }

        /// <summary>
        /// Hides the same groups ShowAll shows, so HideAll after ShowAll clears those twelve bits
        /// again.
        /// </summary>
        public void HideAll()
        {
            HideDashboard();
            HideSourceList();
            HideMeterbridge();
            HideIgnoreRaycast();
            HideMinimap();
            HideRoompresetList();
            HideInteractable();
            HideCursor();
            HideDeviceHandle();
            HideVrUi();
        }

        /// <summary>
        /// NameToLayer turns a layer name into its index, and the shift makes a single-bit mask,
        /// e.g. index 8 gives 256. A name missing from the project's layer list returns -1, and C#
        /// masks the shift count to five bits, so the result is then bit 31.
        /// </summary>
        static int DashboardLayer()
        {
            return 1 << LayerMask.NameToLayer("Dashboard");
        }

        static int TimelineLayer()
        {
            return 1 << LayerMask.NameToLayer("Timeline");
        }

        static int InteractableLayer()
        {
            return 1 << LayerMask.NameToLayer("Interactable");
        }

        static int SourceListLayer()
        {
            return 1 << LayerMask.NameToLayer("SourceList");
        }

        static int MeterbridgeLayer()
        {
            return 1 << LayerMask.NameToLayer("Meterbridge");
        }

        static int MinimapLayer()
        {
            return 1 << LayerMask.NameToLayer("Minimap");
        }

        static int MinimapSourceLayer()
        {
            return 1 << LayerMask.NameToLayer("MinimapSource");
        }

        /// <summary>
        /// Ignore Raycast is one of Unity's built-in layers, and its name contains a space.
        /// </summary>
        static int IgnoreRaycastLayer()
        {
            return 1 << LayerMask.NameToLayer("Ignore Raycast");
        }

        static int RoompresetListLayer()
        {
            return 1 << LayerMask.NameToLayer("RoompresetList");
        }

        static int CursorLayer()
        {
            return 1 << LayerMask.NameToLayer("Cursor");
        }

        static int DeviceHandleLayer()
        {
            return 1 << LayerMask.NameToLayer("DeviceHandle");
        }

        /// <summary>
        /// The layer looked up is named VRUI.
        /// </summary>
        static int VrUiLayer()
        {
            return 1 << LayerMask.NameToLayer("VRUI");
        }
    }
}
