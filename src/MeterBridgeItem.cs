/*
 * Builds the presenters that bind one channel to one meter bridge strip, and keeps the strip's
 * level scale at a shared zero-dB position. Everything it creates, together with the strip
 * behaviour itself, goes into one collection that is disposed as a unit.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor {
    public class MeterBridgeItem : IDisposable {
        private readonly IZeroDbPosition zeroDbPosition_;
        private readonly Action zeroDbPositionChanged_;
        private readonly DisposableCollection disposables_ = new DisposableCollection( );

       public MeterBridgeItem ( IMeterBridgeItemBehaviour behaviour, 
            IVirtualChannel channel, 
            IZeroDbPosition zeroDbPosition,
            IPresenterFactory presenterFactory = null ) {
            zeroDbPosition_ = zeroDbPosition;
            presenterFactory = presenterFactory ?? new PresenterFactory( );

            // The behaviour is owned here and is disposed along with the presenters.
            disposables_.Add( behaviour );
            disposables_.Add( presenterFactory.CreateSourceNamePresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateLevelPresenter( channel, behaviour.LevelBehaviour ) );
            // Level text is limited to 6 characters with one decimal place.
            disposables_.Add( presenterFactory.CreateLevelTextPresenter( channel, behaviour, textLength: 6, format: "{0:0.0}" ) );
            disposables_.Add( presenterFactory.CreateSpatializedStatePresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateSoloPresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateMutePresenter( channel, behaviour ) );
            disposables_.Add( presenterFactory.CreateVuMeterPresenter( channel, behaviour ) );
            
            // Kept in a field so that Dispose can unsubscribe the same delegate instance.
            zeroDbPositionChanged_ = ( ) => {
                behaviour.LevelBehaviour.ZeroPosition = zeroDbPosition_.Position;
            };
            
            zeroDbPosition_.ZeroDbPositionChanged += zeroDbPositionChanged_;
            // Run once now so the strip starts at the current zero-dB position instead of waiting
            // for the first change.
            zeroDbPositionChanged_.Invoke( );
        }

        public void Dispose ( ) {
            disposables_.Dispose( );
            zeroDbPosition_.ZeroDbPositionChanged -= zeroDbPositionChanged_;
        }
    }
}
