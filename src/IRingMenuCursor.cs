/*
 * Places the cursor in polar coordinates, turns it on or off, and sets snapping through a
 * write-only property.
 */
namespace TorlaNor
{
    public interface IRingMenuCursor
    {
        bool Snapping { set; }
        void SetPosition(PolarCoordinates cursorPosition);
        void SetActive(bool shouldBeActive);
    }
}
