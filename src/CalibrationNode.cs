/*
 * Maps touchpad gestures to position calibration: pressing down on both touchpads selects this
 * node, whose selection runs Calibrate, and an up press on any touchpad stops the calibrator. Both
 * handlers return Pass, so the parent keeps routing the input.
 */
namespace TorlaNor
{
    public class CalibrationNode : IInteractable
    {
        private readonly IPositionCalibrator calibrator_;
        private readonly IInteractionNode node_;

        public CalibrationNode(IPositionCalibrator calibrator, IInteractionNodeFactory nodeFactory = null)
        {
            calibrator_ = calibrator;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            var select = parent.AddChild(node_);
            parent.BothTouchpadsDownPressed += info => {
                select();
                return NodeTransition.Policy.Pass;
            };
            parent.AnyTouchpadUpPressed += info => {
                calibrator_.Stop();
                return NodeTransition.Policy.Pass;
            };
            node_.Selected += calibrator_.Calibrate;
        }
    }
}
