// Stand-in for extOSC's OSCValueType (extOSC plug-in): the OSC argument types this project sends and
// receives.

namespace extOSC
{
    public enum OSCValueType
    {
        Int,
        Float,
        String
    }
}
