/*
 * Shows the GameObject when given false and hides it when given true.
 */
using UnityEngine;

namespace TorlaNor
{
    public class ToggleReverseState : MonoBehaviour 
    {
        public void SetState(bool offState)
        {
            gameObject.SetActive (!offState);
        }
    }
}
