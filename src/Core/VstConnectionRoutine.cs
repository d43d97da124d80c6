using System.Collections;
using UnityEngine;

namespace TorlaNor.Core
{
    /// <summary>
    /// While running, sends a connect signal every 1.5 seconds, but only when head rotation sending
    /// is enabled.
    /// </summary>
    public class VstConnectionRoutine
    {
        private bool routineIsRunning_;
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
            // The flag is set before the coroutine starts so that its first loop check passes.
            // Calling this twice starts a second loop.
            routineIsRunning_ = true;
            monoBehaviour_.StartCoroutine(VstConnectionCoroutine());
        }

        public void EndRoutine()
        {
            // The loop stops only at its next check, which may be up to 1.5 seconds later.
            routineIsRunning_ = false;
        }

        private IEnumerator VstConnectionCoroutine()
        {
            while (routineIsRunning_)
            {
                if (headRotationSettings_.SendHeadRotationRalvaRa)
                {
                    spatConAdapterInterface_.SendConnect();
                }
                // The wait is outside the if, so the loop keeps polling even while sending is
                // disabled.
                yield return new WaitForSeconds(CONNECTION_UPDATE_TIME_IN_SECONDS);
            }
        }
    }
}
