/*
 * Sends a connect message through the adapter every 1.5 seconds while a coroutine runs, but only
 * on passes where the settings' SendHeadRotationRalvaRa is true. StartRoutine sets the running
 * flag and starts a new coroutine on the coroutine starter. EndRoutine clears the flag and stops
 * the stored coroutine.
 */
using System.Collections;
using UnityEngine;

namespace TorlaNor.Core
{
    public class VstConnectionRoutine
    {
        private bool routineIsRunning_;
        private IEnumerator routine_;
        private const float CONNECTION_UPDATE_TIME_IN_SECONDS = 1.5f;
        private readonly ISpatConAdapterInterface spatConAdapterInterface_;
        private readonly ICoroutineStarter monoBehaviour_;
        private readonly IHeadRotationSettings headRotationSettings_;

        public VstConnectionRoutine(ISpatConAdapterInterface spatConAdapterInterface,
            ICoroutineStarter monoBehaviourRoutineStarter,
            IHeadRotationSettings headRotationSettings)
        {
            spatConAdapterInterface_ = spatConAdapterInterface;
            monoBehaviour_ = monoBehaviourRoutineStarter;
            headRotationSettings_ = headRotationSettings;
        }

        public void StartRoutine()
        {
            routineIsRunning_ = true;
            // Only the latest coroutine is kept, so EndRoutine stops that one.
            routine_ = VstConnectionCoroutine();
            monoBehaviour_.StartCoroutine(routine_);
        }

        public void EndRoutine()
        {
            // The loop is stopped at once, so a start right after runs only the new one.
            routineIsRunning_ = false;
            monoBehaviour_.StopCoroutine(routine_);
        }

        private IEnumerator VstConnectionCoroutine()
        {
            while (routineIsRunning_)
            {
                // Checked on every pass, so changing the setting takes effect at the next interval
                // without restarting the routine.
                if (headRotationSettings_.SendHeadRotationRalvaRa)
                {
                    spatConAdapterInterface_.SendConnect();
                }
                yield return new WaitForSeconds(CONNECTION_UPDATE_TIME_IN_SECONDS);
            }
        }
    }
}
