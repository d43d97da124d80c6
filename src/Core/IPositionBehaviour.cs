using System;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a position behaviour.
    /// A position behaviour describes how a certain audio sources position 
    /// in the cartesian or spherical coordinate space can be represented.
    /// </summary>
    public interface IPositionBehaviour
    {
        /// <summary>
        /// Sets the current spherical coordinates.
        /// </summary>
        /// <value>The spherical.</value>
        SphericalCoordinates Spherical { set; }

        /// <summary>
        /// True while the user is moving the source; the presenter can use it to ignore position
        /// updates coming in at the same time.
        /// </summary>
        bool IsPositioning { get; set; }

        /// <summary>
        /// Occurs when the position of an audio source has been touched.
        /// </summary>
        event Action TouchPosition;

        /// <summary>
        /// Occurs when the position of an audio source has been released.
        /// </summary>
        event Action ReleasePosition;

        /// <summary>
        /// Occurs when the spherical coordinates of an audio source have been changed.
        /// </summary>
        event Action<SphericalCoordinates> SphericalChanged;

        /// <summary>
        /// Occurs when the cartesian coordinates of an audio source have been changed.
        /// </summary>
        event Action<Vector3> CartesianChanged;
    }
}
