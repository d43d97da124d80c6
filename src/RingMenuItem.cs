/*
 * Wraps one ring menu entry. It holds a hit-test section, a highlight flag and an active flag, and
 * sends both flags to its behaviour's colours whenever either one changes. Select runs the action
 * that was assigned to it.
 */
using System;

namespace TorlaNor
{
    public class RingMenuItem: IRingMenuItem
    {
        public RingMenuItem(
            IRingMenuItemBehaviour itemController,
            string text
        )
        {
            itemController_ = itemController;
            itemController_.SetText(text);
        }
 
        public void SetAngularSection(IAngularSection angularSection)
        {
            angularSection_ = angularSection;
        }

        public bool IsHovered()
        {
            return isSelected_;
        }

        public void SetActive(bool isActive)
        {
            isActive_ = isActive;
            itemController_.SetColors(isActive_, isSelected_);
        }

        public void SetLabel(string label)
        {
            itemController_.SetText(label);
        }
 
        /// <summary>
        /// Returns true only when the highlight goes from off to on. An unchanged state, or a
        /// switch to off, returns false, so the layer reports only new selections.
        /// </summary>
        public bool SetHighlighted(bool isHighlighted)
        {
            if (isSelected_ == isHighlighted)
            {
                return false;
            }
            
            isSelected_ = isHighlighted;
            itemController_.SetColors(isActive_, isSelected_);

            return isSelected_;
        }
 
        /// <summary>
        /// Only tests the cursor against the section and stores nothing. SetAngularSection must
        /// have been called first.
        /// </summary>
        public bool SetCursorPosition(PolarCoordinates cursorPosition)
        {
            return angularSection_.IsInsideSection(cursorPosition);
        }

        /// <summary>
        /// Requires AssignTriggerAction to have been called first, because triggerAction_ starts
        /// unset.
        /// </summary>
        public void Select()
        {
            triggerAction_();
        }
 
        public void AssignTriggerAction(Action action)
        {
            triggerAction_ = () =>
            {
                action();
                return null;
            };
        }
 
        private IAngularSection angularSection_;
        private readonly IRingMenuItemBehaviour itemController_;
        private Func<string> triggerAction_;
        private bool isSelected_;
        private bool isActive_;
    }
}
