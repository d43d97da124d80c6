/*
 * Reports whether a node's collider contains a given interaction collision.
 */
namespace TorlaNor
{
    public interface INodeColliderBehaviour
    {
        bool Contains(IInteractionCollision interactionCollision);
    }
}
