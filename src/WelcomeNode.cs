/*
 * Runs the welcome calibration step and then hands over to the interaction spaces. AttachTo
 * subscribes to touchpad, menu, finish and cancel events, runs the action returned by AddChild at
 * once, and opens the instructions. Releasing any touchpad stops calibration and reopens the
 * instructions; pressing both touchpads starts calibration and closes them; a menu press invokes
 * cancel. The calibrator finishing or the cancel event runs FinishWelcomeNode, which unsubscribes,
 * stops, closes and attaches the interaction spaces.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class WelcomeNode : IInteractable
    {
        private readonly IPositionCalibrator calibrator_;
        private readonly ICalibrationInstruction calibrationInstruction_;
        private readonly IEventList onCancel_;
        private readonly IInteractionNode node_;
        private readonly IInteractionTree interactionTree_;

        public WelcomeNode(IPositionCalibrator calibrator,
            ICalibrationInstruction calibrationInstruction,
            IEventList onCancel,
            IInteractionTree interactionTree,
            IInteractionNodeFactory nodeFactory = null)
        {
            calibrator_ = calibrator;
            calibrationInstruction_ = calibrationInstruction;
            onCancel_ = onCancel;
            interactionTree_ = interactionTree;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            var attach = parent.AddChild(node_);

            node_.AnyTouchpadUpPressed += (info) =>
            {
                calibrator_.Stop();
                calibrationInstruction_.Open();
                
                return NodeTransition.Policy.Pass;
            };

            node_.BothTouchpadsDownPressed += (info) =>
            {
                calibrator_.Calibrate();
                calibrationInstruction_.Close();

                return NodeTransition.Policy.Pass;
            };

            calibrator_.OnFinished += FinishWelcomeNode;
            // Finishing and cancelling end the same way, so both point at FinishWelcomeNode.
            onCancel_.Event += FinishWelcomeNode;

            node_.MenuDownPressed += (info) =>
            {
                onCancel_.Invoke();
                return NodeTransition.Policy.Pass;
            };

            // The action returned by AddChild runs at once here, where other nodes run it from a
            // parent event.
            attach();
            
            calibrationInstruction_.Open();
        }

        private void FinishWelcomeNode()
        {
            // Both subscriptions are removed first, so whichever of finish or cancel comes first
            // is the only one handled.
            calibrator_.OnFinished -= FinishWelcomeNode;
            onCancel_.Event -= FinishWelcomeNode;

            calibrator_.Stop();
            calibrationInstruction_.Close();
            interactionTree_.AttachInteractionSpaces();
        }
    }
}
