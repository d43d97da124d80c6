using System;
using UnityEngine;

namespace TorlaNor.Core 
{
    /// <summary>
    /// This interface serves as a meta description for a certain spatial position.
    /// A spatialPosition needs to be able to save the state if it has been changed by the lastest comings from the OSC network, 
    /// plus it can describe a position in cartesian or spherical coordinate space. Additionally it has a property 
    /// if the cartesian or spherical version of the position has recently (since last frame) been changed by a user.
    /// </summary>
    public interface ISpatialPosition:IDisposable{
        /// <summary>
        /// True when the current position came from the spatializer and not from the user.
        /// </summary>
        bool IsPositionedFromSpatializer { get;}

        Vector3 Cartesian { get; set;}

        /// <summary>
        /// Spherical and Cartesian describe the same position; setting one changes the other.
        /// </summary>
        SphericalCoordinates Spherical { get; set; }

        /// <summary>
        /// Touch and Release frame a user edit; TouchChanged reports each change.
        /// </summary>
        bool IsTouched { get;}

        void Touch();
        void Release();

        event Action ValueChange;
        /// <summary>
        /// Raised only for values that come from the spatializer, while ValueChange covers every
        /// change.
        /// </summary>
        event Action ValueChangedFromSpatializer;
        event Action SpatializerChanged;
        event Action TouchChanged;
    }
}
