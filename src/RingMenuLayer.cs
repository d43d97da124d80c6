/*
 * Drives one ring menu. It owns a cursor and an item set built from the same layer behaviour and
 * passes activation to both. Only while active, it turns cursor positions into item highlights and
 * a select into the highlighted items' actions.
 */
using System;

namespace TorlaNor
{
    public class RingMenuLayer: IRingMenuLayer
    {
        public RingMenuLayer(
            IRingMenuLayerBehaviour layerBehaviour,
            IRingMenuCursorFactory cursorFactory = null,
            IRingMenuItemFactory ringMenuItemFactory = null
        )
        {
            layerBehaviour_ = layerBehaviour;
            // A null factory falls back to the default implementation. The cursor is built from
            // the behaviour's CursorBehaviour, and the items from the behaviour itself.
            cursorFactory = cursorFactory ?? new RingMenuCursorFactory();
            ringMenuCursor_ = cursorFactory.CreateRingMenuCursor(layerBehaviour.CursorBehaviour);

            ringMenuItemFactory = ringMenuItemFactory ?? new RingMenuItemFactory();
            ringMenuItemSet_ = ringMenuItemFactory.CreateItemSet(layerBehaviour);
        }

        public void SetActive(bool isActive)
        {
            // Repeating the current state returns early, so the selection animation plays only on
            // a real switch from inactive to active.
            if (isActive_ == isActive)
            {
                return;
            }

            if (isActive)
            {
                layerBehaviour_.AnimateSelection();
            }
            
            ringMenuItemSet_.OnAllMenuItems(ringMenuItem => ringMenuItem.SetActive(isActive));
            ringMenuCursor_.SetActive(isActive);
            isActive_ = isActive;
        }

        public bool SetCursorPosition(PolarCoordinates cursorPosition)
        {
            if (!isActive_)
            {
                return false;
            }

            // Set when any item's highlight turns on during this call. For example, moving within
            // the same section twice returns true and then false.
            var gotSelection = false;
            
            ringMenuItemSet_.OnAllMenuItems(
                ringMenuItem =>
                {
                    var isHovering = ringMenuItem.SetCursorPosition(cursorPosition);
                    if (ringMenuItem.SetHighlighted(isHovering))
                    {
                        gotSelection = true;
                    }
                }
            );
            
            ringMenuCursor_.SetPosition(cursorPosition);

            return gotSelection;
        }

        public void Select()
        {
            if (!isActive_)
            {
                return;
            }
            
            // Every item whose highlight flag is set runs its action, and nothing happens while
            // the layer is inactive.
            ringMenuItemSet_.OnAllMenuItems(
                ringMenuItem =>
                {
                    if (ringMenuItem.IsHovered())
                    {
                        ringMenuItem.Select();
                    }
                }
            );
        }

        public void SetCenterItemLabel(string text)
        {
            // Works whether or not the layer is active.
            ringMenuItemSet_.GetPlayPauseMenuItem().SetLabel(text);
        }

        public void AssignItemTriggerAction(RingMenuItemType itemType, Action action)
        {
            ringMenuItemSet_.AssignItemTriggerAction(itemType, action);
        }

        private readonly IRingMenuLayerBehaviour layerBehaviour_;
        private readonly IRingMenuItemSet ringMenuItemSet_;
        private readonly IRingMenuCursor ringMenuCursor_;
        private bool isActive_;
    }
}
