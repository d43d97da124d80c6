namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for network settings that are 
    /// required all over the place.
    /// </summary>
    public interface INetworkSettings
    {
        /// <summary>
        /// Ports are stored as strings for editing; the Get methods return them as integers.
        /// </summary>
        string SpatConPort { get; set;}

        string DawPort { get; set;}

        string HeadRotationPort { get; set;}

        string DawIp { get; set;}

        /// <summary>
        /// Integer form of SpatConPort.
        /// </summary>
        int GetSpatConPort();

        int GetDawPort();

        int GetHeadRotationPort();
    }
}
