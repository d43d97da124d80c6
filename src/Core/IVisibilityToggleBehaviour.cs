using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a visibility toggle behaviour.
    /// A visibility toggle is the concrete implementation of a visibilty toggle feature.
    /// A visibility is based on the state of an audio ssource that is labelled as visible
    /// or not visible. The application also uses this to decide if an audio source could 
    /// be used for rendering the assets within the environment.
    /// </summary>
    public interface IVisibilityToggleBehaviour
    {
        /// <summary>
        /// The user toggles visibility through this behaviour.
        /// </summary>
        bool IsVisible { get; set;}

        /// <summary>
        /// Turns the visibility toggle interaction on or off.
        /// </summary>
        bool VisibilityToggleEnabled { set;}

        /// <summary>
        /// Write-only; decides whether sources of the Foreign plugin type are shown.
        /// </summary>
        bool ShowForeignSources { set;}

        event Action VisibilityChanged;
    }
}
