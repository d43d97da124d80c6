/*
 * Builds a head rotation forwarder that is already subscribed to the adapter's
 * SendHeadRotationMatrix, so each changed matrix it receives goes to that adapter.
 */
namespace TorlaNor.Core
{
    public class HeadRotationForwarderFactory : IHeadRotationForwarderFactory
    {
        public IHeadRotationForwarder CreateRalvaRaHeadMatrixUpdate(ISpatConAdapterInterface spatConAdapterInterface)
        {
            IHeadRotationForwarder headRotationForwarder = new HeadRotationForwarder();
            headRotationForwarder.AddHeadRotationCallback(spatConAdapterInterface.SendHeadRotationMatrix);
            return headRotationForwarder;
        }
    }
}
