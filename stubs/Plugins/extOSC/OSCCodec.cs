// Stand-in for the packing and unpacking inside the extOSC plug-in: OSC 1.0 messages (int32, float32,
// string arguments) to and from datagram bytes, and bundles unpacked into their messages.

using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace extOSC
{
    /// <summary>
    /// OSC 1.0 wire format: big-endian int32 and float32, strings UTF-8 with a NUL and padded to a
    /// multiple of four bytes. Bundle time tags are ignored; their messages are handed on at once.
    /// </summary>
    internal static class OSCCodec
    {
        private static readonly byte[] bundleHeader_ = Encoding.ASCII.GetBytes("#bundle\0");

        public static byte[] Encode(OSCMessage message)
        {
            var stream = new MemoryStream();
            var tags = new StringBuilder(",", message.Values.Count + 1);

            foreach (var value in message.Values)
            {
                if (value == null)
                {
                    throw new ArgumentException("OSC message " + message.Address + " has a null value");
                }

                switch (value.Type)
                {
                    case OSCValueType.Int: tags.Append('i'); break;
                    case OSCValueType.Float: tags.Append('f'); break;
                    case OSCValueType.String: tags.Append('s'); break;
                    // Only int, float and string values can be sent from this stub. extOSC itself
                    // also packs other types, such as blobs, doubles and booleans, where this stub
                    // throws.
                    default: throw new NotSupportedException("OSC value type " + value.Type + " cannot be sent");
                }
            }

            WriteString(stream, message.Address ?? string.Empty);
            WriteString(stream, tags.ToString());

            var buffer = new byte[4];
            foreach (var value in message.Values)
            {
                switch (value.Type)
                {
                    case OSCValueType.Int:
                        BinaryPrimitives.WriteInt32BigEndian(buffer, value.IntValue);
                        stream.Write(buffer, 0, 4);
                        break;
                    case OSCValueType.Float:
                        BinaryPrimitives.WriteSingleBigEndian(buffer, value.FloatValue);
                        stream.Write(buffer, 0, 4);
                        break;
                    default:
                        WriteString(stream, value.StringValue ?? string.Empty);
                        break;
                }
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Adds the messages of one packet (a message or a bundle, nested bundles too) to messages.
        /// Returns false, adding nothing, if the packet is malformed or carries an argument type
        /// other than int32, float32 or string.
        /// </summary>
        public static bool Decode(byte[] data, int offset, int count, List<OSCMessage> messages)
        {
            var decoded = new List<OSCMessage>();
            if (!DecodePacket(data, offset, offset + count, decoded))
            {
                return false;
            }

            messages.AddRange(decoded);
            return true;
        }

        private static bool DecodePacket(byte[] data, int start, int end, List<OSCMessage> messages)
        {
            if (IsBundle(data, start, end))
            {
                return DecodeBundle(data, start, end, messages);
            }

            OSCMessage message;
            if (!DecodeMessage(data, start, end, out message))
            {
                return false;
            }

            messages.Add(message);
            return true;
        }

        private static bool IsBundle(byte[] data, int start, int end)
        {
            if (end - start < bundleHeader_.Length)
            {
                return false;
            }

            for (var i = 0; i < bundleHeader_.Length; i++)
            {
                if (data[start + i] != bundleHeader_[i])
                {
                    return false;
                }
            }

            return true;
        }

        private static bool DecodeBundle(byte[] data, int start, int end, List<OSCMessage> messages)
        {
            // Header, then an 8-byte time tag, then elements each preceded by their int32 size.
            var position = start + bundleHeader_.Length + 8;
            if (position > end)
            {
                return false;
            }

            while (position < end)
            {
                if (end - position < 4)
                {
                    return false;
                }

                var size = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(data, position, 4));
                position += 4;
                if (size < 0 || size > end - position)
                {
                    return false;
                }

                if (!DecodePacket(data, position, position + size, messages))
                {
                    return false;
                }

                position += size;
            }

            return true;
        }

        private static bool DecodeMessage(byte[] data, int start, int end, out OSCMessage message)
        {
            message = null;
            var position = start;

            string address;
            if (!ReadString(data, ref position, end, out address) || !address.StartsWith("/", StringComparison.Ordinal))
            {
                return false;
            }

            // A message without a type tag string (allowed by old senders) has no arguments.
            var values = new List<OSCValue>();
            string tags;
            if (position < end)
            {
                if (!ReadString(data, ref position, end, out tags) || !tags.StartsWith(",", StringComparison.Ordinal))
                {
                    return false;
                }

                for (var i = 1; i < tags.Length; i++)
                {
                    switch (tags[i])
                    {
                        case 'i':
                            if (end - position < 4)
                            {
                                return false;
                            }
                            values.Add(OSCValue.Int(BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(data, position, 4))));
                            position += 4;
                            break;
                        case 'f':
                            if (end - position < 4)
                            {
                                return false;
                            }
                            values.Add(OSCValue.Float(BinaryPrimitives.ReadSingleBigEndian(new ReadOnlySpan<byte>(data, position, 4))));
                            position += 4;
                            break;
                        case 's':
                            string text;
                            if (!ReadString(data, ref position, end, out text))
                            {
                                return false;
                            }
                            values.Add(OSCValue.String(text));
                            break;
                        // Any other tag makes the whole packet fail in this stub. extOSC itself
                        // reads further argument types, such as blobs, doubles and booleans.
                        default:
                            return false;
                    }
                }
            }

            message = new OSCMessage(address, values.ToArray());
            return true;
        }

        private static bool ReadString(byte[] data, ref int position, int end, out string text)
        {
            text = null;
            var terminator = Array.IndexOf(data, (byte)0, position, end - position);
            if (terminator < 0)
            {
                return false;
            }

            var next = position + Padded(terminator - position + 1);
            if (next > end)
            {
                return false;
            }

            text = Encoding.UTF8.GetString(data, position, terminator - position);
            position = next;
            return true;
        }

        private static void WriteString(Stream stream, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            for (var i = bytes.Length; i < Padded(bytes.Length + 1); i++)
            {
                stream.WriteByte(0);
            }
        }

        private static int Padded(int length)
        {
            return (length + 3) & ~3;
        }
    }
}
