// Stand-in for the SteamVR plug-in's SteamVR_Controller: controller input by device index. No
// device is read: every button is up, untouched and at rest, unless the player's typed input or a
// test sets a Device's state with Press and Release. Haptic pulses are only counted. Own code,
// written from the project's callers.

using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

public static class SteamVR_Controller
{
    private static readonly Dictionary<int, Device> devices_ = new Dictionary<int, Device>();

    /// <summary>The device at that index: the same object on every call.</summary>
    public static Device Input(int deviceIndex)
    {
        if (!devices_.TryGetValue(deviceIndex, out var device))
        {
            device = new Device((uint)deviceIndex);
            devices_.Add(deviceIndex, device);
        }
        return device;
    }

    /// <summary>Test hook: every device back to nothing pressed, touched or moved.</summary>
    public static void ResetState()
    {
        foreach (var device in devices_.Values)
        {
            device.ResetState();
        }
    }

    /// <summary>
    /// One controller. Press and Release change the held state at once; their down and up edges
    /// show in GetPressDown and GetPressUp during the next frame of the player loop (the frame
    /// after Time.frameCount when they were called), and only then.
    /// </summary>
    public class Device
    {
        private sealed class ButtonState
        {
            public bool Held;
            public int DownFrame = -10;
            public int UpFrame = -10;
        }

        private readonly Dictionary<EVRButtonId, ButtonState> buttons_ = new Dictionary<EVRButtonId, ButtonState>();

        internal Device(uint index)
        {
            this.index = index;
        }

        public uint index { get; private set; }

        /// <summary>How many haptic pulses were asked for.</summary>
        public int HapticPulseCount { get; private set; }

        /// <summary>The length, in microseconds, of the last haptic pulse asked for.</summary>
        public ushort LastHapticPulse { get; private set; }

        public bool GetPress(EVRButtonId buttonId)
        {
            return buttons_.TryGetValue(buttonId, out var state) && state.Held;
        }

        public bool GetPressDown(EVRButtonId buttonId)
        {
            return buttons_.TryGetValue(buttonId, out var state) && state.DownFrame + 1 == Time.frameCount;
        }

        public bool GetPressUp(EVRButtonId buttonId)
        {
            return buttons_.TryGetValue(buttonId, out var state) && state.UpFrame + 1 == Time.frameCount;
        }

        public bool GetTouch(EVRButtonId buttonId)
        {
            return false;
        }

        /// <summary>The axis' position: the touchpad's x and y, or the trigger's value in x.</summary>
        public Vector2 GetAxis(EVRButtonId buttonId)
        {
            return Vector2.zero;
        }

        public void TriggerHapticPulse(ushort durationMicroSec, EVRButtonId buttonId)
        {
            LastHapticPulse = durationMicroSec;
            ++HapticPulseCount;
        }

        /// <summary>Test and player hook: the button goes down (held from now, down next frame).</summary>
        public void Press(EVRButtonId buttonId)
        {
            var state = StateOf(buttonId);
            if (!state.Held)
            {
                state.Held = true;
                state.DownFrame = Time.frameCount;
            }
        }

        /// <summary>Test and player hook: the button comes up (released from now, up next frame).</summary>
        public void Release(EVRButtonId buttonId)
        {
            var state = StateOf(buttonId);
            if (state.Held)
            {
                state.Held = false;
                state.UpFrame = Time.frameCount;
            }
        }

        internal void ResetState()
        {
            buttons_.Clear();
            HapticPulseCount = 0;
            LastHapticPulse = 0;
        }

        private ButtonState StateOf(EVRButtonId buttonId)
        {
            if (!buttons_.TryGetValue(buttonId, out var state))
            {
                state = new ButtonState();
                buttons_.Add(buttonId, state);
            }
            return state;
        }
    }
}
