/*
 * Updates surface cursors from trigger-stay and trigger-exit calls and from LateUpdate with a
 * plane distance, and can disable both cursors at once.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface ISurfaceCursor
    {
        void OnTriggerStay(Collider other);
        void OnTriggerExit(Collider other);
        void LateUpdate(float distanceToPlane);

        void DisableBothCursors();
    }
}
