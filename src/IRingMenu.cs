/*
 * Spawns the ring menu at a point, moves its cursor, selects, and binds an action to a menu item
 * type.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IRingMenu
    {
        void Select();
        void Spawn(Vector3 position);
        void UpdateCursor(Vector3 position);
        void AssignItemTriggerAction(RingMenuItemType itemType, System.Action selectAction);
    }
}
