/*
 * Polls a pair of input devices each frame and forwards touchpad gestures to the top node of a
 * left and a right interaction tree. The constructor wraps each hand's physics object in its own
 * InteractionInfo, and that object is passed on every call so each tree's nodes receive the
 * matching hand's data. Update does nothing until the devices report ready, and a press of both
 * touchpads takes precedence over a release of either.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Provides an update method to poll for input devices and convert their actions to interactions.
    /// </summary>
    public class InputDevicesConvertor
    {
        private readonly IInputDevices inputDevices_;
        private readonly IInteractionTree leftInteractionTree_;
        private readonly IInteractionTree rightInteractionTree_;
        /// <summary>
        /// Created once in the constructor and reused on every Update call, so nodes receive the
        /// same instance each frame.
        /// </summary>
        private readonly InteractionInfo rightInteractionInfo_;
        private readonly InteractionInfo leftInteractionInfo_;

        public InputDevicesConvertor(IInputDevices inputDevices, IInputDevicePhysics leftPhysics, IInputDevicePhysics rightPhysics,
            IInteractionTree leftInteractionTree, IInteractionTree rightInteractionTree)
        {
            inputDevices_ = inputDevices;
            leftInteractionTree_ = leftInteractionTree;
            rightInteractionTree_ = rightInteractionTree;

            leftInteractionInfo_ = new InteractionInfo
            {
                InputDevicePhysics = leftPhysics
            };

            rightInteractionInfo_ = new InteractionInfo
            {
                InputDevicePhysics = rightPhysics
            };

        }

        public void Update()
        {
            if (!inputDevices_.IsReady())
            {
                return;
            }

            // Both-down is checked first, so if it fires in a frame, a release in that same frame
            // is not forwarded.
            if (inputDevices_.PressedDownBothTouchpads())
            {
                leftInteractionTree_.TopNode.BothTouchpadsDownPress(leftInteractionInfo_);
                rightInteractionTree_.TopNode.BothTouchpadsDownPress(rightInteractionInfo_);
            }
            else if (inputDevices_.PressedUpAnyTouchpad())
            {
                leftInteractionTree_.TopNode.AnyTouchpadUpPress(leftInteractionInfo_);
                rightInteractionTree_.TopNode.AnyTouchpadUpPress(rightInteractionInfo_);
            }
        }
    }
}
