/*
 * Fills DataManager.MasterData by reflection from the unpacked MsgPack bytes. ParseOne walks the
 * top-level map, names each key through getName, and finds the matching MasterData property
 * through a static cache. createRows then builds a fresh list of row objects, and setColumn writes
 * each column through convert, which shapes the raw value to the member's type. Entries it cannot
 * place are skipped, while a value convert cannot turn into the member's type throws out of Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Valdezo.Data;
using Valdezo.Network.MasterData;
using Valdezo.Utility;

/// <summary>
/// マスターデータの展開.
/// An unzipped master file is a MsgPack map from a table name (master_card, ...) to its rows, each
/// row a map from a column name to its value; the names are the byte strings of
/// MasterDataUsedStringDictionary. Each table replaces the list of the same name in
/// DataManager.MasterData (master_card_rarity -> MasterCardRarity), each column the row member of
/// the same name (card_id -> Card_id).
/// </summary>
public class ParseMasterData
{
    /// <summary>
    /// This caches lookups by table name and stores misses as null, so an unknown table is searched
    /// for once but warned about on every parse. The cache is static and shared by all instances.
    /// </summary>
    private static readonly Dictionary<string, PropertyInfo> tableProperties_ = new Dictionary<string, PropertyInfo>();

    /// <summary>ファイル内の全テーブルを展開する.</summary>
    public void Parse(byte[] data)
    {
        // A null name means no filter, so every table is read.
        ParseOne(null, data);
    }

    /// <summary>指定テーブルのみ展開する (null: 全テーブル).</summary>
    public void ParseOne(string tableName, byte[] data)
    {
        Dictionary<object, object> tables = new MsgPack.BoxingPacker().Unpack(data) as Dictionary<object, object>;
        // A top level that is not a map stops here and leaves MasterData unchanged.
        if (tables == null)
        {
            Dbg.Error("ParseMasterData: not a table map");
            return;
        }
        foreach (KeyValuePair<object, object> table in tables)
        {
            string name = getName(table.Key as byte[]);
            // The filter is compared against getName's output, so it must take the file's form,
            // for example master_card rather than MasterCard.
            if (tableName != null && name != tableName)
            {
                continue;
            }
            PropertyInfo property = getTableProperty(name);
            if (property == null)
            {
                Dbg.Warning("ParseMasterData: unknown table " + name);
                continue;
            }
            // The whole list is replaced, not merged. A table value that is not an array reaches
            // createRows as null and yields an empty list.
            property.SetValue(DataManager.MasterData, createRows(property.PropertyType, table.Value as object[]), null);
        }
    }

    private static string getName(byte[] key)
    {
        MasterDataUsedStringEnum value = MasterDataUsedStringDictionary.Instance.GetMasterDataUsedEnum(key);
        // Byte strings that are known map to the enum's name, and any other key is decoded as
        // text.
        return value != MasterDataUsedStringEnum.none ? value.ToString() : ConvertUtility.ConvertByteToStringEncode(key);
    }

    private static PropertyInfo getTableProperty(string tableName)
    {
        PropertyInfo property;
        if (!tableProperties_.TryGetValue(tableName, out property))
        {
            // GetProperty finds public properties only, and a miss is cached as null too.
            property = typeof(MasterData).GetProperty(toPascalCase(tableName));
            tableProperties_.Add(tableName, property);
        }
        return property;
    }

    private static string toPascalCase(string name)
    {
        // Empty parts from doubled or edge underscores are dropped, so _a__b gives AB.
        string result = string.Empty;
        foreach (string part in name.Split('_'))
        {
            if (part.Length > 0)
            {
                result += char.ToUpperInvariant(part[0]) + part.Substring(1);
            }
        }
        return result;
    }

    private static IList createRows(Type listType, object[] rows)
    {
        // The property type must be a list with a parameterless constructor whose first generic
        // argument is the row type.
        IList list = (IList)Activator.CreateInstance(listType);
        Type rowType = listType.GetGenericArguments()[0];
        if (rows == null)
        {
            return list;
        }
        foreach (object row in rows)
        {
            // Rows that are not maps are skipped without a warning.
            Dictionary<object, object> columns = row as Dictionary<object, object>;
            if (columns == null)
            {
                continue;
            }
            object item = Activator.CreateInstance(rowType);
            foreach (KeyValuePair<object, object> column in columns)
            {
                setColumn(item, rowType, getName(column.Key as byte[]), column.Value);
            }
            list.Add(item);
        }
        return list;
    }

    private static void setColumn(object item, Type rowType, string columnName, object value)
    {
        // Only the first letter is raised, so card_id becomes Card_id rather than CardId. An empty
        // column name throws here.
        string memberName = char.ToUpperInvariant(columnName[0]) + columnName.Substring(1);
        // A public field takes precedence over a property of the same name, and a column matching
        // neither is ignored.
        FieldInfo field = rowType.GetField(memberName);
        if (field != null)
        {
            field.SetValue(item, convert(value, field.FieldType, memberName));
            return;
        }
        PropertyInfo property = rowType.GetProperty(memberName);
        if (property != null && property.CanWrite)
        {
            property.SetValue(item, convert(value, property.PropertyType, memberName), null);
        }
    }

    private static object convert(object value, Type type, string memberName)
    {
        // Byte strings become text first, except for byte[] members, which keep the raw bytes.
        if (value is byte[] && type != typeof(byte[]))
        {
            value = ConvertUtility.ConvertByteToStringEncode((byte[])value);
        }
        if (type == typeof(string))
        {
            // null stays null, and other values are written in invariant culture, so 1.5 gives
            // "1.5".
            return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (type == typeof(DateTime))
        {
            DateTime date;
            // A missing or unparsable date becomes END_TIME for End_date and EPOCH_TIME for any
            // other member.
            if (value is string && DateTime.TryParse((string)value, out date))
            {
                return date;
            }
            return memberName == "End_date" ? TimeUtility.END_TIME : TimeUtility.EPOCH_TIME;
        }
        // Null or empty text gives the type's default: 0, false or the zero enum value for value
        // types, and null otherwise.
        if (value == null || (value is string && ((string)value).Length == 0))
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type.IsEnum)
        {
            // Enums are set from the number without checking it, so 7 is stored even if no member
            // has that value.
            return Enum.ToObject(type, Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
        }
        // Convert.ChangeType throws for values it cannot convert, such as non-numeric text for an
        // int member.
        return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
