/*
 * Defines a node in the interaction tree that reacts to raycasts, collider contact, button
 * presses, touchpad selection and axis changes. Every handler takes an InteractionInfo and returns
 * a NodeTransition.Policy, so each input yields a policy value for the caller to act on. As an
 * IInteractionParent, a node can also hold child nodes and exposes the same inputs as events.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IInteractionNode : IInteractionParent
    {
        /// <summary>
        /// Raycast handling comes as an enter and exit pair; collider handling adds StayCollider
        /// between its enter and exit.
        /// </summary>
        NodeTransition.Policy EnterRaycastHit(InteractionInfo interactionInfo);
        NodeTransition.Policy ExitRaycastHit(InteractionInfo interactionInfo);
        NodeTransition.Policy EnterCollider(InteractionInfo interactionInfo);
        NodeTransition.Policy StayCollider(InteractionInfo interactionInfo);
        NodeTransition.Policy ExitCollider(InteractionInfo interactionInfo);
        /// <summary>
        /// Only the grip has a late variant of its continuous press; the trigger and menu button
        /// have just the ordinary one.
        /// </summary>
        NodeTransition.Policy GripContinuouslyPress(InteractionInfo interactionInfo);
        NodeTransition.Policy GripLateContinuouslyPress(InteractionInfo interactionInfo);
        NodeTransition.Policy GripUpPress(InteractionInfo interactionInfo);
        NodeTransition.Policy GripDownPress(InteractionInfo interactionInfo);
        NodeTransition.Policy TriggerContinuouslyPress(InteractionInfo interactionInfo);
        NodeTransition.Policy TriggerUpPress(InteractionInfo interactionInfo);
        NodeTransition.Policy TriggerDownPress(InteractionInfo interactionInfo);
        NodeTransition.Policy MenuContinuouslyPress(InteractionInfo interactionInfo);
        NodeTransition.Policy MenuUpPress(InteractionInfo interactionInfo);
        NodeTransition.Policy MenuDownPress(InteractionInfo interactionInfo);
        /// <summary>
        /// The touchpad handlers are combined rather than per hand: any touchpad released, or both
        /// pressed down together.
        /// </summary>
        NodeTransition.Policy AnyTouchpadUpPress(InteractionInfo interactionInfo);
        NodeTransition.Policy BothTouchpadsDownPress(InteractionInfo interactionInfo);
        /// <summary>
        /// The four directional selects, AxisChange and TouchUpPress follow, and each still takes
        /// the same InteractionInfo.
        /// </summary>
        NodeTransition.Policy UpSelect(InteractionInfo interactionInfo);
        NodeTransition.Policy DownSelect(InteractionInfo interactionInfo);
        NodeTransition.Policy RightSelect(InteractionInfo interactionInfo);
        NodeTransition.Policy LeftSelect(InteractionInfo interactionInfo);
        NodeTransition.Policy AxisChange(InteractionInfo interactionInfo);
        NodeTransition.Policy TouchUpPress(InteractionInfo interactionInfo);

        /// <summary>
        /// Select and Deselect take no InteractionInfo and return no policy, unlike every handler
        /// above.
        /// </summary>
        void Select();
        void Deselect();
    }
}
