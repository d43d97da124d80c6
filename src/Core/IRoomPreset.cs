using System;

namespace TorlaNor.Core 
{
    /// <summary>
    /// Interface serves as a meta description for a room preset.
    /// A Room preset abstracts from the workings of the room simulation which is eventually 
    /// responsible for the implementation of the room simulation that is used within
    /// the SpatCon.
    /// </summary>
    public interface IRoomPreset:IDisposable
    {
        /// <summary>
        /// Sets or retrieves the room preset ID.
        /// </summary>
        /// <value>The preset ID.</value>
        int PresetId { get; set;}

        /// <summary>
        /// Returns TRUE is room preset is supported for particular plugin, and FALSE for all others.
        /// </summary>
        /// <value><c>true</c> if is supported; otherwise, <c>false</c>.</value>
        bool IsSupported { get;}

        /// <summary>
        /// Occurs when room preset changed.
        /// </summary>
        event Action RoomPresetChanged;
    }
}
