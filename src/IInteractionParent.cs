/*
 * Lets nodes be attached as children and exposes one event per input that IInteractionNode
 * handles. There are 23 handlers and 23 events, matched one to one and named in the past tense.
 * AddChild and GetCurrentSelector both hand back an Action instead of a node, so callers hold
 * delegates rather than node references. The Guid gives the parent an identity, of the same type
 * that IExclusiveResource.Apply and Release take for a user.
 */
using System;

namespace TorlaNor
{
    public interface IInteractionParent
    {
        /// <summary>
        /// Whatever AddChild sets up, the caller keeps only the returned Action.
        /// </summary>
        Action AddChild(IInteractionNode node);
        /// <summary>
        /// Selected and Deselected are plain Action events, matching IInteractionNode's Select and
        /// Deselect, which take no InteractionInfo.
        /// </summary>
        event Action Selected;
        event Action Deselected;
        Guid Guid { get; }
        Action GetCurrentSelector();
        /// <summary>
        /// These events are Func delegates. When several handlers are subscribed, raising the event
        /// runs all of them, but only the last handler's Policy comes back, so the order of
        /// subscription decides the result.
        /// </summary>
        event Func<InteractionInfo, NodeTransition.Policy> EnteredRaycastHit;
        event Func<InteractionInfo, NodeTransition.Policy> ExitedRaycastHit;
        event Func<InteractionInfo, NodeTransition.Policy> EnteredCollider;
        event Func<InteractionInfo, NodeTransition.Policy> StayedCollider;
        event Func<InteractionInfo, NodeTransition.Policy> ExitedCollider;
        event Func<InteractionInfo, NodeTransition.Policy> GripContinuouslyPressed;
        event Func<InteractionInfo, NodeTransition.Policy> GripLateContinuouslyPressed;
        event Func<InteractionInfo, NodeTransition.Policy> GripUpPressed;
        event Func<InteractionInfo, NodeTransition.Policy> GripDownPressed;
        event Func<InteractionInfo, NodeTransition.Policy> TriggerContinuouslyPressed;
        event Func<InteractionInfo, NodeTransition.Policy> TriggerUpPressed;
        event Func<InteractionInfo, NodeTransition.Policy> TriggerDownPressed;
        event Func<InteractionInfo, NodeTransition.Policy> MenuContinuouslyPressed;
        event Func<InteractionInfo, NodeTransition.Policy> MenuUpPressed;
        event Func<InteractionInfo, NodeTransition.Policy> MenuDownPressed;
        event Func<InteractionInfo, NodeTransition.Policy> AnyTouchpadUpPressed;
        event Func<InteractionInfo, NodeTransition.Policy> BothTouchpadsDownPressed;
        event Func<InteractionInfo, NodeTransition.Policy> UpSelected;
        event Func<InteractionInfo, NodeTransition.Policy> DownSelected;
        event Func<InteractionInfo, NodeTransition.Policy> RightSelected;
        event Func<InteractionInfo, NodeTransition.Policy> LeftSelected;
        event Func<InteractionInfo, NodeTransition.Policy> AxisChanged;
        event Func<InteractionInfo, NodeTransition.Policy> TouchUpPressed;
    }
}
