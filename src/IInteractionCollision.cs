/*
 * Answers whether a collision matches, either by a tag string or by an object of any type.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IInteractionCollision
    {
        bool IsCollider(string tag);
        bool IsCollider(System.Object obj);
    }
}
