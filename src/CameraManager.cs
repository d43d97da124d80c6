/*
 * Coordinates the camera rig, the screen camera and the 3D layer groups around headset presence.
 * The constructor places the rig at the calibrated pose from application settings and subscribes
 * to headset events. Connecting switches to VR view and shows all 3D layer groups. Not-connected
 * and disconnected both switch to the screen view and hide those groups. The view mode stays
 * Undefined until one of those events fires.
 */
namespace TorlaNor
{
    using Core;
    using UnityEngine;

    public class CameraManager : ICameraManager
    {
        private enum ViewMode
        {
            Undefined = -1, Screen3d = 0, Vr = 1
        }

        private readonly IApplicationSettings applicationSettings_;
        private readonly IProjectSettings projectSettings_;
        private readonly ICameraRig cameraRig_;
        private readonly ICamera2d camera2d_;
        private readonly ICamera3dLayer camera3dLayer_;
        private ViewMode viewMode_ = ViewMode.Undefined;

        public CameraManager(ICameraRig cameraRig, ICamera2d camera2d, IProjectSettings projectSettings, IApplicationSettings applicationSettings, IHmdConnection hmdConnection, ICamera3dLayer camera3dLayer)
        {
            cameraRig_ = cameraRig;
            camera2d_ = camera2d;
            projectSettings_ = projectSettings;
            applicationSettings_ = applicationSettings;
            camera3dLayer_ = camera3dLayer;

            cameraRig_.SetRigPosition(applicationSettings_.CalibratedPosition);
            cameraRig_.SetRigRotation(applicationSettings_.CalibratedRotation);

            hmdConnection.HmdConnected += OnDevicePresent;
            hmdConnection.HmdNotConnected += OnNoDevicePresent;
            hmdConnection.HmdDisconnected += OnNoDevicePresent;
        }

        /// <summary>
        /// Moves the rig to the camera's current position, then stores the resulting rig position
        /// in application settings, so the settings hold the pose the constructor applies.
        /// </summary>
        public void CalibratePosition()
        {
            cameraRig_.SetRigPositionFromCurrentCameraPosition();
            applicationSettings_.CalibratedPosition = cameraRig_.GetRigPosition();
        }

        public void CalibrateRotation()
        {
            cameraRig_.SetRotationFromCurrentCameraRotation();
            applicationSettings_.CalibratedRotation = cameraRig_.GetRigRotation();
        }

        public Matrix4x4 HeadTrackingMatrix
        {
            // Undefined and Screen3d both use the screen camera's matrix; only Vr uses the rig's
            // VR camera.
            get { return viewMode_ == ViewMode.Vr ? cameraRig_.GetLocalToWorldMatrixForVrCamera() : camera2d_.GetLocalToWorldMatrixForScreenCamera(); }
        }

        public void Update()
        {
            // Copies the project's field of view to the screen camera on every call unless in VR,
            // including while the mode is Undefined.
            if(viewMode_ != ViewMode.Vr)
                camera2d_.FieldOfView = projectSettings_.CameraFov;
        }

        public void SetVrView()
        {
            camera2d_.DeactivateScreenCamera();
            camera2d_.DeactivateEquirectangularCamera();
            viewMode_ = ViewMode.Vr;
        }

        public void Set3dView()
        {
            camera2d_.ActivateScreenCamera();
            camera2d_.DeactivateEquirectangularCamera();
            viewMode_ = ViewMode.Screen3d;
        }

        /// <summary>
        /// Only turns on the equirectangular camera; the view mode and the screen camera stay as
        /// they were.
        /// </summary>
        public void Set2dView()
        {
            camera2d_.ActivateEquirectangularCamera();
        }

        public void OnDevicePresent()
        {
            SetVrView();
            camera3dLayer_.ShowAll();
        }

        public void OnNoDevicePresent()
        {
            Set3dView();
            camera3dLayer_.HideAll();
        }
    }
}
