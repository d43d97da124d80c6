/*
 * Builds a source-list item that binds a behaviour to a channel, always with the default presenter
 * factory.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class GuiSourceViewItemFactory : IGuiSourceViewItemFactory
    {
        public IGuiSourceListItem Create(IGuiSourceListItemBehaviour behaviour, IVirtualChannel channel)
        {
            return new GuiSourceListItem(behaviour, channel);
        }
    }
}
