/*
 * Creates the item set for a layer behaviour, or a single item from an item behaviour and its
 * RingMenuItemType.
 */
namespace TorlaNor
{
    public interface IRingMenuItemFactory
    {
        IRingMenuItemSet CreateItemSet(IRingMenuLayerBehaviour layerBehaviour);
        IRingMenuItem CreateItem(IRingMenuItemBehaviour itemController, RingMenuItemType itemType);
    }
}
