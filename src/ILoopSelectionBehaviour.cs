/*
 * Draws a loop region: start and end markers placed by local position, show and hide, a switch of
 * marker visuals, and a transform update from the loop-in and loop-out timecodes.
 */
namespace TorlaNor
{
    public interface ILoopSelectionBehaviour
    {
        void SetLoopStartLocalPosition(float position);
        void SetLoopEndLocalPosition(float position);
        void ShowLoop();
        void HideLoop();
        void SwitchLoopMarkerVisuals();
        void UpdateLoopTransform(float loopInTimecode, float loopOutTimecode);
    }
}
