/*
 * Exposes an inspector-assigned MainSpaceSourceBehaviour read-only through
 * IMainSpaceSourceBehaviour, so other code can reach the source from this object.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MainSpaceSourceReference : MonoBehaviour
    {
        [SerializeField]
        private MainSpaceSourceBehaviour behaviour;

        public IMainSpaceSourceBehaviour Behaviour
        {
            get
            {
                return behaviour;
            }
        }
    }
}
