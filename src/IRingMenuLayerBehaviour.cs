/*
 * Exposes one layer's five item behaviours (top, right, bottom, left and center) plus its cursor
 * behaviour, all through read-only getters, and animates selection.
 */
namespace TorlaNor
{
    public interface IRingMenuLayerBehaviour
    {
        void AnimateSelection();
        IRingMenuItemBehaviour TopMenuItemBehaviour { get; }
        IRingMenuItemBehaviour RightMenuItemBehaviour { get;  }
        IRingMenuItemBehaviour BottomMenuItemBehaviour { get;  }
        IRingMenuItemBehaviour LeftMenuItemBehaviour { get;  }
        IRingMenuItemBehaviour CenterMenuItemBehaviour { get; }
        IRingMenuCursorBehaviour CursorBehaviour { get; }

    }
}
