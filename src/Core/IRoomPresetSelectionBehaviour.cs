namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a room preset element.
    /// </summary>
    public interface IRoomPresetSelectionBehaviour{
        /// <summary>
        /// Null means no preset is selected.
        /// </summary>
        int? RoomPreset { set;}
    }
}
