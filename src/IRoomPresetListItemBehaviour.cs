/*
 * Sets a preset's name and highlight through write-only properties, and raises PresetSelected with
 * no id, while the list's event carries an int.
 */
using System;

namespace TorlaNor
{
    public interface IRoomPresetListItemBehaviour
    {
        string PresetName { set; }
        bool ActiveHighlight { set; }
        event Action PresetSelected;
    }

}
