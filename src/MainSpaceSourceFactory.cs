/*
 * Creates a main-space source for a behaviour and channel, always with the default presenter
 * factory.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    internal class MainSpaceSourceFactory : IMainSpaceSourceFactory
    {
        public IMainSpaceSource Create(IMainSpaceSourceBehaviour behaviour, IVirtualChannel channel)
        {
            return new MainSpaceSource(behaviour, channel);
        }
    }
}
