/*
 * Keeps one minimap source per session channel. It adds or disposes sources on each channel-count
 * change, then hands the whole stack to the minimap view. Construction only subscribes, so sources
 * exist only after the first such event.
 */
using System;
using System.Collections.Generic;
using TorlaNor.Core;

namespace TorlaNor {
    public class Minimap {
        private readonly IMinimapBehaviour behaviour_;
        private readonly IVirtualSession virtualSession_;
        private readonly IMinimapSourceFactory sourceFactory_;
        private readonly Stack<IMinimapSource> sources_ = new Stack<IMinimapSource>( );

        public Minimap ( IVirtualSession virtualSession, IMinimapBehaviour behaviour, IMinimapSourceFactory sourceFactory = null ) {
            virtualSession_ = virtualSession;
            behaviour_ = behaviour;
            sourceFactory_ = sourceFactory ?? new MinimapSourceFactory();
            virtualSession_.ChannelCountChanged += OnChannelCountChanged;
        }

        private void OnChannelCountChanged ( ) {
            while( sources_.Count < virtualSession_.ChannelCount ) {
                var channel = virtualSession_.GetChannel( sources_.Count );
                // Each source gets a new view object from the behaviour and the channel at the
                // next index.
                var source = sourceFactory_.Create( behaviour_.CreateNewMinimapSource(), channel );
                sources_.Push( source );
            }
            
            while( sources_.Count > virtualSession_.ChannelCount ) {
                sources_.Pop().Dispose( );
            }

            // The same stack instance is passed each time. Enumerating a Stack yields the top
            // first, so the view sees the highest channel index first.
            behaviour_.Sources = sources_;
        }
    }
}
