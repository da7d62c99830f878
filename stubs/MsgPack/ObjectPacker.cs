// Stand-in for MsgPack's ObjectPacker: packs objects field by field; the encoding is done by the MessagePack package.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using MessagePack;

namespace MsgPack
{
    /// <summary>
    /// Packs an object as a map from each instance field name (public or not, base classes included)
    /// to its value; lists and arrays as arrays, dictionaries as maps. Unpack fills a new object the
    /// same way.
    /// </summary>
    public class ObjectPacker
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public byte[] Pack(object o)
        {
            var buffer = new ArrayBufferWriter<byte>();
            var writer = new MessagePackWriter(buffer);
            Write(ref writer, o);
            writer.Flush();
            return buffer.WrittenSpan.ToArray();
        }

        public T Unpack<T>(byte[] buf)
        {
            var reader = new MessagePackReader(new ReadOnlySequence<byte>(buf));
            return (T)Read(ref reader, typeof(T));
        }

        #region pack

        private static void Write(ref MessagePackWriter writer, object o)
        {
            switch (o)
            {
                case null: writer.WriteNil(); return;
                case string s: writer.Write(s); return;
                case byte[] b: writer.Write(b); return;
                case bool v: writer.Write(v); return;
                case Enum e: writer.Write(Convert.ToInt64(e)); return;
                case float v: writer.Write(v); return;
                case double v: writer.Write(v); return;
                case decimal v: writer.Write((double)v); return;
                case char v: writer.Write(v); return;
                case ulong v: writer.Write(v); return;
                case DateTime v: writer.Write(v.ToBinary()); return;
                case sbyte or byte or short or ushort or int or uint or long: writer.Write(Convert.ToInt64(o)); return;
                case IDictionary map:
                    writer.WriteMapHeader(map.Count);
                    foreach (DictionaryEntry entry in map)
                    {
                        Write(ref writer, entry.Key);
                        Write(ref writer, entry.Value);
                    }
                    return;
                case IList list:
                    writer.WriteArrayHeader(list.Count);
                    foreach (object item in list)
                    {
                        Write(ref writer, item);
                    }
                    return;
            }
            List<FieldInfo> fields = Fields(o.GetType());
            writer.WriteMapHeader(fields.Count);
            foreach (FieldInfo field in fields)
            {
                writer.Write(FieldName(field));
                Write(ref writer, field.GetValue(o));
            }
        }

        #endregion

        #region unpack

        private static object Read(ref MessagePackReader reader, Type type)
        {
            if (reader.TryReadNil())
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(object))
            {
                return BoxingPacker.Read(ref reader, true);
            }
            if (type == typeof(string))
            {
                return reader.NextMessagePackType == MessagePackType.Binary
                    ? System.Text.Encoding.UTF8.GetString(reader.ReadBytes().Value.ToArray())
                    : reader.ReadString();
            }
            if (type == typeof(byte[]))
            {
                return reader.NextMessagePackType == MessagePackType.String
                    ? reader.ReadStringSequence().Value.ToArray()
                    : reader.ReadBytes().Value.ToArray();
            }
            if (type == typeof(DateTime))
            {
                return DateTime.FromBinary(reader.ReadInt64());
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, reader.ReadInt64());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(BoxingPacker.Read(ref reader, true), type);
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                int count = reader.ReadArrayHeader();
                Array array = Array.CreateInstance(elementType, count);
                for (int i = 0; i < count; i++)
                {
                    array.SetValue(Read(ref reader, elementType), i);
                }
                return array;
            }
            object target = Create(type);
            if (target is IDictionary map)
            {
                Type[] args = type.IsGenericType ? type.GetGenericArguments() : new[] { typeof(object), typeof(object) };
                int count = reader.ReadMapHeader();
                for (int i = 0; i < count; i++)
                {
                    object key = Read(ref reader, args[0]);
                    map[key] = Read(ref reader, args[1]);
                }
                return map;
            }
            if (target is IList list)
            {
                Type elementType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                int count = reader.ReadArrayHeader();
                for (int i = 0; i < count; i++)
                {
                    list.Add(Read(ref reader, elementType));
                }
                return list;
            }
            int fieldCount = reader.ReadMapHeader();
            List<FieldInfo> fields = Fields(type);
            for (int i = 0; i < fieldCount; i++)
            {
                string name = reader.ReadString();
                FieldInfo field = fields.Find(f => FieldName(f) == name);
                if (field == null)
                {
                    reader.Skip();
                    continue;
                }
                field.SetValue(target, Read(ref reader, field.FieldType));
            }
            return target;
        }

        /// <summary>
        /// A new instance through its parameterless constructor (public or not), else an empty one.
        /// Interfaces of lists and maps get List and Dictionary.
        /// </summary>
        private static object Create(Type type)
        {
            if (type.IsInterface && type.IsGenericType)
            {
                Type[] args = type.GetGenericArguments();
                type = args.Length == 2 ? typeof(Dictionary<,>).MakeGenericType(args) : typeof(List<>).MakeGenericType(args);
            }
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        #endregion

        /// <summary>
        /// The instance fields of a type and its bases, delegates and [NonSerialized] fields left out.
        /// </summary>
        private static List<FieldInfo> Fields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(FieldFlags))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    fields.Add(field);
                }
            }
            return fields;
        }

        /// <summary>
        /// The field name; an auto-property's hidden field is named after its property.
        /// </summary>
        private static string FieldName(FieldInfo field)
        {
            string name = field.Name;
            return name.StartsWith("<") ? name.Substring(1, name.IndexOf('>') - 1) : name;
        }
    }
}
