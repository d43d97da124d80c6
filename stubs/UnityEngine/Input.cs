// Stand-in for Unity's legacy Input class and the KeyCode enum. No devices: nothing is pressed
// and every axis is 0 until a test or the player's typed input sets the state here. Own code,
// written from the project's callers.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The keys src asks about, with letters, digits, F-keys, Space, Escape and Return.</summary>
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        Alpha7,
        Alpha8,
        Alpha9,
        A = 97,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12,
        LeftAlt,
        RightAlt
    }

    /// <summary>
    /// Keys, mouse buttons, axes and the mouse position, as tests and the player set them. A key
    /// set down counts as down (and held) for the current frame only: PlayerLoop.Frame ends it.
    /// </summary>
    public static class Input
    {
        private static readonly object lock_ = new object();
        private static readonly HashSet<KeyCode> down_ = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseHeld_ = new HashSet<int>();
        private static readonly Dictionary<string, float> axes_ = new Dictionary<string, float>();
        private static Vector3 mousePosition_;

        /// <summary>In pixels from the bottom left of the screen; settable by tests and the player.</summary>
        public static Vector3 mousePosition
        {
            get
            {
                lock (lock_)
                {
                    return mousePosition_;
                }
            }
            set
            {
                lock (lock_)
                {
                    mousePosition_ = value;
                }
            }
        }

        /// <summary>The axis's value as last set, else 0.</summary>
        public static float GetAxis(string axisName)
        {
            lock (lock_)
            {
                return axes_.TryGetValue(axisName, out var value) ? value : 0f;
            }
        }

        public static bool GetKey(KeyCode key)
        {
            lock (lock_)
            {
                return down_.Contains(key);
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (lock_)
            {
                return down_.Contains(key);
            }
        }

        public static bool GetMouseButton(int button)
        {
            lock (lock_)
            {
                return mouseHeld_.Contains(button);
            }
        }

        /// <summary>Test and player hook: the key goes down for the current (or next) frame only.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            lock (lock_)
            {
                down_.Add(key);
            }
        }

        /// <summary>Test and player hook: holds the mouse button (0 left, 1 right, 2 middle) or releases it.</summary>
        public static void SetMouseButton(int button, bool held)
        {
            lock (lock_)
            {
                if (held)
                {
                    mouseHeld_.Add(button);
                }
                else
                {
                    mouseHeld_.Remove(button);
                }
            }
        }

        /// <summary>Test and player hook: the axis keeps this value until it is set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            lock (lock_)
            {
                axes_[axisName] = value;
            }
        }

        /// <summary>Test and player hook: nothing pressed, every axis 0, the mouse at the origin.</summary>
        public static void Clear()
        {
            lock (lock_)
            {
                down_.Clear();
                mouseHeld_.Clear();
                axes_.Clear();
                mousePosition_ = Vector3.zero;
            }
        }

        /// <summary>Called at the end of each frame: the keys set down this frame are no longer down.</summary>
        internal static void EndFrame()
        {
            lock (lock_)
            {
                down_.Clear();
            }
        }
    }
}
