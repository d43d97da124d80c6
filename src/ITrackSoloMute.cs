using System;

namespace TorlaNor
{
    /// <summary>
    /// This interface serves a meta description for a toggle behaviour of solo & mute feature of 
    /// a certain audio channel or audio track.
    /// </summary>
    public interface ITrackSoloMute
    {
        /// <summary>
        /// Toggles the state of the solo feature.
        /// </summary>
        void ToggleSolo();

        /// <summary>
        /// Sets the solo toggle state manually.
        /// </summary>
        /// <param name="isSolo">If set to <c>true</c> is solo.</param>
        void SetSoloToggle(bool isSolo);

        /// <summary>
        /// Toggles the state of the mute feature..
        /// </summary>
        void ToggleMute();

        /// <summary>
        /// Sets the mute toggle state manually.
        /// </summary>
        /// <param name="isMuted">If set to <c>true</c> is muted.</param>
        void SetMuteToggle(bool isMuted);

        /// <summary>
        /// This event is called when the solo mode gets toggled.
        /// </summary>
        event Action<bool> ToggledSolo;

        /// <summary>
        /// This event is called when the mute mode gets toggled.
        /// </summary>
        event Action<bool> ToggledMute;
    }
}
