/*
 * Wraps a cursor behaviour in an IRingMenuCursor.
 */
namespace TorlaNor
{
    public interface IRingMenuCursorFactory
    {
        IRingMenuCursor CreateRingMenuCursor(IRingMenuCursorBehaviour cursorBehaviour);
    }
}
