/*
 * Drives a button pressed by a tracked hand device. Trigger callbacks record which device is
 * inside the button's collider and start or stop its haptic feedback. Update highlights the button
 * and raises a click when that device's hand is allowed and its trigger goes down. Clicks flip an
 * on/off state and raise the active and inactive events, unless the view owns that state through
 * SetToggleState. SetHighlight must be called separately to push IsHighlighted to the highlighter.
 */
using TorlaNor;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class ButtonController : IButtonController
    {
        private readonly IInputDevices inputDevices_;
        private readonly IButtonHighlighter highlighter_;
        private readonly IButtonText buttonText_;
        private readonly IButtonEvents events_;
        private readonly bool hasFeedback_;
        private readonly bool updatedFromView_;
        /// <summary>
        /// The device currently inside the collider, set by OnTriggerStay and cleared by
        /// ResetState; null means no device is in range.
        /// </summary>
        private IInputDevice inputDevice_;
        /// <summary>
        /// Starts on, so a button that the view doesn't set turns off at its first click.
        /// </summary>
        private bool isOn_ = true;

        public ButtonController(
            IInputDevices inputDevices,
            bool hasFeedback,
            IButtonText buttonText,
            IButtonHighlighter highlighter,
            IButtonEvents events,
            bool updatedFromView)
        {
            inputDevices_ = inputDevices;
            hasFeedback_ = hasFeedback;
            highlighter_ = highlighter;
            buttonText_ = buttonText;
            events_ = events;
            updatedFromView_ = updatedFromView;
        }

        public IHand Hand { get; private set; }
        public bool IsHighlighted { get; set;}
        /// <summary>
        /// Both hand flags start false, so no hand can interact until one is set.
        /// </summary>
        public bool InteractionAllowedRightHand { private get; set; }
        public bool InteractionAllowedLeftHand { private get; set; }

        public void Update()
        {
            if (!IsInteractionAllowed())
            {
                return;
            }

            // The highlight stays set after this until ResetState runs; the early return above
            // does not clear it.
            IsHighlighted = true;

            if (inputDevice_.PressedDownTrigger)
            {
                InvokeOnClickEvent(inputDevice_.Hand);
            }
        }

        /// <summary>
        /// Each call stores the device and starts its haptics again. Objects that aren't input
        /// devices leave the stored device unchanged.
        /// </summary>
        public void OnTriggerStay(Collider other)
        {
            IInputDevice device = inputDevices_.GetDevice(other.gameObject);
            if (device == null)
            {
                return;
            }

            inputDevice_ = device;

            if (hasFeedback_)
            {
                inputDevice_.StartHapticFeedback();
            }
        }

        public void OnTriggerExit(Collider other)
        {
            // Any left or right device leaving stops the stored device's haptics and clears it,
            // whichever of the two it is.
            if (!inputDevices_.IsEitherLeftOrRight(other.gameObject))
            {
                return;
            }

            if (inputDevice_ != null)
            {
                inputDevice_.StopHapticFeedback();
            }

            ResetState();
        }

        public void ResetState()
        {
            IsHighlighted = false;
            inputDevice_ = null;
        }

        public void SetHighlight()
        {
            highlighter_.SetHighlight(IsHighlighted);
        }

        public void SetToggleState(bool isOn)
        {
            isOn_ = isOn;
            events_.InvokeActiveButtonEvent(this.isOn_);
            events_.InvokeInactiveButtonEvent(!this.isOn_);
        }

        public bool IsToggled()
        {
            return isOn_;
        }

        private void InvokeOnClickEvent(IHand hand)
        {
            // Hand is set before the click event so listeners can read which hand clicked.
            Hand = hand;
            events_.InvokeOnClickEvent();

            // When the view sets the toggle state, the click does not re-raise the state events,
            // and the state is left as it was; else the click flips it and reports the new state.
            if (updatedFromView_)
            {
                return;
            }

            isOn_ = !isOn_;
            events_.InvokeActiveButtonEvent(isOn_);
            events_.InvokeInactiveButtonEvent(!isOn_);
        }
        
        public void SetButtonText(string buttonText)
        {
            buttonText_.SetText(buttonText);
        }

        private bool IsInteractionAllowed()
        {
            if (inputDevice_ == null)
            {
                return false;
            }

            if (inputDevice_.Hand.InteractionHand == InteractionHand.Left && InteractionAllowedLeftHand)
            {
                return true;
            }

            // A device whose hand is neither left nor right is never allowed.
            return inputDevice_.Hand.InteractionHand == InteractionHand.Right && InteractionAllowedRightHand;
        }
    }
}
