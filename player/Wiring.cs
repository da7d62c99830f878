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
        /// <summary>
        /// What a scene's or prefab's wiring gives beyond a fresh object: an event list of the field's object calling a
        /// method of the owner, an object held switched off until the code shows it (kept off a display's direct
        /// children, which the display switches on), an array the code indexes past its first element, a field's object
        /// placed inside another field's (element's) object, or, with no field, a button inside a field's object.
        /// </summary>
        class Spec
        {
            public string Owner, Field, Event, Method, Under, Button;
            public int Count = 1, UnderIndex;
            public bool Hidden;
        }

        const string PreTitle = "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", Title = "Valdezo.Scene.Title.TitleSceneTopDisplay";

        static readonly Spec[] Specs =
        {
            new Spec { Owner = "Valdezo.Scene.PreTitle.LanrorioLogoDisplay", Field = "logoTweenAlpha_", Event = "onFinished", Method = "OnFadIneCompleted" },
            new Spec { Owner = PreTitle, Field = "gameObject_", Count = 4, Hidden = true },
            new Spec { Owner = PreTitle, Field = "dataTransferButton_", Event = "onClick", Method = "PressedDataTransfer", Under = "gameObject_", UnderIndex = 0 },
            new Spec { Owner = PreTitle, Field = "gameStartButton_", Event = "onClick", Method = "PressedGameStart", Under = "gameObject_", UnderIndex = 1 },
            new Spec { Owner = PreTitle, Field = "repaymentButton", Event = "onClick", Method = "OnTapRepaymentButton", Hidden = true },
            new Spec { Owner = Title, Field = "nextSceneButton_", Event = "onClick", Method = "PressedButton" },
            new Spec { Owner = Title, Field = "repaymentButton", Event = "onClick", Method = "OnTapRepaymentButton", Hidden = true },
            new Spec { Owner = Title, Field = "cacheClearGO_", Hidden = true },
            new Spec { Owner = Title, Under = "cacheClearGO_", Button = "ClearCacheButton", Method = "OnClickClearCache" },
            new Spec { Owner = Title, Under = "cacheClearGO_", Button = "ClearUserDataButton", Method = "OnClickClearUserData" },
        };

        static Spec SpecOf(Type owner, string field)
        {
            return Specs.FirstOrDefault(s => s.Owner == owner.FullName && s.Field == field) ?? new Spec();
        }

        /// <summary>Places and adds what the specs of the owner's class ask for, once its fields are filled.</summary>
        static void Arrange(object owner, Type type)
        {
            var behaviour = owner as MonoBehaviour;
            if (behaviour == null) return;
            foreach (var spec in Specs.Where(s => s.Owner == type.FullName))
            {
                var value = spec.Field != null ? GameTypes.GetValue(owner, spec.Field) : null;
                Transform under = null;
                if (spec.Under != null)
                {
                    var holder = GameTypes.GetValue(owner, spec.Under);
                    under = TransformOf(holder is IList ? ((IList)holder)[spec.UnderIndex] : holder);
                }
                if (spec.Button != null && under != null)
                {
                    var button = Child(spec.Button, under).AddComponent<UIButton>();
                    EventDelegate.Add(button.onClick, new EventDelegate(behaviour, spec.Method));
                    continue;
                }
                if (value == null) continue;
                if (under != null) TransformOf(value).SetParent(under, false);
                if (spec.Event != null)
                    EventDelegate.Add((List<EventDelegate>)GameTypes.GetValue(value, spec.Event), new EventDelegate(behaviour, spec.Method));
                if (spec.Hidden) SetActive(value, false);
            }
        }

        static Transform TransformOf(object value)
        {
            return value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
        }
        #endregion

        /// <summary>Fills the empty serialized references of owner (a component or a serializable object below parent).</summary>
        public static void Fill(object owner, Transform parent, IList<Component> shared, int depth = 0)
        {
            for (var type = owner.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(Fields))
                {
                    if (!IsSerialized(f) || !ReferenceEquals(f.GetValue(owner), null)) continue;
                    var spec = SpecOf(type, f.Name);
                    var value = Make(f.FieldType, ChildName(f.Name), spec.Hidden ? Group(parent) : parent, shared, depth, spec.Count);
                    if (value != null) f.SetValue(owner, value);
                }
                Arrange(owner, type);
            }
        }

        /// <summary>The plain child "Group" of parent, which holds the objects kept switched off.</summary>
        static Transform Group(Transform parent)
        {
            return parent.Find("Group") ?? Child("Group", parent).transform;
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
            if (value is IList list && !(value is Object)) { foreach (var item in list) SetActive(item, active); return; }
            TransformOf(value).gameObject.SetActive(active);
        }
    }
}
