/*
 * Updates the zoom range text from a float maximum range.
 */
namespace TorlaNor
{
    public interface IMinimapZoomRangeText
    {
        void OnRangeChanged(float maxRange);
    }
}
