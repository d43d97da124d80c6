// Stand-in for extOSC's OSCBind (extOSC plug-in): an address and the callback for messages sent to it.

using extOSC.Core;
using UnityEngine.Events;

namespace extOSC
{
    public class OSCBind : IOSCBind
    {
        private readonly string receiverAddress_;
        private readonly UnityAction<OSCMessage> callback_;

        public OSCBind(string receiverAddress, UnityAction<OSCMessage> callback)
        {
            receiverAddress_ = receiverAddress;
            callback_ = callback;
        }

        public string ReceiverAddress
        {
            get { return receiverAddress_; }
        }

        public UnityAction<OSCMessage> Callback
        {
            get { return callback_; }
        }
    }
}
