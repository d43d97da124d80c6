/*
 * Binds a list item behaviour to a virtual channel and returns the resulting IGuiSourceListItem.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IGuiSourceViewItemFactory
    {
        IGuiSourceListItem Create(IGuiSourceListItemBehaviour behaviour, IVirtualChannel channel);
    }
}
