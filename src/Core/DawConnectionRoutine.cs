/*
 * Keeps a connection heartbeat going. The constructor gets an integer OSC control from the
 * factory, and StartRoutine launches an endless coroutine on the given starter that sends the
 * value 1 through that control every 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

namespace TorlaNor.Core
{
    public class DawConnectionRoutine
    {
        private const float CONNECTION_UPDATE_TIME_IN_SECONDS = 1.5f;
        private const int CONNECTION_TRUE = 1;
        private readonly ICoroutineStarter monoBehaviour_;
        private readonly IOscControl<int> oscControl_;

        public DawConnectionRoutine(ICoroutineStarter monoBehaviourRoutineStarter
            , IOscComponentFactory oscComponentFactory)
        {
            monoBehaviour_ = monoBehaviourRoutineStarter;
            oscControl_ = oscComponentFactory.CreateDawConnectionControl();
        }

        /// <summary>
        /// Each call starts a separate loop, so calling it twice doubles the send rate.
        /// </summary>
        public void StartRoutine()
        {
            monoBehaviour_.StartCoroutine(ConnectionRoutine());
        }

        private IEnumerator ConnectionRoutine()
        {
            // One WaitForSeconds is created and reused on every pass instead of allocating a new
            // one per loop.
            var waiter = new WaitForSeconds(CONNECTION_UPDATE_TIME_IN_SECONDS);
            while (true)
            {
                //sends a daw connection packet to the Host to check whether SC is alive
                oscControl_.SendValue(CONNECTION_TRUE);
                yield return waiter;
            }
        }
    }
}
