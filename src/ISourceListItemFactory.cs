/*
 * Binds a source list item behaviour to a virtual channel and returns an ISourceListItem.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface ISourceListItemFactory
    {
        ISourceListItem Create(ISourceListItemBehaviour behaviour, IVirtualChannel channel);
    }
}
