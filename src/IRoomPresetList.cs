/*
 * Opens and closes the preset list and highlights a preset by id. It raises events on opening and
 * on closing, and passes the int id of a selected preset.
 */
using System;

namespace TorlaNor
{
    public interface IRoomPresetList
    {
        bool IsActive { get; }
        void Open();
        void Close();
        void HighlightPreset(int presetId);
        event Action Opened;
        event Action Closed;
        event Action<int> PresetSelected;
    }
}
