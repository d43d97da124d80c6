/*
 * Binds a strip behaviour to a channel and a zero dB position, returning only an IDisposable.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface IMeterBridgeItemFactory
    {
        IDisposable Create(IMeterBridgeItemBehaviour behaviour, IVirtualChannel channel, IZeroDbPosition zeroDbPosition);
    }
}
