/*
 * Receives cursor positions as a Vector2, where IRingMenuCursor uses polar coordinates, plus a
 * visibility flag.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IRingMenuCursorBehaviour
    {
        void SetPosition(Vector2 position);
        void SetVisible(bool shouldBeVisible);
    }
}
