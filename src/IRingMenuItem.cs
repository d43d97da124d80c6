/*
 * Represents one ring menu item that takes an angular section, cursor positions, a label, an
 * active state, a highlight and a trigger action, and can be selected. SetCursorPosition and
 * SetHighlighted return a bool, unlike the other setters.
 */
using System;
using UnityEngine;

namespace TorlaNor
{
    public interface IRingMenuItem
    {
        void SetAngularSection(IAngularSection angleSection);
        bool SetCursorPosition(PolarCoordinates cursorPosition);
        void SetLabel(string label);
        bool IsHovered();
        void Select();
        void SetActive(bool isActive);
        bool SetHighlighted(bool isHighlighted);
        void AssignTriggerAction(Action action);
    }
}
