namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a osc transmitter.
    /// It defines the basic rules to send & receive osc packages from and to a 
    /// remote endpoints with explicit IP address & port combination.
    /// </summary>
    public interface IOscTransmitter
    {
        /// <summary>
        /// Set RemoteHost and RemotePort before Connect is called.
        /// </summary>
        string RemoteHost { set;}
        int RemotePort { set;}
        void Connect();
        void Send(OscMessage message);
    }
}
