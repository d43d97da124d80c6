/*
 * Takes timecodes as floats for loop in, loop out and the current timecode.
 */
namespace TorlaNor
{
    public interface ILoopSelectionController
    {
        void SetLoopIn(float timecode);
        void SetLoopOut(float timecode);
        void SetTimecode(float timecode);
    }
}
