using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ValdezoPlayer
{
    /// <summary>
    /// Fills the serialized references of a new component as a scene's or prefab's wiring does, with blank art:
    /// each empty field marked [SerializeField] or public of an engine object type gets a fresh object of its type,
    /// a child named after the field (dialogYard_ -> "DialogYard"), itself wired the same way a few levels down.
    /// A field of a type that the scene's root objects have (its manager, displays, camera) gets that object.
    /// </summary>
    static class Wiring
    {
        const int MaxDepth = 4;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        #region what the scenes and prefabs wire that the code relies on
        /// <summary>Event lists that a prefab connects to a method of the owner: (owner class, field, event list of the field's object, method).</summary>
        static readonly string[][] Links =
        {
            new[] { "Valdezo.Scene.PreTitle.LanrorioLogoDisplay", "logoTweenAlpha_", "onFinished", "OnFadIneCompleted" },
            new[] { "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", "gameStartButton_", "onClick", "PressedGameStart" },
            new[] { "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", "dataTransferButton_", "onClick", "PressedDataTransfer" },
            new[] { "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", "repaymentButton", "onClick", "OnTapRepaymentButton" },
            new[] { "Valdezo.Scene.Title.TitleSceneTopDisplay", "nextSceneButton_", "onClick", "PressedButton" },
            new[] { "Valdezo.Scene.Title.TitleSceneTopDisplay", "repaymentButton", "onClick", "OnTapRepaymentButton" },
        };

        /// <summary>Fields whose object the scene holds switched off until the code shows it: (owner class, field).</summary>
        static readonly string[][] Inactive =
        {
            new[] { "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", "repaymentButton" },
            new[] { "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", "gameObject_" },
            new[] { "Valdezo.Scene.Title.TitleSceneTopDisplay", "repaymentButton" },
        };

        /// <summary>Arrays and lists the code indexes past the first element: (owner class, field, length).</summary>
        static readonly string[][] Sizes =
        {
            new[] { "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", "gameObject_", "4" },
        };

        static string[] Spec(string[][] table, Type owner, string field)
        {
            return table.FirstOrDefault(s => s[0] == owner.FullName && s[1] == field);
        }
        #endregion

        /// <summary>Fills the empty serialized references of owner (a component or a serializable object below parent).</summary>
        public static void Fill(object owner, Transform parent, IList<Component> shared, int depth = 0)
        {
            for (var type = owner.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(Fields))
                {
                    if (!IsSerialized(f) || !ReferenceEquals(f.GetValue(owner), null)) continue;
                    var size = Spec(Sizes, type, f.Name);
                    var value = Make(f.FieldType, ChildName(f.Name), parent, shared, depth, size == null ? 1 : int.Parse(size[2]));
                    if (value == null) continue;
                    f.SetValue(owner, value);
                    if (Spec(Inactive, type, f.Name) != null) SetActive(value, false);
                    var link = Spec(Links, type, f.Name);
                    if (link != null && owner is MonoBehaviour)
                        EventDelegate.Add((List<EventDelegate>)GameTypes.GetValue(value, link[2]), new EventDelegate((MonoBehaviour)owner, link[3]));
                }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static string ChildName(string field)
        {
            var name = field.StartsWith("m_") ? field.Substring(2) : field;
            name = name.Trim('_');
            return name.Length == 0 ? field : char.ToUpperInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>A fresh value for a serialized field of that type, or null for what a scene leaves empty.</summary>
        static object Make(Type type, string name, Transform parent, IList<Component> shared, int depth, int count)
        {
            if (typeof(Object).IsAssignableFrom(type)) return NewObject(type, name, parent, shared, depth);
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var items = new List<object>();
                if (typeof(Object).IsAssignableFrom(element))
                    for (int i = 0; i < count; i++)
                    {
                        var item = NewObject(element, i == 0 ? name : name + i, parent, shared, depth);
                        if (item == null) break;
                        items.Add(item);
                    }
                if (type.IsArray)
                {
                    var a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            // A serializable class of the game is never null in a loaded scene.
            if (depth < MaxDepth && type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !type.FullName.StartsWith("System.") && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var value = Activator.CreateInstance(type, true);
                Fill(value, parent, shared, depth + 1);
                return value;
            }
            return null;
        }

        static Object NewObject(Type type, string name, Transform parent, IList<Component> shared, int depth)
        {
            var same = type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) ? null : shared.FirstOrDefault(c => type.IsInstanceOfType(c));
            if (same != null) return same;
            if (depth >= MaxDepth) return null;
            if (type == typeof(GameObject)) return Child(name, parent);
            if (type == typeof(Transform)) return Child(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                var go = Child(name, parent);
                var c = go.GetComponent(type) ?? go.AddComponent(type);
                Fill(c, go.transform, shared, depth + 1);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
            try { return type.IsAbstract ? null : (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return null; }
        }

        static GameObject Child(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        static void SetActive(object value, bool active)
        {
            var go = value as GameObject ?? (value as Component)?.gameObject;
            if (go != null) go.SetActive(active);
            else if (value is IEnumerable list) foreach (var item in list) SetActive(item, active);
        }
    }
}
