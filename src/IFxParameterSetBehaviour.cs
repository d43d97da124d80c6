/*
 * Groups three gain text behaviours, for direct, reflection and reverb gain, as read-only
 * properties of one effects parameter set.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public interface IFxParameterSetBehaviour
    {
        IGainTextBehaviour DirectGain { get; }
        IGainTextBehaviour ReflectionGain { get; }
        IGainTextBehaviour ReverbGain { get; }

    }
}
