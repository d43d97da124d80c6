/*
 * Enumerates spatializer parameters; Unknown is -1, so implicit numbering starts at
 * CoordinateSystem as 0 and ends with MasterGain as 30.
 */
namespace TorlaNor
{
    /// <summary>
    /// Holds all OSC Addresses dealing with the spatialization
    /// </summary>
    public enum SpatialParameter
    {
        /// <summary>
        /// Inserting a member shifts every later value, changing any integer form already stored.
        /// </summary>
        Unknown = -1,
        CoordinateSystem,
        Azimuth,
        Elevation,
        Distance,
        X,
        Y,
        Z,
        DirectGain,
        AzimuthScale,
        DistanceScale,
        Occlusion,
        VirtualAcoustics,
        RoomSize,
        Reverb,
        ReverbGain,
        ReverbDamping,
        Reflection,
        ReflectionGain,
        ReflectionDamping,
        RealTimeAuralization,
        TopWall,
        BottomWall,
        LeftWall,
        RightWall,
        FrontWall,
        BackWall,
        Bypass,
        BassBoost,
        PerformanceMode,
        InputChannel,
        MasterGain,
    }
}
