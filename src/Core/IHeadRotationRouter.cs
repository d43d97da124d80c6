/*
 * Declares two head-tracking operations: an update and a reset.
 */
namespace TorlaNor.Core
{
    public interface IHeadRotationRouter
    {
        void UpdateHeadTracking();

        void ResetHeadTracking();
    }
}
