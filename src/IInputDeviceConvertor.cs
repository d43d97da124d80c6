/*
 * Mirrors Unity's Update and LateUpdate and its trigger-enter, trigger-stay and trigger-exit
 * callbacks, and each trigger method takes the Collider involved.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IInputDeviceConvertor
    {
        void Update();
        void LateUpdate();

        void OnTriggerEnter(Collider collider);
        void OnTriggerStay(Collider collider);
        void OnTriggerExit(Collider collider);
    }
}
