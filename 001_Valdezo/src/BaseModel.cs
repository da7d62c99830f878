/*
 * Copies decoded server values onto a model by member name through reflection. Derived response
 * classes decode each key to a string and pass it with its value to SetProperty, which coerces the
 * value to the property's type; SetField does the same for non-public instance fields. A name with
 * no match is logged and skipped, so an unknown key does not stop a caller's loop.
 */
using System;
using System.Reflection;

using Valdezo.Utility;

[Serializable]
public class BaseModel<T>
{
    public void SetField(string key, object data)
    {
        // Only non-public instance fields are searched, and on the runtime type, so private fields
        // declared in derived classes are found.
        FieldInfo field = GetType().GetField(key, BindingFlags.Instance | BindingFlags.NonPublic);
        if (field == null) {
            Valdezo.Debug.Log.Error(key + " is null");
            return;
        }

        if (field.FieldType == typeof(int)) {
            // Convert.ToInt32 accepts any numeric boxing, for example a boxed long 5 becomes int
            // 5, whereas the double branch unboxes and needs an exact boxed double.
            int intValue = Convert.ToInt32(data);
            field.SetValue(this, intValue);
        } else if (field.FieldType == typeof(string)) {
            field.SetValue(this, (string)data);
        } else if (field.FieldType == typeof(double)) {
            field.SetValue(this, (double)data);
        } else if (field.FieldType == typeof(DateTime)) {
            DateTime dateValue;
            if (!DateTime.TryParse(ConvertUtility.ConvertByteToStringEncode(data as byte[]), out dateValue)) {
                dateValue = TimeUtility.EPOCH_TIME;
            }
            field.SetValue(this, dateValue);
        } else {
            field.SetValue(this, data);
        }
    }

    public void SetProperty(string key, object data)
    {
        PropertyInfo property = GetType().GetProperty(key);
        if (property == null) {
            Valdezo.Debug.Log.Error(key + " is null");
            return;
        }

        if (property.PropertyType == typeof(int)) {
            int intValue = Convert.ToInt32(data);
            property.SetValue(this, intValue, null);
        } else if (property.PropertyType == typeof(byte[]) || property.PropertyType == typeof(string)) {
            property.SetValue(this, ConvertUtility.ConvertByteToStringEncode(data as byte[]), null);
        } else if (property.PropertyType == typeof(double)) {
            property.SetValue(this, (double)data, null);
        } else if (property.PropertyType == typeof(DateTime)) {
            DateTime dateValue;
            // Only the End_date key falls back to END_TIME when parsing fails; every other
            // DateTime property falls back to EPOCH_TIME.
            if (key == "End_date") {
                if (!DateTime.TryParse(ConvertUtility.ConvertByteToStringEncode(data as byte[]), out dateValue)) {
                    dateValue = TimeUtility.END_TIME;
                }
            } else if (!DateTime.TryParse(ConvertUtility.ConvertByteToStringEncode(data as byte[]), out dateValue)) {
                dateValue = TimeUtility.EPOCH_TIME;
            }
            property.SetValue(this, dateValue, null);
        } else {
            property.SetValue(this, data, null);
        }
    }
}
