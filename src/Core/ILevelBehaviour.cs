using System;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a level behaviour as in controlling 
    /// the gain of an audio signal. This is in respect to the source track within a virtual audio 
    /// environment.
    /// </summary>
    public interface ILevelBehaviour
    {
        /// <summary>
        /// Sets or gets the current level, an arbitrary value that can be represented in gain        
        /// </summary>
        /// <value>The level.</value>
        float Level { set; get; }

        /// <summary>
        /// Indicates if this level behaviour is currently in leveling mode or not.
        /// </summary>
        /// <value><c>true</c> is leveling; otherwise, <c>false</c>.</value>
        bool IsLeveling { get; set;}

        /// <summary>
        /// Occurs when level was changed.
        /// </summary>
        event Action LevelChanged;

        /// <summary>
        /// Occurs when level was touched.
        /// </summary>
        event Action LevelTouched;

        /// <summary>
        /// Occurs when level was released.
        /// </summary>
        event Action LevelReleased;

        /// <summary>
        /// Raised when the user asks for the level to be reset, separate from LevelChanged.
        /// </summary>
        event Action LevelReset;
    }
}
