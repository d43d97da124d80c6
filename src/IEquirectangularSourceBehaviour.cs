/*
 * Combines the display contracts of one source in the equirectangular view, from solo and mute to
 * level and room preset text, into one disposable type whose Id can be set but not read back.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface IEquirectangularSourceBehaviour : IDisposable,
        ISpatializerIndicatorBehaviour,
        IVisibilityToggleBehaviour,
        ISourceNameBehaviour,
        IPositionTextBehaviour,
        IAutomationModeTextBehaviour,
        IRoomPresetTextBehaviour,
        ILevelTextBehaviour,
        ISoloBehaviour,
        IMuteBehaviour
    {
        string Id { set; }
        EquirectangularInteractionBehaviour InteractionBehaviour { get; }
    }
}
