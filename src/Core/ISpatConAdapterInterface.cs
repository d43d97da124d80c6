using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a certain SpatCon adapter
    /// interface.
    /// </summary>
    public interface ISpatConAdapterInterface
    {
        /// <summary>
        /// Applies the network settings; this must happen before the connection and the matrix
        /// sends.
        /// </summary>
        void ApplyConnectionParameters();

        void SendConnect();

        /// <summary>
        /// Sends the listener matrix to the SpatCon endpoint.
        /// </summary>
        void SendHeadRotationMatrix(Matrix4x4 matrix);
    }
}
