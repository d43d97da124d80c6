/*
 * Sends OSC messages to the DAW host: a connected message on request, and a head rotation matrix
 * of sixteen values. The constructor builds one reusable matrix message around a field array. It
 * then points the transmitter at the DAW IP and head rotation port from the network settings and
 * connects; calling ApplyConnectionParameters again reapplies the current settings.
 * SendHeadRotationMatrix overwrites that array and resends the same message object.
 */
using UnityEngine;

namespace TorlaNor.Core
{
    public class SpatConAdapterInterface : ISpatConAdapterInterface
    {
        /// <summary>
        /// Shared with the message, which stores this array rather than a copy, so writing here
        /// changes what the next send carries without allocating a new message.
        /// </summary>
        private object[] headrotationMatrix_ =
            {0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f};

        private readonly INetworkSettings networkSettings_;
        private readonly IOscTransmitter transmitter_;
        
        private OscMessage headrotationMatrixMessage_;

        public SpatConAdapterInterface(IOscTransmitter transmitter, INetworkSettings networkSettings)
        {
            headrotationMatrixMessage_ = new OscMessage("/spatcon/rotationmatrix", headrotationMatrix_);
            transmitter_ = transmitter;
            networkSettings_ = networkSettings;
            
            ApplyConnectionParameters();
        }

        public void ApplyConnectionParameters()
        {
            transmitter_.RemoteHost = networkSettings_.DawIp;
            transmitter_.RemotePort = networkSettings_.GetHeadRotationPort();
            transmitter_.Connect();
        }

        public void SendConnect()
        {
            transmitter_.Send(new OscMessage("/spatcon/connected",1));
        }

        public void SendHeadRotationMatrix(Matrix4x4 matrix)
        {
            // Written row by row, m00 to m33, so indices 0 to 3 hold the first row and 12 to 15
            // the last.
            headrotationMatrix_[0] = matrix.m00;
            headrotationMatrix_[1] = matrix.m01;
            headrotationMatrix_[2] = matrix.m02;
            headrotationMatrix_[3] = matrix.m03;
            headrotationMatrix_[4] = matrix.m10;
            headrotationMatrix_[5] = matrix.m11;
            headrotationMatrix_[6] = matrix.m12;
            headrotationMatrix_[7] = matrix.m13;
            headrotationMatrix_[8] = matrix.m20;
            headrotationMatrix_[9] = matrix.m21;
            headrotationMatrix_[10] = matrix.m22;
            headrotationMatrix_[11] = matrix.m23;
            headrotationMatrix_[12] = matrix.m30;
            headrotationMatrix_[13] = matrix.m31;
            headrotationMatrix_[14] = matrix.m32;
            headrotationMatrix_[15] = matrix.m33;
            transmitter_.Send(headrotationMatrixMessage_);
        }
    }
}
