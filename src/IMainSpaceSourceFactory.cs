/*
 * Binds a main space source behaviour to a virtual channel and returns an IMainSpaceSource.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IMainSpaceSourceFactory
    {
        IMainSpaceSource Create(IMainSpaceSourceBehaviour behaviour, IVirtualChannel channel);
    }
}
