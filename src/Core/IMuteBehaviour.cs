using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a mute behaviour.
    /// A Mute Behaviour is the concrete implementation of a Mute feature within the 
    /// VR session system.
    /// </summary>
    public interface IMuteBehaviour
    {
        /// <summary>
        /// Setting Mute updates the view; MuteChanged reports a change made by the user.
        /// </summary>
        bool Mute { get; set;}

        event Action MuteChanged;
    }
}
