/*
 * Disposes a source list item and exposes its room preset list.
 */
using System;

namespace TorlaNor
{

    public interface ISourceListItem : IDisposable
    {
        IRoomPresetList RoomPresetList { get; }
    }
}
