/*
 * Binds a source behaviour to a virtual channel, and the caller gets back only an IDisposable.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface IEquirectangularSourceFactory
    {
        IDisposable Create(IEquirectangularSourceBehaviour behaviour, IVirtualChannel channel);
    }
}
