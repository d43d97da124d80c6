/*
 * Activates a layer, selects in it, passes it a polar cursor position and gets back a bool, labels
 * its center item, and binds actions by item type.
 */
using System;

namespace TorlaNor
{
    public interface IRingMenuLayer
    {
        void SetActive(bool isActive);
        void Select();
        bool SetCursorPosition(PolarCoordinates circleCoordinates);
        void SetCenterItemLabel(string label);
        void AssignItemTriggerAction(RingMenuItemType itemType, Action action);
    }
}
