/*
 * Creates source list items and raises three bool events for the visibility, solo and mute of all
 * sources, as the GUI source list does.
 */
using System;

namespace TorlaNor
{
    public interface ISourceListBehaviour
    {
        ISourceListItemBehaviour CreateNewItem();

        event Action<bool> SetAllSourcesVisible;
        event Action<bool> SetAllSourcesSolo;
        event Action<bool> SetAllSourcesMute;
    }
}
