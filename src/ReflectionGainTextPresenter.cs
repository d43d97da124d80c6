/*
 * Shows a channel's reflection gain as text. The text is refreshed on every value change and once
 * at construction, and Dispose removes the handler.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor {
    public class ReflectionGainTextPresenter : IDisposable {
        private readonly IVirtualParameter reflectionGain_;
        private readonly Action onGainChanged_;

        public ReflectionGainTextPresenter ( IVirtualChannel channel, IReflectionGainTextBehaviour behaviour, int textLength = 6, string format = "{0:0.0}" ) {
            reflectionGain_ = channel.ReflectionGain;
            // One string buffer of textLength characters is reused for every update.
            var gain = new GcFreeString( textLength );

            onGainChanged_ = ( ) => {
                // The stored value is remapped from the 0 to 1 range to the -96 to 24 range,
                // rounded to one decimal, and then formatted with the given pattern.
                float value = (float)Math.Round(MathUtility.Remap( reflectionGain_.Value, 0, 1, -96f, 24f ),1);
                gain.FormatFromDataType( format, value );
                behaviour.ReflectionGain = gain.String;
            };
            
            reflectionGain_.ValueChanged += onGainChanged_;
            onGainChanged_.Invoke( );
        }

        public void Dispose ( ) {
            reflectionGain_.ValueChanged -= onGainChanged_;
        }
    }
}
