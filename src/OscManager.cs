/*
 * Creates two transmitters and one receiver, each wrapping a new extOSC component added to the
 * given GameObject, so every OscManager adds three components. The transmitters are separate
 * components, so each keeps its own remote host and port.
 */
using extOSC;
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class OscManager
    {
        private IOscTransmitter oscHeadRotationTransmitter_;
        private IOscTransmitter oscTransmitter_;
        private IOscReceiver oscReceiver_;

        public OscManager(GameObject gameObject)
        {
            oscHeadRotationTransmitter_ = new OscTransmitter(gameObject.AddComponent<OSCTransmitter>());
            oscTransmitter_ = new OscTransmitter(gameObject.AddComponent<OSCTransmitter>());
            oscReceiver_ = new OscReceiver(gameObject.AddComponent<OSCReceiver>());
        }

        public IOscTransmitter HeadRotationTransmitter { get { return oscHeadRotationTransmitter_; } }  
        public IOscTransmitter Transmitter { get { return oscTransmitter_; } }       
        public IOscReceiver Receiver { get { return oscReceiver_; } }
    }
}
