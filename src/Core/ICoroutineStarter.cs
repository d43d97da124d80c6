using System.Collections;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description of a certain coroutine handler.
    /// </summary>
    public interface ICoroutineStarter
    {
        /// <summary>
        /// Start an iteration function (a.k.a. coroutine) on a given game object.
        /// </summary>
        /// <param name="routine">Routine to run.</param>
        Coroutine StartCoroutine(IEnumerator routine);

        /// <summary>
        /// Stop the execution of a certain coroutine.
        /// </summary>
        /// <param name="routine">The particular coroutine.</param>
        void StopCoroutine(IEnumerator routine);
    }
}
