/*
 * Root of the main-space tool set. The constructor builds one ring menu and attaches position,
 * level, automation, solo/mute and tool-menu children that all share it. AttachTo selects the node
 * on entry into the "mainSpace" collider, on calibration finish or abort, and once immediately.
 * Raycast enter and exit start and stop haptics. The last device seen is remembered so that
 * Selected can set the main-space overlay and Deselected can stop haptics.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MainSpaceNode : IInteractable
    {
        const string MAIN_SPACE = "mainSpace";
        readonly IPositionCalibrator calibrator_;
        readonly IInteractionNode node_;

        public MainSpaceNode(
            IPositionCalibrator calibrator,
            IRingMenuBehaviour ringMenuBehaviour,
            ITransportController transportController,
            IMainSpaceFaderBehaviour mainSpaceFaderBehaviour,
            IVirtualSession virtualSession,
            IInteractableFactory interactableFactory,
            IInteractionNodeFactory nodeFactory = null,
            IRingMenuFactory ringMenuFactory = null
        )
        {
            calibrator_ = calibrator;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();

            // A single ring menu instance lets every tool register its item on the same menu.
            var ringMenu = (ringMenuFactory ?? new RingMenuFactory()).CreateRingMenu(
                    ringMenuBehaviour,
                    transportController
                );
            interactableFactory.CreatePositionTool(ringMenu).AttachTo(node_);
            // The level tool receives the session's zero-dB position so it can keep the fader in
            // step with it.
            interactableFactory.CreateLevelTool(ringMenu, mainSpaceFaderBehaviour, virtualSession.ZeroDbPosition).AttachTo(node_);
            interactableFactory.CreateAutomationTool(ringMenu, virtualSession).AttachTo(node_);
            interactableFactory.CreateSoloMuteTool(ringMenu).AttachTo(node_);
            interactableFactory.CreateToolMenu(ringMenu, transportController).AttachTo(node_);
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);
            // Null until a collider entry or raycast hit, which is why Selected and Deselected
            // check it first.
            IInputDevicePhysics inputDevicePhysics = null;

            parent.EnteredCollider += (info) =>
            {
                // The device is recorded on entry into any collider, not only the main-space one.
                inputDevicePhysics = info.InputDevicePhysics;

                if (info.InteractionCollision.IsCollider(MAIN_SPACE))
                {
                    select();
                }
                return NodeTransition.Policy.Pass;
            };

            node_.EnteredRaycastHit += (info) =>
            {
                inputDevicePhysics = info.InputDevicePhysics;
                info.InputDevicePhysics.StartHapticFeedback();
                return NodeTransition.Policy.Pass;
            };

            node_.ExitedRaycastHit += (info) =>
            {
                info.InputDevicePhysics.StopHapticFeedback();
                return NodeTransition.Policy.Pass;
            };

            node_.Selected += () =>
            {
                if (inputDevicePhysics != null)
                {
                    inputDevicePhysics.VisualStateBehaviour.SetMainSpaceOverlay();
                }
            };

            node_.Deselected += () =>
            {
                if (inputDevicePhysics != null)
                {
                    inputDevicePhysics.StopHapticFeedback();
                }
            };

            // Always connected
            // also connected to re-select even if already selected
            calibrator_.OnFinished += () =>
            {
                select();
            };

            // Welcome can be cancelled if:
            // - not finished yet
            // - there is no meter bridge connected
            // Invoking select is safe: it won't select twice.
            calibrator_.OnAbort += () =>
            {
                select();
            };

            // Selects the node immediately. No device is known yet at this point, so Selected
            // skips the overlay.
            select();
        }
    }
}
