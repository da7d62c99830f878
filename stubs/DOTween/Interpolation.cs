// Stand-in for DOTween's value plugins: moves numbers and structs of float fields from start to end.
using System;
using System.Reflection;

namespace DG.Tweening
{
    internal static class Interpolation
    {
        /// <summary>
        /// The value at fraction t from start to end (linear whatever the ease). With alphaOnly only
        /// the field "a" moves; with snapping numbers are rounded.
        /// </summary>
        internal static object Lerp(object start, object end, float t, bool alphaOnly, bool snapping)
        {
            if (t >= 1f)
            {
                if (alphaOnly)
                {
                    return WithFields(start, end, 1f, true, false);
                }
                return end;
            }
            switch (end)
            {
                case float e:
                    float f = (float)start + (e - (float)start) * t;
                    return snapping ? (float)Math.Round(f) : f;
                case double e:
                    double d = (double)start + (e - (double)start) * t;
                    return snapping ? Math.Round(d) : d;
                case int e:
                    return (int)Math.Round((int)start + (e - (int)start) * (double)t);
                case long e:
                    return (long)Math.Round((long)start + (e - (long)start) * (double)t);
                case null:
                    return null;
            }
            Type type = end.GetType();
            if (type.IsValueType && !type.IsPrimitive && !type.IsEnum)
            {
                return WithFields(start, end, t, alphaOnly, snapping);
            }
            return start;
        }

        /// <summary>
        /// A copy of start whose float fields are moved toward end.
        /// </summary>
        private static object WithFields(object start, object end, float t, bool alphaOnly, bool snapping)
        {
            object value = start;
            foreach (FieldInfo field in end.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.FieldType != typeof(float) || (alphaOnly && field.Name != "a"))
                {
                    continue;
                }
                float from = (float)field.GetValue(start);
                float f = from + ((float)field.GetValue(end) - from) * t;
                field.SetValue(value, snapping ? (float)Math.Round(f) : f);
            }
            return value;
        }
    }
}
