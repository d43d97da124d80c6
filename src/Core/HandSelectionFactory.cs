/*
 * Creates a new HandSelection on every call, bound to the given channel and holding no hand yet.
 */
namespace TorlaNor.Core
{
    internal class HandSelectionFactory: IHandSelectionFactory
    {
        public IHandSelection Create(IVirtualChannel channel)
        {
            return new HandSelection(channel);
        }
    }
}
