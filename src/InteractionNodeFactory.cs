/*
 * Supplies a fresh, empty InteractionNode each time a node is requested through the factory
 * interface.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class InteractionNodeFactory : IInteractionNodeFactory
    {
        public IInteractionNode CreateEmptyNode()
        {
            return new InteractionNode();
        }
    }
}
