using System;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for an iteractor, which can 
    /// attach/detach to/from (game) objects and process a certain input.
    /// </summary>
    public interface ITimelineInteractor
    {
        /// <summary>
        /// Attach the specified obj (game object) to the interactor.
        /// </summary>
        /// <param name="obj">Object.</param>
        void Attach(GameObject obj);

        /// <summary>
        /// Detach the specified obj (game object).
        /// </summary>
        /// <param name="obj">Object.</param>
        void Detach(GameObject obj);

        /// <summary>
        /// Process given this input position.
        /// </summary>
        /// <param name="position">Position.</param>
        void Process(Vector3 position);
    }
}
