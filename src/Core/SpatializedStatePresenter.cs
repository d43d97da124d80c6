/*
 * Mirrors onto an indicator whether a channel's position is driven by the spatializer. It pushes
 * the current state once at construction and again on each SpatializerChanged until disposed.
 */
using System;

namespace TorlaNor.Core
{
    public class SpatializedStatePresenter : System.IDisposable
    {
        private readonly IVirtualChannel channel_;
        private readonly ISpatializerIndicatorBehaviour behaviour_;

        public SpatializedStatePresenter(IVirtualChannel channel, ISpatializerIndicatorBehaviour behaviour)
        {
            behaviour_ = behaviour;
            
            channel_ = channel;
            // channel_.Position is read again in Dispose, so it must return the same object for
            // the handler to be detached.
            channel_.Position.SpatializerChanged += OnSpatializedInsertChanged;
            OnSpatializedInsertChanged();
        }

        private void OnSpatializedInsertChanged()
        {
            behaviour_.IsSpatialized = channel_.Position.IsPositionedFromSpatializer;
        }

        public void Dispose()
        {
            channel_.Position.SpatializerChanged -= OnSpatializedInsertChanged;
        }
    }
}
