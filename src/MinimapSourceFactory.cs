/*
 * Default factory that Minimap uses to wrap a new source view and its channel in a MinimapSource.
 */
using TorlaNor.Core;

namespace TorlaNor {
    internal class MinimapSourceFactory : IMinimapSourceFactory {
        public IMinimapSource Create ( IMinimapSourceBehaviour behaviour, IVirtualChannel channel ) {
            return new MinimapSource( behaviour, channel );
        }
    }
}
