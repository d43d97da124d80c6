// Stand-in for extOSC's IOSCBind (extOSC plug-in): the handle that OSCReceiver.Bind returns and
// OSCReceiver.Unbind takes.

using UnityEngine.Events;

namespace extOSC.Core
{
    public interface IOSCBind
    {
        string ReceiverAddress { get; }

        UnityAction<OSCMessage> Callback { get; }
    }
}
