// Part of the pomelo replacement (stubs/Pomelo), also compiled into the game server stand-in: the
// pomelo wire format both ends speak. A package is a 1-byte package type and a 3-byte big-endian
// body length; a message is a flag byte (message type << 1), a base-128 id for requests and
// responses, a length-prefixed route for requests, notifies and pushes, then a plain JSON body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pomelo.DotNetClient
{
    internal static class PomeloWire
    {
        internal const int MSG_REQUEST = 0, MSG_RESPONSE = 2;

        internal static byte[] Package(int type, byte[] body)
        {
            byte[] package = new byte[4 + body.Length];
            package[0] = (byte)type;
            package[1] = (byte)(body.Length >> 16);
            package[2] = (byte)(body.Length >> 8);
            package[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, package, 4, body.Length);
            return package;
        }

        /// <summary>Reads the package's type and body; false when the stream ends first.</summary>
        internal static bool ReadPackage(Stream stream, out int type, out byte[] body)
        {
            byte[] head = new byte[4];
            type = 0;
            body = null;
            if (!ReadFull(stream, head)) return false;
            type = head[0];
            body = new byte[(head[1] << 16) | (head[2] << 8) | head[3]];
            return ReadFull(stream, body);
        }

        static bool ReadFull(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        internal static byte[] EncodeMessage(int type, uint id, string route, string body)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add((byte)(type << 1));
            if (type == MSG_REQUEST || type == MSG_RESPONSE)
            {
                do
                {
                    byte b = (byte)(id & 0x7f);
                    id >>= 7;
                    if (id != 0) b |= 0x80;
                    bytes.Add(b);
                } while (id != 0);
            }
            if (type != MSG_RESPONSE)
            {
                byte[] routeBytes = Encoding.UTF8.GetBytes(route);
                bytes.Add((byte)routeBytes.Length);
                bytes.AddRange(routeBytes);
            }
            bytes.AddRange(Encoding.UTF8.GetBytes(body));
            return bytes.ToArray();
        }

        /// <summary>Splits a message into its type, id (0 when it has none), route (null when it has none) and body.</summary>
        internal static string DecodeMessage(byte[] bytes, out int type, out uint id, out string route)
        {
            int offset = 0;
            type = (bytes[offset++] >> 1) & 0x7;
            id = 0;
            route = null;
            if (type == MSG_REQUEST || type == MSG_RESPONSE)
            {
                int shift = 0;
                byte b;
                do
                {
                    b = bytes[offset++];
                    id |= (uint)(b & 0x7f) << shift;
                    shift += 7;
                } while (b >= 0x80);
            }
            if (type != MSG_RESPONSE)
            {
                int length = bytes[offset++];
                route = Encoding.UTF8.GetString(bytes, offset, length);
                offset += length;
            }
            return Encoding.UTF8.GetString(bytes, offset, bytes.Length - offset);
        }
    }
}
