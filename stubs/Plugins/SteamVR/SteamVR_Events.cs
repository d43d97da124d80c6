// Stand-in for the SteamVR plug-in's SteamVR_Events: the DeviceConnected event (device index,
// connected). No SteamVR runtime raises it; Send raises it (the test and player hook). Own code,
// written from the project's callers.

using UnityEngine.Events;

public static class SteamVR_Events
{
    /// <summary>Raised with (device index, connected) when a device connects or disconnects.</summary>
    public static readonly Event<int, bool> DeviceConnected = new Event<int, bool>();

    public class Event<T0, T1> : UnityEvent<T0, T1>
    {
        public void Listen(UnityAction<T0, T1> action)
        {
            AddListener(action);
        }

        /// <summary>Calls every listener with the arguments.</summary>
        public void Send(T0 arg0, T1 arg1)
        {
            Invoke(arg0, arg1);
        }
    }
}
