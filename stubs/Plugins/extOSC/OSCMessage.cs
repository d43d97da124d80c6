// Stand-in for extOSC's OSCMessage (extOSC plug-in): an OSC address with its list of arguments.

using System.Collections.Generic;

namespace extOSC
{
    public class OSCMessage : OSCPacket
    {
        private readonly List<OSCValue> values_;

        public OSCMessage(string address, params OSCValue[] values)
        {
            Address = address;
            values_ = values == null ? new List<OSCValue>() : new List<OSCValue>(values);
        }

        public List<OSCValue> Values
        {
            get { return values_; }
        }

        public override string ToString()
        {
            return Address + " (" + string.Join(", ", values_) + ")";
        }
    }
}
