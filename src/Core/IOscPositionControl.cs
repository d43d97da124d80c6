using System;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// A position that is kept in sync with the spatializer over OSC.
    /// </summary>
    public interface IOscPositionControl
    {
        /// <summary>
        /// Setting the position locally changes IsFromSpatializer.
        /// </summary>
        Vector3 Position { get; set;}

        /// <summary>
        /// Indicates if the current position represents the position that has been last
        /// received from the OSC receiver or if the position has been changed locally through
        /// the user (primary VR input device).
        /// </summary>
        /// <value>True if position from spatializer.</value>
        bool IsFromSpatializer { get;}

        /// <summary>
        /// Raised for changes from both sources; check IsFromSpatializer to tell them apart.
        /// </summary>
        event Action PositionChanged;
    }

    /// <summary>
    /// Each channel id gets its own position control.
    /// </summary>
    public interface IOscPositionControlFactory{
        IOscPositionControl Create(int id, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver);
    }
}
