using System;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This class holds the behaviour for a game object that wants to move with a target.
    /// </summary>
    public class MoveWithTargetBehaviour : MonoBehaviour
    {
        [SerializeField] private CameraProviderScriptableObject cameraProviderScriptableObject;
        [Range(0.1f, 100.0f)]
        [SerializeField] private float speed = 6f;

        private void Update()
        {
            // The interpolation factor scales with frame time. At 6 and about 0.011 s per frame it
            // is roughly 0.066, which gives an eased follow. Above 1 it snaps.
            var deltaSpeed = Time.smoothDeltaTime * speed;
            transform.rotation = Quaternion.Slerp(transform.rotation, cameraProviderScriptableObject.VrCamera.transform.rotation, deltaSpeed);
            transform.position = Vector3.Slerp(transform.position, cameraProviderScriptableObject.VrCamera.transform.position, deltaSpeed);
        }
    }
}
