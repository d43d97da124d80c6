using System;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a behaviour that handles events between core layer and the real time
    /// engine (unity).
    /// </summary>
    public interface IBehaviour:IDisposable
    {
        /// <summary>
        /// Lower-case name matches Unity's Component.gameObject, so a MonoBehaviour can implement
        /// this without extra code.
        /// </summary>
        GameObject gameObject { get;}
    }
}
