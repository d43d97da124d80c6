/*
 * Controls the showable fader in the main space. It spawns the fader at a point; sets the slider,
 * track name, dB text and meter; and sets the level or resets clipping for a given source.
 * IsClipping and ZeroDbPosition are write-only.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IMainSpaceFaderBehaviour : IShowableBehaviour
    {
        bool IsClipping { set; }
        float ZeroDbPosition { set; }
        void Spawn(Vector3 position);
        void SetFaderSlider(float level);
        void SetTrackName(string name);
        void SetLevelDbText(string dbLevel);
        void SetMeterValue(float meterValue);
        void ResetClipping(IMainSpaceSourceBehaviour sourceBehaviour);
        void SetLevel(IMainSpaceSourceBehaviour sourceBehaviour, Vector3 devicePosition);
    }
}
