/*
 * Adds UnityEventSetMaxRange, which takes an int, to the read-only range it inherits.
 */
namespace TorlaNor
{
    public interface IMinimapZoomController : IMinimapRange
    {
        void UnityEventSetMaxRange(int maxRange);
    }
}
