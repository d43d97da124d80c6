/*
 * Creates items with the default presenter and room preset list factories, passing only the
 * behaviour and the channel.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class SourceListItemFactory : ISourceListItemFactory
    {
        public ISourceListItem Create(ISourceListItemBehaviour behaviour, IVirtualChannel channel)
        {
            return new SourceListItem(behaviour, channel);
        }
    }
}
