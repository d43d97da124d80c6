using TorlaNor.Core;
using UnityEngine;
using UnityEngine.Assertions;

namespace TorlaNor
{
    /// <summary>
    /// This class holds a reference to the corresponding minimap source behaviour.
    /// </summary>
    public class MinimapSourceReferenceBehaviour : MonoBehaviour
    {
        /// <summary>
        /// This lets a collider hit on the source's object find the behaviour that owns it.
        /// </summary>
        [SerializeField] private MinimapSourceBehaviour behaviour;
        public IMinimapSourceBehaviour Behaviour => behaviour;
    }
}
