// Stand-in for extOSC's OSCTransmitter component (extOSC plug-in): sends OSC messages as UDP
// datagrams to RemoteHost:RemotePort.

using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace extOSC
{
    /// <summary>
    /// Connect resolves RemoteHost and RemotePort and opens a fresh socket; host or port changes
    /// take effect at the next Connect. The socket stays unconnected and sends to the stored end
    /// point, so a peer that isn't listening yet never makes a later Send fail. Failures are printed,
    /// not thrown, and sends then go nowhere until a Connect succeeds.
    /// </summary>
    public class OSCTransmitter : MonoBehaviour
    {
        private string remoteHost_ = "127.0.0.1";
        private int remotePort_ = 7100;
        private UdpClient client_;
        private IPEndPoint remoteEndPoint_;

        public string RemoteHost
        {
            get { return remoteHost_; }
            set { remoteHost_ = value; }
        }

        public int RemotePort
        {
            get { return remotePort_; }
            set { remotePort_ = value; }
        }

        public void Connect()
        {
            Close();

            try
            {
                remoteEndPoint_ = new IPEndPoint(ResolveHost(remoteHost_), remotePort_);
                client_ = new UdpClient(remoteEndPoint_.AddressFamily);
            }
            catch (Exception e) when (e is SocketException || e is ArgumentException)
            {
                Console.Error.WriteLine("extOSC: OSCTransmitter cannot send to {0}:{1}: {2}", remoteHost_, remotePort_, e.Message);
                remoteEndPoint_ = null;
                client_ = new UdpClient();
            }
        }

        public void Send(OSCMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            var data = OSCCodec.Encode(message);

            if (client_ == null)
            {
                Connect();
            }

            if (remoteEndPoint_ == null)
            {
                return;
            }

            try
            {
                client_.Send(data, data.Length, remoteEndPoint_);
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine("extOSC: OSCTransmitter failed to send {0} to {1}: {2}", message.Address, remoteEndPoint_, e.Message);
            }
        }

        private static IPAddress ResolveHost(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
            {
                throw new ArgumentException("no remote host");
            }

            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                return address;
            }

            // A name such as "localhost": the first IPv4 address, else the first of any kind.
            IPAddress found = null;
            foreach (var candidate in Dns.GetHostAddresses(host))
            {
                if (candidate.AddressFamily == AddressFamily.InterNetwork)
                {
                    return candidate;
                }
                found = found ?? candidate;
            }

            if (found == null)
            {
                throw new SocketException((int)SocketError.HostNotFound);
            }
            return found;
        }

        private void Close()
        {
            if (client_ != null)
            {
                client_.Dispose();
                client_ = null;
            }
            remoteEndPoint_ = null;
        }

        private void OnDestroy()
        {
            Close();
        }
    }
}
