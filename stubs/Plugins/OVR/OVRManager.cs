// Stand-in for the Oculus Integration's OVRManager headset events and OVRPlugin.userPresent. No
// headset is there: the events are raised only by the Raise* methods (test and player hooks), and
// userPresent is false until set. Own code, written from the project's callers.

using System;

public static class OVRManager
{
    public static event Action HMDAcquired;
    public static event Action HMDLost;
    public static event Action HMDMounted;
    public static event Action HMDUnmounted;

    /// <summary>Test and player hook: a headset was connected.</summary>
    public static void RaiseHMDAcquired()
    {
        HMDAcquired?.Invoke();
    }

    /// <summary>Test and player hook: the headset was disconnected.</summary>
    public static void RaiseHMDLost()
    {
        HMDLost?.Invoke();
    }

    /// <summary>Test hook: forgets every handler, e.g. between scene loads in tests.</summary>
    public static void RemoveAllHandlers()
    {
        HMDAcquired = null;
        HMDLost = null;
        HMDMounted = null;
        HMDUnmounted = null;
    }
}

public static class OVRPlugin
{
    /// <summary>Whether the user wears the headset; settable as a test and player hook.</summary>
    public static bool userPresent { get; set; }
}
