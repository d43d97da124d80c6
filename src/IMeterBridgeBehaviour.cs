/*
 * Creates a meter bridge item behaviour for a given virtual channel, unlike the source list
 * builders, whose CreateNewItem takes no channel.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IMeterBridgeBehaviour
    {
        IMeterBridgeItemBehaviour CreateNewItem(IVirtualChannel channel);
    }
}
