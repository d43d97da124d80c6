/*
 * A float DAW control fixed to the OSC address "/time", passing the id and the OSC endpoints
 * through to DawControl.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class TimecodeControl : DawControl<float>
    {
        public TimecodeControl(int id, IOscTransmitter oscTrans, IOscReceiver oscReceiver) : base(id, "/time", oscTrans, oscReceiver, false, null)
        {
        }
    }
}
