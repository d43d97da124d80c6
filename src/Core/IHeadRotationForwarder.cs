using System;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a head rotation forwarder.
    /// A HeadRotationForwarder forwards the current position of the head to all registered listeners.
    /// The listeners are members of the current virtual scene and therefore use the head rotation 
    /// information for the recalculation of the algorithms that are used to interpolate between the captured
    /// image from root, and the placement of the image in the virtual world.
    /// </summary>
    public interface IHeadRotationForwarder
    {
        /// <summary>
        /// Pushes a new head matrix to every callback that is registered.
        /// </summary>
        void UpdateHeadTracking(Matrix4x4 matrix);

        /// <summary>
        /// Restores the head tracking state to its starting point.
        /// </summary>
        void Reset();

        /// <summary>
        /// Callbacks receive the matrix on each update until they are removed.
        /// </summary>
        void AddHeadRotationCallback(Action<Matrix4x4> callback);

        /// <summary>
        /// Must be given the same delegate instance that was added, or nothing is removed.
        /// </summary>
        void RemoveHeadRotationCallback(Action<Matrix4x4> callback);
    }
}
