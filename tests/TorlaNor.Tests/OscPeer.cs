/*
 * Stands in for an OSC endpoint in tests over a loopback UDP socket on a port the system picks.
 * Send encodes an address, a type-tag string and int, float or string arguments in OSC's
 * big-endian layout, aligned to four bytes. Drain waits briefly, decodes every datagram then
 * waiting and appends them to Received, which Messages filters by address. RunUntil advances the
 * player loop against the wall clock for tests that wait on a reply.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace TorlaNor.Tests
{
    /// <summary>
    /// Plays the DAW or the spatializer plug-in: a UDP socket of its own on 127.0.0.1 that speaks
    /// OSC 1.0 (int32, float32, string).
    /// </summary>
    public sealed class OscPeer : IDisposable
    {
        /// <summary>
        /// Binding to port 0 lets the system choose a free port, which Port reads back.
        /// </summary>
        private readonly UdpClient socket_ = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        public int Port { get { return ((IPEndPoint)socket_.Client.LocalEndPoint).Port; } }

        public List<Tuple<string, object[]>> Received { get; } = new List<Tuple<string, object[]>>();

        /// <summary>
        /// The probe socket is closed on return, so the port it learned is free for the scene to
        /// bind.
        /// </summary>
        public static int FreePort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
        }

        public void Send(int port, string address, params object[] arguments)
        {
            var bytes = new List<byte>();
            Pad(bytes, address);
            // Ints are tagged i, floats f and everything else s; the arguments (1, 2f, "x") give
            // ",ifs", which Pad fills out to eight bytes.
            Pad(bytes, "," + string.Concat(arguments.Select(a => a is int ? "i" : a is float ? "f" : "s")));
            foreach (var argument in arguments)
            {
                if (argument is string text)
                {
                    Pad(bytes, text);
                    continue;
                }
                var raw = argument is int i ? BitConverter.GetBytes(i) : BitConverter.GetBytes((float)argument);
                // OSC numbers are big-endian, so on a little-endian machine the four bytes are
                // reversed.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(raw);
                }
                bytes.AddRange(raw);
            }
            socket_.Send(bytes.ToArray(), bytes.Count, new IPEndPoint(IPAddress.Loopback, port));
        }

        /// <summary>Reads every datagram waiting now, after a short grace for the loopback.</summary>
        public List<Tuple<string, object[]>> Drain(int graceMilliseconds = 20)
        {
            var fresh = new List<Tuple<string, object[]>>();
            // The grace gives loopback datagrams time to arrive before Available is checked.
            Thread.Sleep(graceMilliseconds);
            while (socket_.Available > 0)
            {
                var remote = new IPEndPoint(IPAddress.Any, 0);
                fresh.Add(Decode(socket_.Receive(ref remote)));
            }
            Received.AddRange(fresh);
            return fresh;
        }

        /// <summary>
        /// Reads only Received, so it sees what earlier Drain calls stored and nothing newer.
        /// </summary>
        public List<object[]> Messages(string address)
        {
            return Received.Where(m => m.Item1 == address).Select(m => m.Item2).ToList();
        }

        /// <summary>Runs frames of the player loop in real time until the condition holds.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds = 3f)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                // Each frame advances the loop by 0.016 seconds, and the 5 ms sleep lets socket
                // traffic arrive between frames; false means the condition never held within the
                // given seconds of wall time.
                PlayerLoop.Frame(0.016f);
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(5);
            }
            return false;
        }

        /// <summary>
        /// Writes the UTF-8 text, a terminating zero, then zeros until the length is a multiple of
        /// four: "abc" takes four bytes and "abcd" takes eight.
        /// </summary>
        private static void Pad(List<byte> bytes, string text)
        {
            bytes.AddRange(Encoding.UTF8.GetBytes(text));
            bytes.Add(0);
            while (bytes.Count % 4 != 0)
            {
                bytes.Add(0);
            }
        }

        private static Tuple<string, object[]> Decode(byte[] data)
        {
            int offset = 0;
            var address = ReadString(data, ref offset);
            // The tag string starts with a comma, which is trimmed so each remaining character
            // stands for one argument.
            var tags = ReadString(data, ref offset).TrimStart(',');
            var arguments = new object[tags.Length];
            for (int i = 0; i < tags.Length; ++i)
            {
                if (tags[i] == 's')
                {
                    arguments[i] = ReadString(data, ref offset);
                    continue;
                }
                // Non-string arguments take four bytes, and any tag other than i is read as a
                // float.
                var raw = data.Skip(offset).Take(4).ToArray();
                offset += 4;
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(raw);
                }
                arguments[i] = tags[i] == 'i' ? (object)BitConverter.ToInt32(raw, 0) : BitConverter.ToSingle(raw, 0);
            }
            return Tuple.Create(address, arguments);
        }

        private static string ReadString(byte[] data, ref int offset)
        {
            int end = Array.IndexOf(data, (byte)0, offset);
            var text = Encoding.UTF8.GetString(data, offset, end - offset);
            // Skips the terminating zero and the padding: a zero at index 3 resumes at 4, and a
            // zero at index 4 resumes at 8.
            offset = (end + 4) & ~3;
            return text;
        }

        public void Dispose()
        {
            socket_.Dispose();
        }
    }
}
