/*
 * Gathers the per-source display contracts, from solo and mute to the VU meter, level and effects
 * gains, into one disposable list item whose Id can be set but not read back.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface IGuiSourceListItemBehaviour : IDisposable, 
        ISoloBehaviour, 
        IMuteBehaviour,
        IVisibilityToggleBehaviour,
        IPositionTextBehaviour, 
        IAutomationModeTextBehaviour,
        ISourceNameBehaviour,
        ILevelTextBehaviour,
        ISpatializerIndicatorBehaviour,
        IVuMeterBehaviour,
        IRoomPresetTextBehaviour,
        ILevelBehaviour,
        IFxParameterSetBehaviour
    {
        string Id { set; }
    }
}
