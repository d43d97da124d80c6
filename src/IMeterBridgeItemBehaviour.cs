/*
 * Combines one meter bridge strip's name, level text, spatializer, solo, mute and VU meter
 * displays, and exposes its fader through LevelBehaviour as an IFaderBehaviour.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public interface IMeterBridgeItemBehaviour : IDisposable,
        ISourceNameBehaviour,
        ILevelTextBehaviour,
        ISpatializerIndicatorBehaviour,
        ISoloBehaviour,
        IMuteBehaviour,
        IVuMeterBehaviour
    {
        IFaderBehaviour LevelBehaviour { get; }
    }
}
