using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a solo behaviour.
    /// A Solo Behaviour is the concrete implementation of a Solo feature within the 
    /// VR session system.
    /// </summary>
    public interface ISoloBehaviour
    {
        /// <summary>
        /// Setting Solo updates the view; SoloChanged reports a change made by the user.
        /// </summary>
        bool Solo { get; set;}

        event Action SoloChanged;
    }
}
