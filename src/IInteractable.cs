/*
 * Lets any interactable hook itself under an IInteractionParent through one AttachTo call.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IInteractable
    {
        void AttachTo(IInteractionParent parent);
    }
}
