/*
 * Shows a channel fader's dB value as formatted text, reusing one GcFreeString buffer across
 * updates. The handler runs on DbValueChanged and once at construction, and Dispose unsubscribes
 * it.
 */
using System;

namespace TorlaNor.Core
{
    public class LevelTextPresenter : IDisposable
    {
        private readonly IFaderControl channelFader_;
        private readonly Action onGainChanged_;

        public LevelTextPresenter(IVirtualChannel channel, ILevelTextBehaviour behaviour, int textLength = 6, string format = "{0:0.0}")
        {
            channelFader_ = channel.Fader;
            GcFreeString gain = new GcFreeString(textLength);

            onGainChanged_ = () =>
            {
                // Rounded to one decimal first, e.g. -3.46 becomes -3.5, which matches the default
                // one-decimal format.
                float roundedGain = (float)Math.Round(channelFader_.dBValue, 1);
                gain.FormatFromDataType(format, roundedGain);
                behaviour.DbLevel = gain.String;
            };
            
            channelFader_.DbValueChanged += onGainChanged_;
            onGainChanged_();
        }

        public void Dispose()
        {
            channelFader_.DbValueChanged -= onGainChanged_;
        }
    }
}
