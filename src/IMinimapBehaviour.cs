/*
 * Drives the minimap view. It creates source behaviours, takes a stack of minimap sources through
 * a write-only property, exposes their parent transform and a shared resource, and reacts to a
 * float range change.
 */
using TorlaNor.Core;
using System.Collections.Generic;
using UnityEngine;

namespace TorlaNor
{
    public interface IMinimapBehaviour
    {
        IMinimapSourceBehaviour CreateNewMinimapSource();
        ISharedResource SharedRes { get; }
        Stack < IMinimapSource > Sources { set; }
        Transform MinimapSourcesParent { get; }
        void OnRangeChanged(float range);
        void UpdateMinimapSourceIndicators();
    }
}
