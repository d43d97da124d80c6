/*
 * Declares an input source with an Update method and one event each for Space, F1 to F4 and R
 * presses.
 */
using System;

namespace TorlaNor
{
    public interface IUnityInput
    {
        void Update();

        event Action HotkeySpaceDownPressed;
        event Action HotkeyF1DownPressed;
        event Action HotkeyF2DownPressed;
        event Action HotkeyF3DownPressed;
        event Action HotkeyF4DownPressed;
        event Action HotkeyRDownPressed;
    }
}
