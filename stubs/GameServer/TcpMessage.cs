// Stand-in part (the game's TCP servers): one frame of the game's TCP protocol, as the client's Net.UMessage
// lays it out: [u16 LE body length][u16 flags] then body = [u16 LE message id][u32 LE timestamp][payload].
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class TcpMessage
    {
        public const int HeadSize = 4;
        public const int MsgHeadSize = 6;

        public ushort Id;
        public uint TimeStamp;
        public byte[] Payload;

        public TcpMessage(ushort id, byte[] payload)
        {
            Id = id;
            Payload = payload ?? Array.Empty<byte>();
        }

        /// <summary>The whole frame, header included; the timestamp is 0 and no flag is set.</summary>
        public byte[] ToFrame()
        {
            int body = MsgHeadSize + Payload.Length;
            var frame = new byte[HeadSize + body];
            frame[0] = (byte)body;
            frame[1] = (byte)(body >> 8);
            frame[4] = (byte)Id;
            frame[5] = (byte)(Id >> 8);
            Array.Copy(Payload, 0, frame, HeadSize + MsgHeadSize, Payload.Length);
            return frame;
        }

        /// <summary>Reads one frame; null when the peer closed the connection.</summary>
        public static async Task<TcpMessage> ReadAsync(Stream stream, CancellationToken token)
        {
            var head = new byte[HeadSize];
            if (!await ReadExactly(stream, head, token)) return null;
            int length = head[0] | (head[1] << 8);
            var body = new byte[length];
            if (!await ReadExactly(stream, body, token)) return null;
            var payload = new byte[Math.Max(0, length - MsgHeadSize)];
            Array.Copy(body, MsgHeadSize, payload, 0, payload.Length);
            return new TcpMessage((ushort)(body[0] | (body[1] << 8)), payload)
            {
                TimeStamp = (uint)(body[2] | (body[3] << 8) | (body[4] << 16) | (body[5] << 24)),
            };
        }

        static async Task<bool> ReadExactly(Stream stream, byte[] buffer, CancellationToken token)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int n = await stream.ReadAsync(buffer, got, buffer.Length - got, token);
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        /// <summary>A fixed-width, NUL-padded string field of the payload.</summary>
        public string ReadString(int offset, int width)
        {
            int end = Array.IndexOf(Payload, (byte)0, offset, width);
            return Encoding.UTF8.GetString(Payload, offset, (end < 0 ? offset + width : end) - offset);
        }

        public ushort ReadUInt16(int offset) { return (ushort)(Payload[offset] | (Payload[offset + 1] << 8)); }

        public uint ReadUInt32(int offset) { return BitConverter.ToUInt32(Payload, offset); }
    }

    /// <summary>Builds payloads: little-endian integers and fixed-width strings, as the client reads them.</summary>
    public sealed class TcpWriter
    {
        readonly MemoryStream m_Stream = new MemoryStream();

        public TcpWriter Byte(byte v) { m_Stream.WriteByte(v); return this; }
        public TcpWriter UInt16(ushort v) { return Bytes(BitConverter.GetBytes(v)); }
        public TcpWriter UInt32(uint v) { return Bytes(BitConverter.GetBytes(v)); }
        public TcpWriter UInt64(ulong v) { return Bytes(BitConverter.GetBytes(v)); }

        public TcpWriter String(string s, int width)
        {
            var field = new byte[width];
            var bytes = Encoding.UTF8.GetBytes(s ?? "");
            Array.Copy(bytes, field, Math.Min(bytes.Length, width - 1));
            return Bytes(field);
        }

        /// <summary>A protobuf varint field (wire type 0): the only kind the login replies use.</summary>
        public TcpWriter ProtoVarint(int field, ulong v)
        {
            m_Stream.WriteByte((byte)(field << 3));
            do
            {
                byte b = (byte)(v & 0x7F);
                v >>= 7;
                m_Stream.WriteByte(v != 0 ? (byte)(b | 0x80) : b);
            } while (v != 0);
            return this;
        }

        public TcpWriter Bytes(byte[] b) { m_Stream.Write(b, 0, b.Length); return this; }

        public byte[] ToArray() { return m_Stream.ToArray(); }
    }
}
