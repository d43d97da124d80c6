/*
 * Opens, closes and reports the list view, and adds one item behaviour per call to a given column.
 */
namespace TorlaNor
{
    public interface IRoomPresetListBehaviour
    {
        bool IsActive { get; }
        void Open();
        void Close();
        IRoomPresetListItemBehaviour AddItem(RoomPresetListColumn column);
    }

}
