using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a Camera Manager.
    /// </summary>
    public interface ICameraManager
    {
        /// <summary>
        /// Gets current matrix - the head tracking matrix.
        /// </summary>
        /// <value>The head tracking matrix.</value>
        Matrix4x4 HeadTrackingMatrix { get;}

        /// <summary>
        /// Calibrates the position of the camera.
        /// </summary>
        void CalibratePosition();

        /// <summary>
        /// Calibrates the rotation of the camera.
        /// </summary>
        void CalibrateRotation();
    }
}
