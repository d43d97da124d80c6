/*
 * Takes the reverb gain as display text through a write-only string property.
 */
namespace TorlaNor
{
    public interface IReverbGainTextBehaviour
    {
        string ReverbGain { set; }

    }
}
