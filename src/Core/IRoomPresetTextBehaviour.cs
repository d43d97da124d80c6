namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a room preset text 
    /// control element.
    /// </summary>
    public interface IRoomPresetTextBehaviour
    {
        /// <summary>
        /// Preset name as it should be displayed.
        /// </summary>
        string RoomPresetText { set;}
    }
}
