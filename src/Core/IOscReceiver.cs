using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a Osc receiver.
    /// It defines the basic rules to send & receive osc packages from and to a 
    /// remote endpoints with explicit IP address & port combination.
    /// </summary>
    public interface IOscReceiver
    {
        /// <summary>
        /// Set the port before Connect is called.
        /// </summary>
        int LocalPort { set;}

        void Connect();

        /// <summary>
        /// The Guid returned here is the only way to remove this binding later.
        /// </summary>
        Guid Bind(string address, Action<OscMessage> callback);

        /// <summary>
        /// Pass the Guid that Bind returned.
        /// </summary>
        void Unbind(Guid bind);
    }
}
