/*
 * While a left or right pointer stays inside this trigger, turns the object about the vertical
 * axis so its forward points away from the pointer.
 */
using UnityEngine;

namespace TorlaNor
{
    public class RotateTowards : MonoBehaviour
    {
        private void OnTriggerStay(Collider other)
        {
            if (!other.CompareTag("LeftPointer") && !other.CompareTag("RightPointer"))
            {
                return;
            }

            var lookPos = other.transform.position - transform.position;
            lookPos.y = 0;
            transform.rotation = Quaternion.LookRotation(-lookPos);
        }
    }
}
