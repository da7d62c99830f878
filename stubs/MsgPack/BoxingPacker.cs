// Stand-in for MsgPack's BoxingPacker: decodes MessagePack into boxed objects; the decoding is done by the MessagePack package.
using System.Buffers;
using System.Collections.Generic;
using MessagePack;

namespace MsgPack
{
    /// <summary>
    /// Decodes MessagePack into plain objects: maps become Dictionary&lt;object, object&gt;, arrays
    /// object[], strings and binaries byte[], numbers the width of their encoding.
    /// </summary>
    public class BoxingPacker
    {
        public object Unpack(byte[] buf)
        {
            var reader = new MessagePackReader(new ReadOnlySequence<byte>(buf));
            return Read(ref reader, false);
        }

        /// <summary>
        /// Reads one value. With stringsAsText, strings become string instead of their UTF-8 bytes.
        /// </summary>
        internal static object Read(ref MessagePackReader reader, bool stringsAsText)
        {
            byte code = reader.NextCode;
            switch (reader.NextMessagePackType)
            {
                case MessagePackType.Nil:
                    reader.ReadNil();
                    return null;
                case MessagePackType.Boolean:
                    return reader.ReadBoolean();
                case MessagePackType.Integer:
                    if (code <= MessagePackCode.MaxFixInt || code == MessagePackCode.UInt8) return reader.ReadByte();
                    if (code >= MessagePackCode.MinNegativeFixInt || code == MessagePackCode.Int8) return reader.ReadSByte();
                    switch (code)
                    {
                        case MessagePackCode.UInt16: return reader.ReadUInt16();
                        case MessagePackCode.UInt32: return reader.ReadUInt32();
                        case MessagePackCode.UInt64: return reader.ReadUInt64();
                        case MessagePackCode.Int16: return reader.ReadInt16();
                        case MessagePackCode.Int32: return reader.ReadInt32();
                        default: return reader.ReadInt64();
                    }
                case MessagePackType.Float:
                    if (code == MessagePackCode.Float32) return reader.ReadSingle();
                    return reader.ReadDouble();
                case MessagePackType.String:
                    if (stringsAsText) return reader.ReadString();
                    return reader.ReadStringSequence()?.ToArray() ?? new byte[0];
                case MessagePackType.Binary:
                    return reader.ReadBytes()?.ToArray() ?? new byte[0];
                case MessagePackType.Array:
                {
                    int count = reader.ReadArrayHeader();
                    object[] array = new object[count];
                    for (int i = 0; i < count; i++)
                    {
                        array[i] = Read(ref reader, stringsAsText);
                    }
                    return array;
                }
                case MessagePackType.Map:
                {
                    int count = reader.ReadMapHeader();
                    var map = new Dictionary<object, object>(count);
                    for (int i = 0; i < count; i++)
                    {
                        object key = Read(ref reader, stringsAsText);
                        map[key] = Read(ref reader, stringsAsText);
                    }
                    return map;
                }
                default:
                    return reader.ReadExtensionFormat().Data.ToArray();
            }
        }
    }
}
