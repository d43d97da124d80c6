/*
 * Binds a minimap source behaviour to a virtual channel and returns an IMinimapSource.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IMinimapSourceFactory
    {
        IMinimapSource Create(IMinimapSourceBehaviour behaviour, IVirtualChannel channel);
    }
}
