// Stand-in for the SteamVR plug-in's SteamVR_TrackedObject component: plain, it keeps the index
// of the device it follows and moves nothing. With no SteamVR runtime no device is assigned, so
// index starts at None; a test sets it to a device index to give the project a controller. Own
// code, written from the project's callers.

using UnityEngine;

public class SteamVR_TrackedObject : MonoBehaviour
{
    /// <summary>A device index; a controller's index is a value from 0 up, cast to EIndex.</summary>
    public enum EIndex
    {
        None = -1,
    }

    public EIndex index = EIndex.None;
}
