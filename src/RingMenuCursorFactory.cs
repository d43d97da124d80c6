/*
 * Default factory that wraps a cursor view in a RingMenuCursor, which starts with snapping on.
 */
namespace TorlaNor {
    public class RingMenuCursorFactory : IRingMenuCursorFactory {
        public IRingMenuCursor CreateRingMenuCursor(IRingMenuCursorBehaviour cursorBehaviour) {
            return new RingMenuCursor(cursorBehaviour);
        }
    }
}
