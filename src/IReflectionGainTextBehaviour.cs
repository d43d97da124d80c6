/*
 * Takes the reflection gain as display text through a write-only string property.
 */
namespace TorlaNor
{
    public interface IReflectionGainTextBehaviour
    {
        string ReflectionGain { set; }

    }
}
