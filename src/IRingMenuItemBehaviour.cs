/*
 * Sets an item's colours from active and selected flags and sets its text.
 */
namespace TorlaNor
{
    public interface IRingMenuItemBehaviour
    {
        void SetColors(bool isActive, bool isSelected);
        void SetText(string text);
    }
}
