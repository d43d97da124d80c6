/*
 * Polls the keyboard on each Update and raises an event for each of Space, F1 to F4 and R pressed
 * down that frame. Space and R are suppressed while a UI InputField is selected or the static
 * BlockInput flag is set, so typing doesn't trigger them. The function keys fire whenever pressed.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TorlaNor
{
    public class UnityInputWrapper : IUnityInput
    {
        /// <summary>
        /// Static, so setting it affects every instance at once.
        /// </summary>
        public static bool BlockInput { get; set; }

        /// <summary>
        /// Each event starts with an empty handler, so Invoke works with no subscribers.
        /// </summary>
        public event Action HotkeySpaceDownPressed = delegate {};
        public event Action HotkeyF1DownPressed = delegate {};
        public event Action HotkeyF2DownPressed = delegate {};
        public event Action HotkeyF3DownPressed = delegate {};
        public event Action HotkeyF4DownPressed = delegate {};
        public event Action HotkeyRDownPressed = delegate {};

        /// <summary>
        /// Checks run in a fixed order, so several keys down in the same frame raise their events
        /// with Space first and R last.
        /// </summary>
        public void Update()
        {
            CheckHotkeySpaceDown();
            CheckHotkeyF1Down();
            CheckHotkeyF2Down();
            CheckHotkeyF3Down();
            CheckHotkeyF4Down();
            CheckHotkeyRDown();
        }

        private void CheckHotkeySpaceDown()
        {
            if (!Input.GetKeyDown(KeyCode.Space))
            {
                return;
            }

            // A blocked press is dropped, not deferred to a later frame.
            if (!InputFieldInFocus() && !BlockInput)
            {
                HotkeySpaceDownPressed.Invoke();
            }
        }

        private void CheckHotkeyF1Down()
        {
            if (!Input.GetKeyDown(KeyCode.F1))
            {
                return;
            }

            HotkeyF1DownPressed.Invoke();
        }

        private void CheckHotkeyF2Down()
        {
            if (!Input.GetKeyDown(KeyCode.F2))
            {
                return;
            }

            HotkeyF2DownPressed.Invoke();
        }

        private void CheckHotkeyF3Down()
        {
            if (!Input.GetKeyDown(KeyCode.F3))
            {
                return;
            }

            HotkeyF3DownPressed.Invoke();
        }

        private void CheckHotkeyF4Down()
        {
            if (!Input.GetKeyDown(KeyCode.F4))
            {
                return;
            }

            HotkeyF4DownPressed.Invoke();
        }

        private void CheckHotkeyRDown()
        {
            if (!Input.GetKeyDown(KeyCode.R))
            {
                return;
            }

            if (!InputFieldInFocus() && !BlockInput)
            {
                HotkeyRDownPressed.Invoke();
            }
        }

        private static bool InputFieldInFocus()
        {
            // Only a selected object carrying a UnityEngine.UI InputField counts; any other
            // selected object, or none, returns false.
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                InputField inputField = EventSystem.current.currentSelectedGameObject.GetComponent<InputField>();

                if (inputField != null)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
