/*
 * Extends the level behaviour with the fader's transform, a write-only zero position, two scale
 * calls, and level messages for a value, touch, release and reset.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{

    public interface IFaderBehaviour : ILevelBehaviour
    {
        Transform FaderTransform { get; }
        float ZeroPosition { set; }
        void ActiveFaderScale();
        void DefaultFaderScale();
        void SendLevel(float value);
        void SendLevelRelease();
        void SendLevelTouch();
        void SendLevelReset();
    }
}
