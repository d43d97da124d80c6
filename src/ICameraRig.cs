using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// The VR camera rig, whose position and rotation hold the calibration.
    /// </summary>
    public interface ICameraRig
    {
        void SetRigPosition(Vector3 position);
        Vector3 GetRigPosition();
        /// <summary>
        /// Moves the rig so the headset's current position becomes the origin.
        /// </summary>
        void SetRigPositionFromCurrentCameraPosition();

        void SetRigRotation(Quaternion rotation);
        Quaternion GetRigRotation();
        /// <summary>
        /// Turns the rig so the headset's current yaw becomes forward.
        /// </summary>
        void SetRotationFromCurrentCameraRotation();

        Matrix4x4 GetLocalToWorldMatrixForVrCamera();
    }
}
