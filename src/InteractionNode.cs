/*
 * Routes controller input events down a tree of interaction nodes and lets handlers hold off
 * changes to which child is selected. Each InteractionNode keeps one handler list per event kind.
 * A dispatch method such as EnterCollider first forwards the event to the currently selected
 * child, then runs its own handlers. It folds every returned Policy into one with
 * NodeTransition.Resolve, feeds that result to its TransitionSequencer and returns it to the
 * caller. Child selection always goes through the sequencer, so a selector run while a Block is
 * outstanding waits for the matching Release.
 */
using System.Collections;
using System.Collections.Generic;
using TorlaNor;
using UnityEngine;
using UnityEngine.Events;

namespace TorlaNor
{
    /// <summary>
    /// Acts both as a node that receives dispatched input and as a parent with at most one selected
    /// child at a time. It keeps no list of children; it only knows them through the selector
    /// closures that AddChild hands out.
    /// </summary>
    public class InteractionNode : IInteractionNode, IInteractionParent
    {
        /// <summary>
        /// Handlers for raycast-enter events, run in subscription order after the selected child
        /// has seen the event. Every list down to anyTouchpadUpPressed_ follows this pattern: one
        /// readonly list per event kind, filled and emptied only by the matching event accessor.
        /// </summary>
        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            enteredRaycastHit_ =
                new List<System.Func<InteractionInfo, NodeTransition.Policy>
                >();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>> exitedRaycastHit_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>> enteredCollider_ =
                new List<System.Func<InteractionInfo, NodeTransition.Policy>
                >();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>> stayedCollider_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>> exitedCollider_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            gripContinuouslyPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            gripLateContinuouslyPressed_ =
                new List<System.Func<InteractionInfo, NodeTransition.Policy>
                >();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            gripUpPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            gripDownPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            triggerContinuouslyPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            triggerUpPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            triggerDownPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            menuContinuouslyPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            menuUpPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            menuDownPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            bothTouchpadDownPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            upSelected_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            downSelected_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            rightSelected_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            leftSelected_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            axisChanged_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            touchUpPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        private readonly
            List<System.Func<InteractionInfo, NodeTransition.Policy>>
            anyTouchpadUpPressed_ =
                new
                    List<System.Func<InteractionInfo, NodeTransition.Policy>>();

        /// <summary>
        /// Handlers that return nothing, run by Select and Deselect. A parent's SelectNode calls
        /// those two when it switches to or away from this node.
        /// </summary>
        private readonly List<System.Action> selected_ = new List<System.Action>();
        private readonly List<System.Action> deselected_ = new List<System.Action>();

        /// <summary>
        /// Null until the first selector runs, and assigned only in SelectNode. Every dispatch
        /// method forwards to this child before running local handlers.
        /// </summary>
        private IInteractionNode currentChild_;
        /// <summary>
        /// Holds back selection changes while this node's dispatched results have left a Block
        /// outstanding.
        /// </summary>
        private readonly TransitionSequencer transitionSequencer_;
        /// <summary>
        /// Set by ResolveEvent when a handler first returns Block and cleared by the next Release.
        /// One flag covers all event kinds, so a Block returned by a trigger handler can be ended
        /// by a Release from a grip handler.
        /// </summary>
        private bool isBlocking_;

        /// <summary>
        /// Each node gets its own sequencer and a fresh random Guid. It starts with no selected
        /// child.
        /// </summary>
        public InteractionNode()
        {
            transitionSequencer_ = new TransitionSequencer();

            Guid = System.Guid.NewGuid();
        }

        /// <summary>
        /// Returns an action that asks this node to select the given child. Because the node keeps
        /// no list of children, the caller must hold on to the returned selector to switch to that
        /// child later.
        /// </summary>
        public System.Action AddChild(IInteractionNode node)
        {
            System.Action selector = () => transitionSequencer_
                .Sequence(() => SelectNode(node));

            // The first child added is selected at once. If the sequencer is blocked at that
            // moment, the selection is only queued and currentChild_ stays null. A second AddChild
            // before the Release then runs this branch again and replaces the queued selection
            // with its own.
            if (currentChild_ == null)
                selector.Invoke();

            return selector;
        }

        /// <summary>
        /// Captures the child selected at the time of this call, not when the returned action runs.
        /// Invoking the action later returns the node to that child through the sequencer, undoing
        /// any switch made in between.
        /// </summary>
        public System.Action GetCurrentSelector()
        {
            // Copied into a local so the closure keeps this child even after currentChild_
            // changes.
            IInteractionNode currentChild = currentChild_;
            return () =>
            {
                transitionSequencer_
                    .Sequence(() => SelectNode(currentChild));
            };
        }

        /// <summary>
        /// Assigned once per instance in the constructor from System.Guid.NewGuid.
        /// </summary>
        public System.Guid Guid { get; private set; }

        /// <summary>
        /// Custom accessors keep handlers in a list instead of a multicast delegate, so CallResolve
        /// can read each handler's Policy separately; a multicast invocation would yield only the
        /// last return value. Adding the same handler twice makes it run twice, and remove drops
        /// only the first match.
        /// </summary>
        public event System.Func<InteractionInfo, NodeTransition.Policy>
            EnteredRaycastHit
        {
            add => enteredRaycastHit_.Add(value);
            remove => enteredRaycastHit_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            ExitedRaycastHit
        {
            add => exitedRaycastHit_.Add(value);
            remove => exitedRaycastHit_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            EnteredCollider
        {
            add => enteredCollider_.Add(value);
            remove => enteredCollider_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            StayedCollider
        {
            add => stayedCollider_.Add(value);
            remove => stayedCollider_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            ExitedCollider
        {
            add => exitedCollider_.Add(value);
            remove => exitedCollider_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            GripContinuouslyPressed
        {
            add => gripContinuouslyPressed_.Add(value);
            remove => gripContinuouslyPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            GripLateContinuouslyPressed
        {
            add => gripLateContinuouslyPressed_.Add(value);
            remove => gripLateContinuouslyPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            GripUpPressed
        {
            add => gripUpPressed_.Add(value);
            remove => gripUpPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            GripDownPressed
        {
            add => gripDownPressed_.Add(value);
            remove => gripDownPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            TriggerContinuouslyPressed
        {
            add => triggerContinuouslyPressed_.Add(value);
            remove => triggerContinuouslyPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            TriggerUpPressed
        {
            add => triggerUpPressed_.Add(value);
            remove => triggerUpPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            TriggerDownPressed
        {
            add => triggerDownPressed_.Add(value);
            remove => triggerDownPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            MenuContinuouslyPressed
        {
            add => menuContinuouslyPressed_.Add(value);
            remove => menuContinuouslyPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            MenuUpPressed
        {
            add => menuUpPressed_.Add(value);
            remove => menuUpPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            MenuDownPressed
        {
            add => menuDownPressed_.Add(value);
            remove => menuDownPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            BothTouchpadsDownPressed
        {
            add => bothTouchpadDownPressed_.Add(value);
            remove => bothTouchpadDownPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            UpSelected
        {
            add => upSelected_.Add(value);
            remove => upSelected_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            DownSelected
        {
            add => downSelected_.Add(value);
            remove => downSelected_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            RightSelected
        {
            add => rightSelected_.Add(value);
            remove => rightSelected_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            LeftSelected
        {
            add => leftSelected_.Add(value);
            remove => leftSelected_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            AxisChanged
        {
            add => axisChanged_.Add(value);
            remove => axisChanged_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            TouchUpPressed
        {
            add => touchUpPressed_.Add(value);
            remove => touchUpPressed_.Remove(value);
        }

        public event System.Func<InteractionInfo, NodeTransition.Policy>
            AnyTouchpadUpPressed
        {
            add => anyTouchpadUpPressed_.Add(value);
            remove => anyTouchpadUpPressed_.Remove(value);
        }

        /// <summary>
        /// Same list pattern as the input events, but these handlers take no argument and return
        /// nothing.
        /// </summary>
        public event System.Action Selected
        {
            add => selected_.Add(value);
            remove => selected_.Remove(value);
        }

        public event System.Action Deselected
        {
            add => deselected_.Add(value);
            remove => deselected_.Remove(value);
        }

        /// <summary>
        /// Every dispatch method below has this shape. It picks the selected child's matching
        /// method, or the static Pass when there is no child, then lets CallResolve run the child
        /// before this node's handlers. A deeper node's policy therefore becomes part of what this
        /// node applies to its own sequencer.
        /// </summary>
        public NodeTransition.Policy EnterRaycastHit(
            InteractionInfo interactionInfo)
        {
            // With no child, Pass gives CallResolve a neutral starting policy, so the local
            // handlers still run.
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null ? Pass : currentChild_.EnterRaycastHit;

            return CallResolve(enteredRaycastHit_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy ExitRaycastHit(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null ? Pass : currentChild_.ExitRaycastHit;

            return CallResolve(exitedRaycastHit_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy EnterCollider(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.EnterCollider;

            return CallResolve(enteredCollider_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy StayCollider(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.StayCollider;

            return CallResolve(stayedCollider_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy ExitCollider(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.ExitCollider;

            return CallResolve(exitedCollider_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy GripContinuouslyPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.GripContinuouslyPress;

            return CallResolve(gripContinuouslyPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy GripLateContinuouslyPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.GripLateContinuouslyPress;

            return CallResolve(gripLateContinuouslyPressed_, childFunction,
                interactionInfo);
        }

        public NodeTransition.Policy GripUpPress(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.GripUpPress;

            return CallResolve(gripUpPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy GripDownPress(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.GripDownPress;

            return CallResolve(gripDownPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy TriggerContinuouslyPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.TriggerContinuouslyPress;

            return CallResolve(triggerContinuouslyPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy TriggerUpPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.TriggerUpPress;

            return CallResolve(triggerUpPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy TriggerDownPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.TriggerDownPress;

            return CallResolve(triggerDownPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy MenuContinuouslyPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.MenuContinuouslyPress;

            return CallResolve(menuContinuouslyPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy MenuUpPress(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.MenuUpPress;

            return CallResolve(menuUpPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy MenuDownPress(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.MenuDownPress;

            return CallResolve(menuDownPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy AnyTouchpadUpPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.AnyTouchpadUpPress;

            return CallResolve(anyTouchpadUpPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy BothTouchpadsDownPress(
            InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.BothTouchpadsDownPress;

            return CallResolve(bothTouchpadDownPressed_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy UpSelect(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.UpSelect;

            return CallResolve(upSelected_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy DownSelect(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.DownSelect;

            return CallResolve(downSelected_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy RightSelect(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.RightSelect;

            return CallResolve(rightSelected_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy LeftSelect(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.LeftSelect;

            return CallResolve(leftSelected_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy AxisChange(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.AxisChange;

            return CallResolve(axisChanged_, childFunction, interactionInfo);
        }

        public NodeTransition.Policy TouchUpPress(InteractionInfo interactionInfo)
        {
            System.Func<InteractionInfo, NodeTransition.Policy>
                childFunction = currentChild_ == null
                    ? Pass
                    : currentChild_.TouchUpPress;

            return CallResolve(touchUpPressed_, childFunction, interactionInfo);
        }

        /// <summary>
        /// Runs Selected handlers in subscription order. If a handler subscribes or unsubscribes
        /// Selected while this loop runs, the List enumerator throws InvalidOperationException. The
        /// same holds for every handler list enumerated in this class.
        /// </summary>
        public void Select()
        {
            foreach (System.Action action in selected_)
            {
                action.Invoke();
            }
        }

        /// <summary>
        /// SelectNode calls this on the outgoing child before calling Select on the incoming one,
        /// so the old node is notified first.
        /// </summary>
        public void Deselect()
        {
            foreach (System.Action action in deselected_)
            {
                action.Invoke();
            }
        }

        /// <summary>
        /// Reached only through the sequencer, either at once or deferred until the block count
        /// returns to 0.
        /// </summary>
        private void SelectNode(IInteractionNode node)
        {
            // Selecting the current child again is a no-op, so neither Deselect nor Select fires.
            // This is why a GetCurrentSelector action does nothing when no switch happened in
            // between.
            if (currentChild_ == node)
                return;

            // Null-conditional because the first selection has no previous child to deselect.
            currentChild_?.Deselect();

            currentChild_ = node;
            currentChild_.Select();
        }

        /// <summary>
        /// Turns a handler's raw policy into an edge. Only the first Block from a clear state and
        /// the first Release after a Block get through; everything else becomes Pass. Example: a
        /// handler returning Block on three calls, then Release, yields Block, Pass, Pass, Release.
        /// The sequencer count then goes 1, 1, 1, 0 instead of climbing to 3.
        /// </summary>
        private NodeTransition.Policy ResolveEvent(NodeTransition.Policy policy)
        {
            if (!isBlocking_ && policy == NodeTransition.Policy.Block)
            {
                isBlocking_ = true;

                return NodeTransition.Policy.Block;
            }

            // Only a Release that follows a Block reaches the sequencer from a handler.
            if (isBlocking_ && policy == NodeTransition.Policy.Release)
            {
                isBlocking_ = false;

                return NodeTransition.Policy.Release;
            }

            // interrupt
            if (isBlocking_ && policy == NodeTransition.Policy.Block)
                return NodeTransition.Policy.Pass;

            // A Pass, or a Release with no Block outstanding, ends here.
            return NodeTransition.Policy.Pass;
        }

        /// <summary>
        /// Runs the child first, then local handlers in subscription order. Each handler's result
        /// passes through ResolveEvent and is folded left into the running policy with
        /// NodeTransition.Resolve. Example: the child returns Block and one handler returns Release
        /// while isBlocking_ is set; Resolve(Block, Release) gives Pass, so the sequencer is
        /// untouched and Pass goes up. When the caller is a parent InteractionNode, the returned
        /// result also feeds that parent's own sequencer.
        /// </summary>
        private NodeTransition.Policy CallResolve(
            IEnumerable<System.Func<InteractionInfo, NodeTransition.Policy>>
                eventList,
            System.Func<InteractionInfo, NodeTransition.Policy> childFunction,
            InteractionInfo interactionInfo)
        {
            // The child's policy is used as is, not passed through this node's ResolveEvent, so
            // isBlocking_ does not filter its Block or Release.
            NodeTransition.Policy
                policy = childFunction.Invoke(interactionInfo);

            foreach (System.Func<InteractionInfo, NodeTransition.Policy> action
                in eventList)
            {
                policy = NodeTransition.Resolve(policy,
                    ResolveEvent(action.Invoke(interactionInfo)));
            }

            // Applied only after all handlers have run. A selector invoked by a handler during
            // this dispatch sees the block count from before this call. If that count was 0, the
            // switch happens at once even when this dispatch ends in Block.
            transitionSequencer_.Apply(policy);

            return policy;
        }


        /// <summary>
        /// Matches the handler signature so it can serve as the child function when there is no
        /// child; it ignores its argument.
        /// </summary>
        private static NodeTransition.Policy Pass(
            InteractionInfo interactionInfo)
        {
            return NodeTransition.Policy.Pass;
        }

        /// <summary>
        /// Holds at most one pending selection and a count of outstanding Blocks. While the count
        /// is above zero, only the most recent Sequence call survives. Example: Block, Block,
        /// Sequence(A), Sequence(B), Release, Release runs B once, when the count reaches 0, and A
        /// never runs.
        /// </summary>
        private class TransitionSequencer
        {
            /// <summary>
            /// Blocks applied minus Releases applied, clamped so it never goes below 0.
            /// </summary>
            private int blockCount_;
            /// <summary>
            /// The pending selection; null whenever nothing is waiting.
            /// </summary>
            private System.Action action_;

            /// <summary>
            /// Runs the action now if nothing blocks; otherwise it overwrites any earlier pending
            /// action.
            /// </summary>
            public void Sequence(System.Action action)
            {
                if (blockCount_ > 0)
                    action_ = action;
                else
                    action.Invoke();
            }

            public void Apply(NodeTransition.Policy policy)
            {
                switch (policy)
                {
                    case NodeTransition.Policy.Block:
                        // Starting a fresh block from count 0 discards whatever was pending.
                        if (blockCount_ == 0)
                            action_ = null;

                        ++blockCount_;

                        break;
                    case NodeTransition.Policy.Release:
                        // Decrements and clamps, so a Release with no Block outstanding leaves the
                        // count at 0 rather than -1.
                        blockCount_ = Mathf.Max(--blockCount_, 0);

                        if (blockCount_ == 0 && action_ != null)
                        {
                            // The pending action runs before action_ is cleared. It executes
                            // SelectNode, so Select and Deselect handlers run while the count is
                            // already 0.
                            action_.Invoke();
                            action_ = null;
                        }

                        break;
                    case NodeTransition.Policy.Pass:
                        break;
                    // Any value outside the three named members, such as an integer cast to
                    // Policy, throws.
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }
    }

    /// <summary>
    /// Defines the policy values and the rule for combining two of them.
    /// </summary>
    public static class NodeTransition
    {
        /// <summary>
        /// Block raises a sequencer's block count, Release lowers it, and Pass leaves it unchanged.
        /// </summary>
        public enum Policy
        {
            Pass = 0,
            Block = 1,
            Release = 2
        }

        /// <summary>
        /// Symmetric in its two arguments: Block with Release cancels to Pass; otherwise Block
        /// outranks Release and Release outranks Pass. Folding is not associative, so handler order
        /// matters. Block, Release, Release folded left gives Pass then Release, while Release,
        /// Release, Block gives Release then Pass.
        /// </summary>
        public static Policy Resolve(Policy policy1, Policy policy2)
        {
            if (policy1 == Policy.Block && policy2 == Policy.Release ||
                policy2 == Policy.Block && policy1 == Policy.Release)
            {
                return Policy.Pass;
            }

            // Block paired with Pass gives Block.
            if (policy1 == Policy.Block || policy2 == Policy.Block)
                return Policy.Block;

            // Reached only with Release and Pass, or Release twice.
            if (policy1 == Policy.Release || policy2 == Policy.Release)
                return Policy.Release;

            return Policy.Pass;
        }
    }
}
