/*
 * Exposes the tree's top node and a parameterless call that attaches the interaction spaces.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IInteractionTree
    {
        void AttachInteractionSpaces();
        IInteractionNode TopNode { get; }

    }
}
