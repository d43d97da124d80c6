/*
 * Turns a recorded list of position samples into a legacy Unity AnimationClip that drives a
 * Transform's localPosition. Each sample becomes one keyframe on each of three per-axis curves,
 * all at the sample's timecode, and the curves are bound to the object that plays the clip.
 */
using TorlaNor.ralvaRaAnimations;
using System.Collections.Generic;
using UnityEngine;

namespace TorlaNor
{
    public static class AnimationClipConverter
    {
        public static AnimationClip ConvertToAnimationClip(List<PositionAutomation> animationData)
        {
            var clip = new AnimationClip();
            // Runtime SetCurve calls are only honoured on legacy clips, so this flag has to be set
            // before the curves are added.
            clip.legacy = true;
             
            var keyframesX = new Keyframe[animationData.Count];
            var keyframesY = new Keyframe[animationData.Count];
            var keyframesZ = new Keyframe[animationData.Count];
            for(int i = 0; i < animationData.Count; i++)
            {
                keyframesX[i] = new Keyframe(animationData[i].Timecode, animationData[i].Position.x);
                keyframesY[i] = new Keyframe(animationData[i].Timecode, animationData[i].Position.y);
                keyframesZ[i] = new Keyframe(animationData[i].Timecode, animationData[i].Position.z);
            }

            var curveX = new AnimationCurve(keyframesX);
            var curveY = new AnimationCurve(keyframesY);
            var curveZ = new AnimationCurve(keyframesZ);

            // An empty path binds the curve to the Transform of the object playing the clip rather
            // than to a child of it.
            clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
            clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
            clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);
            return clip;
        }
    }
}
