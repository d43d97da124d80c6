/*
 * Sends loop start, loop end and playhead time as single-value OSC messages through the
 * transmitter. LoopSelectionResponder binds the same start and end addresses for the incoming
 * direction.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class LoopSelectionController : ILoopSelectionController
    {
        private readonly IOscTransmitter transmitter_;

        public LoopSelectionController(IOscTransmitter transmitter)
        {
            transmitter_ = transmitter;
        }

        public void SetLoopIn(float timecode)
        {
            transmitter_.Send(new OscMessage("/loop/start/time", timecode));
        }

        public void SetLoopOut(float timecode)
        {
            transmitter_.Send(new OscMessage("/loop/end/time", timecode));
        }

        public void SetTimecode(float timecode)
        {
            transmitter_.Send(new OscMessage("/time", timecode));
        }
    }
}
