/*
 * Lets plain classes such as DawConnectionRoutine run coroutines by passing ICoroutineStarter
 * calls on to this MonoBehaviour's own StartCoroutine and StopCoroutine.
 */
using System.Collections;
using UnityEngine;

namespace TorlaNor.Core
{
    public class CoroutineStarter : MonoBehaviour, ICoroutineStarter
    {
        Coroutine ICoroutineStarter.StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        void ICoroutineStarter.StopCoroutine(IEnumerator routine)
        {
            StopCoroutine(routine);
        }
    }
}
