/*
 * Places the VR camera rig so that the headset's current pose becomes the origin, or applies a
 * stored pose. Position acts on the rig taken from the shared camera provider, while rotation acts
 * on a separate parent transform.
 */
using UnityEngine;

namespace TorlaNor
{
    public class CameraRigBehaviour : MonoBehaviour, ICameraRig
    {
        [SerializeField] private CameraProviderScriptableObject cameraProviderScriptableObject;
        [SerializeField] private Transform cameraRigParent;
        public void SetRigPositionFromCurrentCameraPosition()
        {
            // The rig first goes to the world origin and is then moved by the negative camera
            // position. For example, with the camera at (0.3, 1.6, -0.2) the rig ends at (-0.3,
            // -1.6, 0.2). This puts the camera at the origin, height included, when nothing
            // between rig and camera rotates or scales.
            cameraProviderScriptableObject.CameraRig.transform.position = new Vector3(0f, 0f, 0f);
            cameraProviderScriptableObject.CameraRig.transform.position -= cameraProviderScriptableObject.VrCamera.transform.position;
        }
        
        public void SetRigPosition(Vector3 position)
        {
            // The rig ends exactly at position in its parent's space, so a stored position holds
            // whatever turn the parent takes; earlier offsets are discarded.
            cameraProviderScriptableObject.CameraRig.transform.localPosition = new Vector3(0f, 0f, 0f);
            cameraProviderScriptableObject.CameraRig.transform.localPosition += position;
        }
        
        public Vector3 GetRigPosition()
        {
            return cameraProviderScriptableObject.CameraRig.transform.localPosition;
        }
        
        public void SetRotationFromCurrentCameraRotation()
        {
            Vector3 angle = cameraRigParent.transform.eulerAngles;
            
            // Only yaw is subtracted. A camera heading of 90 turns the parent to -90 (stored as
            // 270), so the camera faces the parent's original forward while pitch and roll are
            // left alone.
            angle.y -= cameraProviderScriptableObject.VrCamera.transform.eulerAngles.y;

            cameraRigParent.transform.eulerAngles = angle;
        }
        
        public void SetRigRotation(Quaternion rotation)
        {
            cameraRigParent.transform.rotation = rotation;
        }
        
        public Quaternion GetRigRotation()
        {
            return cameraRigParent.transform.rotation;
        }

        public Matrix4x4 GetLocalToWorldMatrixForVrCamera()
        {
            return cameraProviderScriptableObject.VrCamera.transform.localToWorldMatrix;
        }
    }
}
