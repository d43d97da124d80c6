/*
 * Creates list items on demand and raises three Action<bool> events, each carrying one flag, for
 * the visibility, solo and mute of all sources.
 */
using System;

namespace TorlaNor
{
    public interface IGuiSourceListBehaviour
    {
        IGuiSourceListItemBehaviour CreateNewItem();

        event Action<bool> SetAllSourcesVisible;
        event Action<bool> SetAllSourcesSolo;
        event Action<bool> SetAllSourcesMute;
    }
}
