// Stand-in for extOSC's OSCPacket (extOSC plug-in): the base of OSC packets, holding the address.

namespace extOSC
{
    public abstract class OSCPacket
    {
        public string Address { get; set; }
    }
}
