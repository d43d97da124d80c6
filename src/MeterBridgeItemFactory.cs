/*
 * Default item factory for MeterBridge. It creates a MeterBridgeItem from the strip behaviour, the
 * channel and the shared zero-dB position.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor {
    public class MeterBridgeItemFactory : IMeterBridgeItemFactory {
        public IDisposable Create ( IMeterBridgeItemBehaviour behaviour, 
            IVirtualChannel channel, 
            IZeroDbPosition zeroDbPosition ) {
            return new MeterBridgeItem( behaviour, channel, zeroDbPosition );
        }
    }
}
