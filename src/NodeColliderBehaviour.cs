using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

namespace TorlaNor
{
    /// <summary>
    /// This class decides whether the collider behind the passed `IInteractionCollision` is one of the assigned nodeColliders.
    /// </summary>
    public class NodeColliderBehaviour : MonoBehaviour, INodeColliderBehaviour
    {
        [SerializeField] private Collider[] nodeColliders;

        /// <summary>
        /// Matching is by the tag of each node collider, so any collider that shares one of those
        /// tags counts too. An empty array always gives false.
        /// </summary>
        public bool Contains(IInteractionCollision interactionCollision)
        {
            return nodeColliders.Any(nodeCollider => interactionCollision.IsCollider(nodeCollider.gameObject.tag));
        }
    }
}
