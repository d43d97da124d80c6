/*
 * Combines every display and control contract of one source in the main space and adds the calls
 * that send its position, level, solo, mute and automation mode. Position and level each have
 * separate touch and release calls next to the value call. ColliderId and TrackId are write-only,
 * while IsSpatialized can only be read.
 */
using TorlaNor.Core;
using UnityEngine;
using System;

namespace TorlaNor
{
    public interface IMainSpaceSourceBehaviour : IDisposable,
        ISoloBehaviour,
        IMuteBehaviour,
        IVisibilityToggleBehaviour,
        ISourceNameBehaviour,
        ISpatializerIndicatorBehaviour,
        IPositionBehaviour,
        IVuMeterBehaviour,
        IAutomationModeSourceBehaviour,
        ISelectionBehaviour,
        ILevelBehaviour,
        ILevelTextBehaviour
    {
        bool IsSpatialized { get; }
        string ColliderId { set; }
        string TrackId { set; }
        void SendPosition(Vector3 newPosition);
        void ToggleSolo();
        void ToggleMute();
        void SendPositionTouch();
        void SendPositionRelease();
        /// <summary>
        /// SelectSource takes the selecting IHand, as the minimap source's SelectSource does.
        /// </summary>
        void SelectSource(IHand hand);
        void SendTouchLevel();
        void SendReleaseLevel();
        void SetLevel(float level);
        void ResetClipping();
        void SendAutomationMode(AutomationMode mode);
        /// <summary>
        /// CompareSetSolo takes a solo state and returns a bool, while ToggleSolo takes and returns
        /// nothing.
        /// </summary>
        bool CompareSetSolo(bool solo);
    }
}
