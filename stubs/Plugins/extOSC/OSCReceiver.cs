// Stand-in for extOSC's OSCReceiver component (extOSC plug-in): receives OSC over UDP on LocalPort
// and hands each message to the binds of its address in Update, on the main thread.

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using extOSC.Core;
using UnityEngine;
using UnityEngine.Events;

namespace extOSC
{
    /// <summary>
    /// Connect binds a socket on LocalPort on all local addresses (closing the previous one) and
    /// starts a background thread that decodes datagrams and queues their messages. Update hands
    /// the queued messages, in arrival order, to every bind whose address equals the message's.
    /// A failed Connect is printed, not thrown, and the receiver then stays unconnected.
    /// </summary>
    public class OSCReceiver : MonoBehaviour
    {
        private int localPort_ = 7001;
        private volatile UdpClient client_;
        private readonly ConcurrentQueue<OSCMessage> received_ = new ConcurrentQueue<OSCMessage>();
        private readonly List<IOSCBind> binds_ = new List<IOSCBind>();

        public int LocalPort
        {
            get { return localPort_; }
            set { localPort_ = value; }
        }

        public void Connect()
        {
            Close();

            UdpClient client;
            try
            {
                client = new UdpClient(new IPEndPoint(IPAddress.Any, localPort_));
            }
            catch (Exception e) when (e is SocketException || e is ArgumentException)
            {
                Console.Error.WriteLine("extOSC: OSCReceiver cannot listen on port {0}: {1}", localPort_, e.Message);
                return;
            }

            client_ = client;
            var thread = new Thread(() => ReceiveLoop(client));
            thread.IsBackground = true;
            thread.Name = "OSCReceiver " + localPort_;
            thread.Start();
        }

        public IOSCBind Bind(string address, UnityAction<OSCMessage> callback)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            var bind = new OSCBind(address, callback);
            binds_.Add(bind);
            return bind;
        }

        public void Unbind(IOSCBind bind)
        {
            binds_.Remove(bind);
        }

        private void Update()
        {
            // One message at a time: if a callback throws, the messages behind it wait for the next
            // frame instead of being lost.
            OSCMessage message;
            while (received_.TryDequeue(out message))
            {
                Dispatch(message);
            }
        }

        private void Dispatch(OSCMessage message)
        {
            // A copy, so callbacks may bind and unbind; a bind removed meanwhile gets nothing more.
            foreach (var bind in binds_.ToArray())
            {
                if (bind.ReceiverAddress == message.Address && binds_.Contains(bind))
                {
                    bind.Callback(message);
                }
            }
        }

        private void ReceiveLoop(UdpClient client)
        {
            var remote = new IPEndPoint(IPAddress.Any, 0);
            var messages = new List<OSCMessage>();

            while (true)
            {
                byte[] data;
                try
                {
                    data = client.Receive(ref remote);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException e)
                {
                    if (client != client_)
                    {
                        return;
                    }
                    if (e.SocketErrorCode == SocketError.ConnectionReset)
                    {
                        continue;
                    }
                    Console.Error.WriteLine("extOSC: OSCReceiver on port {0} stopped: {1}", localPort_, e.Message);
                    return;
                }

                if (client != client_)
                {
                    // Closed by a new Connect: what its socket still returns is no packet.
                    return;
                }

                messages.Clear();
                if (!OSCCodec.Decode(data, 0, data.Length, messages))
                {
                    Console.Error.WriteLine("extOSC: OSCReceiver dropped an unreadable packet of {0} bytes from {1}", data.Length, remote);
                    continue;
                }

                foreach (var message in messages)
                {
                    received_.Enqueue(message);
                }
            }
        }

        private void Close()
        {
            var client = client_;
            client_ = null;
            if (client != null)
            {
                client.Dispose();
            }
        }

        private void OnDestroy()
        {
            Close();
        }
    }
}
