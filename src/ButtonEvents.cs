/*
 * Forwards button calls to three Unity events supplied by the caller: a click event and two bool
 * events for the active and inactive states.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TorlaNor
{
    public class ButtonEvents : IButtonEvents
    {
        private readonly Toggle.ToggleEvent onActiveButton_;
        private readonly Toggle.ToggleEvent onInactiveButton_;
        private readonly UnityEvent onClickEvent_;

        public ButtonEvents(Toggle.ToggleEvent onActiveButton, Toggle.ToggleEvent onInactiveButton, UnityEvent onClickEvent)
        {
            onActiveButton_ = onActiveButton;
            onInactiveButton_ = onInactiveButton;
            onClickEvent_ = onClickEvent;
        }

        public void InvokeActiveButtonEvent(bool isOn)
        {
            onActiveButton_.Invoke(isOn);
        }

        /// <summary>
        /// Passes its argument through unchanged; ButtonController calls it with the negated state,
        /// so listeners get true while the button is off.
        /// </summary>
        public void InvokeInactiveButtonEvent(bool isOn)
        {
            onInactiveButton_.Invoke(isOn);
        }

        public void InvokeOnClickEvent()
        {
            onClickEvent_.Invoke();
        }
    }
}
