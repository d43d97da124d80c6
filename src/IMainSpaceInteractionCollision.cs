/*
 * Adds to collision matching a Call method, which takes a node handler together with the
 * InteractionInfo to pass to it.
 */
using System;

namespace TorlaNor
{
    public interface IMainSpaceInteractionCollision : IInteractionCollision
    {
        void Call(Func<InteractionInfo, NodeTransition.Policy> func, InteractionInfo interactionInfo);
    }
}
