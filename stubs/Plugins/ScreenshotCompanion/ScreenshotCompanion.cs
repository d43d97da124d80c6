// Stand-in for the ScreenshotCompanion asset's component: plain, it keeps its list of cameras
// (one entry, as the project's prefab has) and takes no screenshots. Own code, written from the
// project's callers.

using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenshotCompanion : MonoBehaviour
{
    [Serializable]
    public class CameraObject
    {
        public GameObject cam;
    }

    /// <summary>The cameras to take screenshots with; the callers redirect the first.</summary>
    public List<CameraObject> list = new List<CameraObject> { new CameraObject() };
}
