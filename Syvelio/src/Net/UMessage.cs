/*
 * Outgoing frames are built by WriteHead followed by field writes; each write appends at length
 * and rewrites the body length in bytes 0-1. Incoming frames are copied by Parse, inflated by
 * Decompress when flagged, and then read with ReadHead followed by reads in the same order the
 * sender wrote the fields. Reads advance a separate readPos, so reading and writing cursors never
 * interfere.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Net
{
    /// <summary>
    /// 网络消息: 一帧 = 4字节包头 + 包体。
    /// 包头: u16 包体长度(小端, 不含包头) + u16 标志(0x4000 = 包体压缩)。
    /// 包体: u16 消息号(低字节 cmd, 高字节 param) + u32 时间戳(发送时写入) + 数据。
    /// 整数都是小端; 字符串是定长字段, UTF-8, 不足补 0。
    /// </summary>
    public class UMessage
    {
        /// <summary>
        /// 包头长度
        /// </summary>
        public const int HEAD_SIZE = 4;

        /// <summary>
        /// 消息号 + 时间戳
        /// </summary>
        public const int MSG_HEAD_SIZE = 6;

        /// <summary>
        /// 包头标志: 包体经过 zlib 压缩
        /// </summary>
        public const ushort FLAG_COMPRESSED = 0x4000;

        /// <summary>
        /// The timestamp starts after the 4-byte frame head and the 2-byte message id, at byte 6.
        /// </summary>
        private const int TIMESTAMP_OFFSET = HEAD_SIZE + 2;

        /// <summary>
        /// Can be larger than the frame, so only the first length bytes count. Reserve may replace
        /// this array, so callers must re-read Buffer after writing.
        /// </summary>
        private byte[] buffer;

        /// <summary>
        /// Acts as both the write cursor and the total frame size.
        /// </summary>
        private int length;

        /// <summary>
        /// Next byte to read; it never starts inside the frame head.
        /// </summary>
        private int readPos;

        public byte[] Buffer
        {
            get { return buffer; }
        }

        /// <summary>
        /// 整帧长度, 含包头
        /// </summary>
        public int Length
        {
            get { return length; }
        }

        public ushort MsgId { get; private set; }

        public byte MsgCmd { get; private set; }

        public byte MsgParam { get; private set; }

        public UMessage()
        {
            // Starts at 256 bytes and grows through Reserve. Length begins at HEAD_SIZE so the
            // first write lands after the frame head.
            buffer = new byte[256];
            length = HEAD_SIZE;
            readPos = HEAD_SIZE;
        }

        public static ushort GetMsgId(byte cmd, byte param)
        {
            // Example: cmd 0x12 with param 0x03 gives 0x0312, which goes on the wire as the bytes
            // 12 03.
            return (ushort)(cmd | (param << 8));
        }

        /// <summary>
        /// 从接收缓冲区复制一帧 (缓冲区会被重用, 所以必须复制)
        /// </summary>
        public static UMessage Parse(byte[] buf, int totalLen)
        {
            UMessage message = new UMessage();
            // The array is sized exactly to the frame, so Length equals totalLen.
            message.buffer = new byte[totalLen];
            Array.Copy(buf, 0, message.buffer, 0, totalLen);
            message.length = totalLen;
            message.readPos = HEAD_SIZE;
            return message;
        }

        /// <summary>
        /// 包头标志带压缩位时, 把包体解压, 之后按未压缩的帧处理
        /// </summary>
        public void Decompress()
        {
            ushort flags = (ushort)(buffer[2] | (buffer[3] << 8));
            if ((flags & FLAG_COMPRESSED) == 0)
            {
                return;
            }

            using (MemoryStream output = new MemoryStream())
            {
                // The original head is kept, and the inflated body is appended after it.
                output.Write(buffer, 0, HEAD_SIZE);
                // Only the bytes from HEAD_SIZE up to length are treated as the compressed body.
                using (ZLibStream zip = new ZLibStream(new MemoryStream(buffer, HEAD_SIZE, length - HEAD_SIZE), CompressionMode.Decompress))
                {
                    zip.CopyTo(output);
                }
                buffer = output.ToArray();
            }
            length = buffer.Length;
            // Clearing the flag makes any later Decompress call return early. UpdateBodyLength
            // then writes the inflated size into bytes 0-1.
            flags = (ushort)(flags & ~FLAG_COMPRESSED);
            buffer[2] = (byte)flags;
            buffer[3] = (byte)(flags >> 8);
            UpdateBodyLength();
            readPos = HEAD_SIZE;
        }

        /// <summary>
        /// 读出消息号, 跳过时间戳, 读位置移到数据开头
        /// </summary>
        public void ReadHead()
        {
            // Rewinds first, so ReadHead works no matter what was read before.
            readPos = HEAD_SIZE;
            MsgId = ReadUInt16();
            // Skips the 4-byte timestamp without reading it.
            readPos = HEAD_SIZE + MSG_HEAD_SIZE;
            MsgCmd = (byte)(MsgId & 0xFF);
            MsgParam = (byte)(MsgId >> 8);
        }

        public void WriteHead(byte cmd, byte param)
        {
            WriteHead(GetMsgId(cmd, param));
        }

        /// <summary>
        /// 从头开始写: 消息号, 时间戳占位
        /// </summary>
        public void WriteHead(ushort msgId)
        {
            // Rewinds the write cursor, which discards earlier content, and clears the flags so
            // the frame is marked uncompressed.
            length = HEAD_SIZE;
            buffer[2] = 0;
            buffer[3] = 0;
            WriteUInt16(msgId);
            // Zero placeholder, overwritten in place by WriteTimeStamp before sending.
            WriteUInt32(0);
            MsgId = msgId;
            MsgCmd = (byte)(msgId & 0xFF);
            MsgParam = (byte)(msgId >> 8);
            // Puts readPos at the data start so a message built here can be read back.
            readPos = HEAD_SIZE + MSG_HEAD_SIZE;
        }

        /// <summary>
        /// 发送前写入时间戳
        /// </summary>
        public void WriteTimeStamp(uint timeStamp)
        {
            // Writes in place without moving length. WriteHead must have run first so the frame
            // already covers these bytes.
            buffer[TIMESTAMP_OFFSET] = (byte)timeStamp;
            buffer[TIMESTAMP_OFFSET + 1] = (byte)(timeStamp >> 8);
            buffer[TIMESTAMP_OFFSET + 2] = (byte)(timeStamp >> 16);
            buffer[TIMESTAMP_OFFSET + 3] = (byte)(timeStamp >> 24);
        }

        public void WriteByte(byte value)
        {
            Reserve(1);
            buffer[length++] = value;
            // Every write refreshes the body length, so the head is valid after any write.
            UpdateBodyLength();
        }

        public void WriteUInt16(ushort value)
        {
            Reserve(2);
            buffer[length++] = (byte)value;
            buffer[length++] = (byte)(value >> 8);
            UpdateBodyLength();
        }

        public void WriteUInt32(uint value)
        {
            Reserve(4);
            for (int i = 0; i < 4; i++)
            {
                // Little-endian: i=0 writes the lowest byte, so 0x11223344 becomes 44 33 22 11.
                buffer[length++] = (byte)(value >> (8 * i));
            }
            UpdateBodyLength();
        }

        /// <summary>
        /// 定长字符串: 最多 width-1 字节, 其余补 0
        /// </summary>
        public void WriteString(string value, int width)
        {
            Reserve(width);
            // Clearing first provides both the zero padding and the terminator.
            Array.Clear(buffer, length, width);
            if (!string.IsNullOrEmpty(value))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(value);
                // Example: width 8 with 'abcdefghij' stores 'abcdefg' followed by a single zero.
                Array.Copy(bytes, 0, buffer, length, Math.Min(bytes.Length, width - 1));
            }
            length += width;
            UpdateBodyLength();
        }

        public void WriteBytes(byte[] bytes)
        {
            Reserve(bytes.Length);
            Array.Copy(bytes, 0, buffer, length, bytes.Length);
            length += bytes.Length;
            UpdateBodyLength();
        }

        public void WriteProto<T>(T proto)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize<T>(stream, proto);
                WriteBytes(stream.ToArray());
            }
        }

        public byte ReadByte()
        {
            return buffer[readPos++];
        }

        public ushort ReadUInt16()
        {
            ushort value = (ushort)(buffer[readPos] | (buffer[readPos + 1] << 8));
            readPos += 2;
            return value;
        }

        public uint ReadUInt32()
        {
            // Assembles four little-endian bytes into one value.
            uint value = (uint)(buffer[readPos] | (buffer[readPos + 1] << 8) | (buffer[readPos + 2] << 16) | (buffer[readPos + 3] << 24));
            readPos += 4;
            return value;
        }

        public ulong ReadUInt64()
        {
            // The low 32 bits come first on the wire.
            ulong low = ReadUInt32();
            ulong high = ReadUInt32();
            return low | (high << 32);
        }

        /// <summary>
        /// 定长字符串: 读 width 字节, 到第一个 0 为止
        /// </summary>
        public string ReadString(int width)
        {
            // Searches only inside the field; if it finds no zero, the whole width is decoded.
            int end = Array.IndexOf<byte>(buffer, 0, readPos, width);
            int count = end < 0 ? width : end - readPos;
            string value = Encoding.UTF8.GetString(buffer, readPos, count);
            // Advances the full width even when the string ended earlier, which keeps later fields
            // aligned.
            readPos += width;
            return value;
        }

        /// <summary>
        /// 读位置到帧尾的所有字节
        /// </summary>
        public byte[] ReadBytes()
        {
            byte[] bytes = new byte[length - readPos];
            Array.Copy(buffer, readPos, bytes, 0, bytes.Length);
            readPos = length;
            return bytes;
        }

        public T ReadProto<T>()
        {
            // The stream covers only the rest of the frame. readPos moves to length before
            // deserializing, so the data counts as consumed even if Deserialize throws.
            using (MemoryStream stream = new MemoryStream(buffer, readPos, length - readPos))
            {
                readPos = length;
                return ProtoBuf.Serializer.Deserialize<T>(stream);
            }
        }

        private void Reserve(int count)
        {
            if (length + count > buffer.Length)
            {
                // Doubling keeps appends cheap, and Math.Max covers a write bigger than the
                // doubled size. Example: a 256-byte buffer at length 250 given a 600-byte write
                // grows to 850.
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, length + count));
            }
        }

        private void UpdateBodyLength()
        {
            // The body length excludes the 4-byte head, and only its low 16 bits are stored.
            int bodyLength = length - HEAD_SIZE;
            buffer[0] = (byte)bodyLength;
            buffer[1] = (byte)(bodyLength >> 8);
        }
    }
}
