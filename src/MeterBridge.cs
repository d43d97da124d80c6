/*
 * Keeps one meter bridge item per session channel. It grows or shrinks the set once at
 * construction and again whenever the channel count changes. Items sit on a stack, so the item n
 * places from the bottom belongs to channel n.
 */
using System;
using System.Collections.Generic;
using TorlaNor.Core;

namespace TorlaNor {
    public class MeterBridge {
        private readonly IMeterBridgeBehaviour meterBridgeBehaviour_;
        private readonly IVirtualSession virtualSession_;
        private readonly IMeterBridgeItemFactory itemFactory_;
        private readonly Stack<IDisposable> meterbridgeItemList_;

        public MeterBridge( IMeterBridgeBehaviour meterBridgeBehaviour, 
            IVirtualSession virtualSession,
            IMeterBridgeItemFactory itemFactory = null ) {
            meterBridgeBehaviour_ = meterBridgeBehaviour;
            meterbridgeItemList_ = new Stack<IDisposable>( );
            virtualSession_ = virtualSession;
            virtualSession_.ChannelCountChanged += ChannelCountChanged;

            itemFactory_ = itemFactory ?? new MeterBridgeItemFactory();
            
            ChannelCountChanged( );
        }
        
        private void ChannelCountChanged ( ) {
            // Each new item takes the next channel index. Going from 3 to 5 channels creates items
            // for channels 3 and 4.
            while( virtualSession_.ChannelCount > meterbridgeItemList_.Count ) {
                var channel = virtualSession_.GetChannel( meterbridgeItemList_.Count );
                meterbridgeItemList_.Push( itemFactory_.Create(
                    meterBridgeBehaviour_.CreateNewItem( channel ),
                    channel,
                    virtualSession_.ZeroDbPosition
                ) );
            }
            
            // Shrinking pops from the top, so the highest channels go first. Going from 5 to 2
            // disposes the items for channels 4, 3 and 2.
            while( virtualSession_.ChannelCount < meterbridgeItemList_.Count ) {
                meterbridgeItemList_.Pop( ).Dispose( );
            }
        }
    }
}
