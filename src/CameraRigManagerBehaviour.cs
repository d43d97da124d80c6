/*
 * Builds a CameraManager in Init from the rig, the 2D camera, the settings, the HMD connection and
 * the 3D layer, then ticks it every frame. It exposes three parameterless methods for UnityEvents
 * to switch between VR, 3D and 2D views. Init has to run before the first Update, because Update
 * calls the manager without a null check.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{

    public class CameraRigManagerBehaviour : MonoBehaviour
    {
        private CameraManager cameraManager_;
        
        /// <summary>
        /// The manager is only handed out through its interface.
        /// </summary>
        public ICameraManager Manager
        {
            get { return cameraManager_; }
        }

        public void Init(CameraRigBehaviour cameraRigBehaviour,
                         Camera2dBehaviour camera2dBehaviour,
                         IProjectSettings projectSettings,
                         IApplicationSettings applicationSettings,
                         IHmdConnection hmdConnection,
                         ICamera3dLayer camera3dLayer)
        {
            cameraManager_ = new CameraManager(cameraRigBehaviour,
                                               camera2dBehaviour,
                                               projectSettings,
                                               applicationSettings,
                                               hmdConnection,
                                               camera3dLayer);
        }

        private void Update()
        {
            cameraManager_.Update();
        }

        /// <summary>
        /// Parameterless so it can be wired to a UnityEvent in the inspector, as can the 3D and 2D
        /// variants below.
        /// </summary>
        public void UnityEventUseHmd()
        {
            cameraManager_.SetVrView();
        }

        public void UnityEventUse3d()
        {
            cameraManager_.Set3dView();
        }

        public void UnityEventUse2d()
        {
            cameraManager_.Set2dView();
        }
    }
}
