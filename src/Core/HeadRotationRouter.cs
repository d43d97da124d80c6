/*
 * Feeds the camera manager's head-tracking matrix into one forwarder built by the factory for the
 * given adapter. UpdateHeadTracking forwards only while SendHeadRotationRalvaRa is on, while
 * ResetHeadTracking reaches the forwarder regardless of that setting.
 */
namespace TorlaNor.Core
{
    public class HeadRotationRouter : IHeadRotationRouter
    {
        private readonly IHeadRotationSettings headRotationSettings_;
        private readonly ICameraManager cameraManager_;
        private readonly IHeadRotationForwarder ralvaRaHeadRotationForwarder_;

        public HeadRotationRouter(IHeadRotationSettings headRotationSettings,
            ISpatConAdapterInterface spatConAdapterInterface,
            ICameraManager cameraManager,
            IHeadRotationForwarderFactory headRotationForwarderFactory)
        {
            headRotationSettings_ = headRotationSettings;
            cameraManager_ = cameraManager;
            ralvaRaHeadRotationForwarder_ = headRotationForwarderFactory
                .CreateRalvaRaHeadMatrixUpdate(spatConAdapterInterface);
        }

        public void UpdateHeadTracking()
        {
            // The setting is read on every call. While it is off, the forwarder keeps its last
            // matrix, so turning it back on with an unchanged matrix sends nothing.
            if (headRotationSettings_.SendHeadRotationRalvaRa)
            {
                ralvaRaHeadRotationForwarder_.UpdateHeadTracking(cameraManager_.HeadTrackingMatrix);
            }
        }

        public void ResetHeadTracking()
        {
            ralvaRaHeadRotationForwarder_.Reset();
        }
    }
}
