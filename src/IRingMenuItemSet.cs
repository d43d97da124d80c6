/*
 * Applies an action across the menu items, returns the play-pause item, and binds actions by item
 * type.
 */
using System;

namespace TorlaNor
{
    public interface IRingMenuItemSet
    {
        void OnAllMenuItems(Action<IRingMenuItem> func);
        IRingMenuItem GetPlayPauseMenuItem();
        void AssignItemTriggerAction(RingMenuItemType itemType, Action action);
    }
}
