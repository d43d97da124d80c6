/*
 * Combines a source list row's displays, from solo and mute to the VU meter and room preset text,
 * and adds its room preset list behaviour. Id and RoomPresetListActive are write-only. The row
 * raises parameterless events when its room preset button is clicked and when it is disabled.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface ISourceListItemBehaviour : IDisposable,
        ISoloBehaviour,
        IMuteBehaviour,
        IVisibilityToggleBehaviour,
        IPositionTextBehaviour,
        IAutomationModeTextBehaviour,
        ISourceNameBehaviour,
        ILevelTextBehaviour,
        ISpatializerIndicatorBehaviour,
        ISelectionBehaviour,
        IVuMeterBehaviour,
        IRoomPresetTextBehaviour,
        ILevelBehaviour
    {
        IRoomPresetListBehaviour RoomPresetList { get; }
        string Id { set; }
        bool RoomPresetListActive { set; }
        event Action RoomPresetButtonClicked;
        event Action Disabled;
    }
}
