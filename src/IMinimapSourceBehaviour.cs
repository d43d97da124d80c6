/*
 * Combines a minimap source's name, visibility, spatializer, selection, position and VU meter
 * contracts with range, highlight and position-sending calls. SetMinimapSourcePosition takes a
 * controller's physics, a parent transform and the range. These are the same types that
 * IInputDevicePhysics, IMinimapBehaviour.MinimapSourcesParent and IMinimapRange provide.
 */
using TorlaNor.Core;
using System;
using UnityEngine;

namespace TorlaNor
{
    public interface IMinimapSourceBehaviour : IDisposable,
        ISourceNameBehaviour,
        IVisibilityToggleBehaviour,
        ISpatializerIndicatorBehaviour,
        ISelectionBehaviour,
        IPositionBehaviour,
        IVuMeterBehaviour
    {
        string Id { set; }
        void SetRange(float range);
        void SetIndicatorTransforms();
        void SelectSource(IHand hand);
        /// <summary>
        /// VisitorCount can be read and written, unlike the write-only Id.
        /// </summary>
        int VisitorCount { get; set; }
        void ShowHighlight();
        void HideHighlight();
        /// <summary>
        /// Position sending has separate touch and release calls, as on the main space source.
        /// </summary>
        void SendPositionTouch();
        void SendPositionRelease();
        void SetMinimapSourcePosition(IInputDevicePhysics inputDevicePhysics, Transform minimapSourcesParent, IMinimapRange minimapRange);
    }
}
