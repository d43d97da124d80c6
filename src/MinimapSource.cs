/*
 * Binds one channel to one minimap source view through presenters for visibility, name,
 * spatialized state, selection, position and VU meter. The view and all of these presenters are
 * disposed together.
 */
using System;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor {
    public class MinimapSource : IMinimapSource, IDisposable {
        private readonly IMinimapSourceBehaviour behaviour_;
        private readonly DisposableCollection disposables_ = new DisposableCollection();

        public MinimapSource ( IMinimapSourceBehaviour behaviour, 
            IVirtualChannel channel,
            IPresenterFactory presenterFactory = null ) {
            
            behaviour_ = behaviour;
            // F0 formats the id with no decimal places, so an id of 7 gives "7".
            behaviour_.Id = $"{channel.Id:F0}";
            // A default presenter factory is used when none is passed in.
            presenterFactory = presenterFactory ?? new PresenterFactory( );
            
            disposables_.Add( behaviour );
            disposables_.Add( presenterFactory.CreateSourceVisibilityPresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateSourceNamePresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateSpatializedStatePresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateSelectionPresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreatePositionPresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateVuMeterPresenter( channel, behaviour ) );
        }

        /// <summary>
        /// Gives holders of the source access to the view object it drives.
        /// </summary>
        public IMinimapSourceBehaviour Behaviour => behaviour_;

        public void Dispose ( ) {
            disposables_.Dispose( );
        }
    }
}
