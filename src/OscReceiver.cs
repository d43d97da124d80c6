/*
 * Adapts an extOSC receiver to IOscReceiver. Callbacks get messages converted to the app's type,
 * and each binding is tracked under a fresh Guid that the caller later uses to unbind.
 */
using extOSC;
using extOSC.Core;
using TorlaNor.Core;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace TorlaNor
{
    public class OscReceiver : IOscReceiver
    {
        private readonly OSCReceiver receiver_;
        private readonly Dictionary<Guid, IOSCBind> bindingDictionary_;

        public OscReceiver(OSCReceiver receiver)
        {
            receiver_ = receiver;
            bindingDictionary_ = new Dictionary<Guid, IOSCBind>();
        }

        public int LocalPort { set { receiver_.LocalPort = value; } }

        public void Connect()
        {
            receiver_.Connect();
        }

        public Guid Bind(string address, Action<TorlaNor.Core.OscMessage> action)
        {
            // Conversion runs on every incoming message, so an unsupported value type throws
            // inside this callback.
            var binding = receiver_.Bind(address, (OSCMessage oscMessage) => action(OscConverter.Convert(oscMessage)));
            var guid = Guid.NewGuid();

            bindingDictionary_.Add(guid, binding);

            return guid;
        }

        public void Unbind(Guid bindId)
        {
            // An unknown or already-removed id throws KeyNotFoundException here, before anything
            // is unbound.
            receiver_.Unbind(bindingDictionary_[bindId]);
            bindingDictionary_.Remove(bindId);
        }
    }
}
