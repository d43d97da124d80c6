// Stand-in for the Oculus Integration's OVRInput (Touch controller input). No device is read:
// every controller is disconnected with nothing pressed, touched or moved, unless the player's
// typed input or a test sets that state with the Set*/Press/Release methods below. Own code,
// written from the project's callers.

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State is kept per control and controller (the exact Controller value asked for). Press and
/// Release change the held state at once; their down and up edges show in GetDown and GetUp
/// during the next frame of the player loop (the frame after Time.frameCount when they were
/// called), and only then.
/// </summary>
public static class OVRInput
{
    public enum Controller
    {
        /// <summary>The value of a Controller field that nothing has set.</summary>
        None = 0,
        LTouch = 1,
        RTouch = 2,
    }

    public enum Button
    {
        PrimaryIndexTrigger = 1,
        PrimaryHandTrigger = 2,
        PrimaryThumbstick = 3,
        Two = 4,
    }

    public enum Touch
    {
        PrimaryThumbstick = 1,
    }

    public enum Axis1D
    {
        PrimaryIndexTrigger = 1,
    }

    public enum Axis2D
    {
        PrimaryThumbstick = 1,
    }

    private sealed class ButtonState
    {
        public bool Held;
        public int DownFrame = -10;
        public int UpFrame = -10;
    }

    private static readonly Dictionary<(Button, Controller), ButtonState> buttons_ = new Dictionary<(Button, Controller), ButtonState>();
    private static readonly Dictionary<(Axis2D, Controller), Vector2> axes2D_ = new Dictionary<(Axis2D, Controller), Vector2>();
    private static readonly HashSet<Controller> connected_ = new HashSet<Controller>();

    public static bool Get(Button button, Controller controller)
    {
        return buttons_.TryGetValue((button, controller), out var state) && state.Held;
    }

    public static bool GetDown(Button button, Controller controller)
    {
        return buttons_.TryGetValue((button, controller), out var state) && state.DownFrame + 1 == Time.frameCount;
    }

    public static bool GetUp(Button button, Controller controller)
    {
        return buttons_.TryGetValue((button, controller), out var state) && state.UpFrame + 1 == Time.frameCount;
    }

    public static bool Get(Touch touch, Controller controller)
    {
        return false;
    }

    public static float Get(Axis1D axis, Controller controller)
    {
        return 0f;
    }

    public static Vector2 Get(Axis2D axis, Controller controller)
    {
        return axes2D_.TryGetValue((axis, controller), out var value) ? value : Vector2.zero;
    }

    public static bool IsControllerConnected(Controller controller)
    {
        return connected_.Contains(controller);
    }

    /// <summary>Test and player hook: connects or disconnects a controller.</summary>
    public static void SetConnected(Controller controller, bool connected)
    {
        if (connected)
        {
            connected_.Add(controller);
        }
        else
        {
            connected_.Remove(controller);
        }
    }

    /// <summary>Test and player hook: the button goes down (held from now, GetDown next frame).</summary>
    public static void Press(Button button, Controller controller)
    {
        var state = StateOf(button, controller);
        if (!state.Held)
        {
            state.Held = true;
            state.DownFrame = Time.frameCount;
        }
    }

    /// <summary>Test and player hook: the button comes up (released from now, GetUp next frame).</summary>
    public static void Release(Button button, Controller controller)
    {
        var state = StateOf(button, controller);
        if (state.Held)
        {
            state.Held = false;
            state.UpFrame = Time.frameCount;
        }
    }

    /// <summary>Test and player hook: a thumbstick's position, -1 to 1 on each axis.</summary>
    public static void SetAxis(Axis2D axis, Controller controller, Vector2 value)
    {
        axes2D_[(axis, controller)] = value;
    }

    /// <summary>Test hook: back to no controller connected and nothing pressed.</summary>
    public static void ResetState()
    {
        buttons_.Clear();
        axes2D_.Clear();
        connected_.Clear();
    }

    private static ButtonState StateOf(Button button, Controller controller)
    {
        if (!buttons_.TryGetValue((button, controller), out var state))
        {
            state = new ButtonState();
            buttons_.Add((button, controller), state);
        }
        return state;
    }
}
