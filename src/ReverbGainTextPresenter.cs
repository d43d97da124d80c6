/*
 * Shows a channel's reverb gain as text. It updates on each value change and once immediately, and
 * it unsubscribes on Dispose.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor {
    public class ReverbGainTextPresenter : IDisposable {
        private readonly IVirtualParameter reverbGain_;
        private readonly Action onGainChanged_;

        public ReverbGainTextPresenter ( IVirtualChannel channel, IReverbGainTextBehaviour behaviour, int textLength = 6, string format = "{0:0.0}" ) {
            reverbGain_ = channel.ReverbGain;
            // This buffer, sized by textLength, is written again on every change.
            var gain = new GcFreeString( textLength );

            onGainChanged_ = ( ) => {
                // Maps the 0 to 1 parameter onto the -96 to 24 range and rounds it to one decimal
                // before formatting.
                float value = (float)Math.Round(MathUtility.Remap( reverbGain_.Value, 0, 1, -96f, 24f ),1);
                gain.FormatFromDataType( format, value );
                behaviour.ReverbGain = gain.String;
            };
            
            reverbGain_.ValueChanged += onGainChanged_;
            onGainChanged_.Invoke( );
        }

        public void Dispose ( ) {
            reverbGain_.ValueChanged -= onGainChanged_;
        }
    }
}
