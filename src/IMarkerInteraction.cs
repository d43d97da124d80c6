/*
 * Matches Unity's Update, trigger-stay and trigger-exit callbacks, and each trigger call takes the
 * other Collider.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IMarkerInteraction
    {
        void Update();
        void OnTriggerStay(Collider other);
        void OnTriggerExit(Collider other);
    }
}
