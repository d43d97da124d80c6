using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// The cameras and screens of the desktop view.
    /// </summary>
    public interface ICamera2d
    {
        /// <summary>
        /// Write-only: the screen camera's field of view.
        /// </summary>
        float FieldOfView { set; }
        void ActivateScreenCamera();
        void DeactivateScreenCamera();
        void ActivateEquirectangularCamera();
        void DeactivateEquirectangularCamera();
        Matrix4x4 GetLocalToWorldMatrixForScreenCamera();

        GameObject EquirectangularVideoScreen { get; }
        DisplayUGUI DisplayUGUI { get; }
        GameObject HighResCameraObj { get; }
        Camera HighResCamera { get; }
        BackgroundVideoScreenBehaviour BackgroundVideoScreenBehaviour { get; }
    }
}
