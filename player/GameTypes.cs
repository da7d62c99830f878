using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ValdezoPlayer
{
    /// <summary>
    /// The game's classes looked up by name, so the player builds while many of them are still out of the build.
    /// </summary>
    static class GameTypes
    {
        static readonly Assembly game_ = typeof(Valdezo.Scene.ScreenResize.ScreenResizeWait).Assembly;
        static Type[] all_;

        public static Assembly Game { get { return game_; } }

        /// <summary>Every class of the game.</summary>
        public static Type[] All
        {
            get
            {
                if (all_ != null) return all_;
                try { all_ = game_.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all_ = e.Types.Where(t => t != null).ToArray(); }
                return all_;
            }
        }

        /// <summary>The game's class of that full name, or null while it is out of the build.</summary>
        public static Type Get(string fullName) { return game_.GetType(fullName); }

        /// <summary>The concrete classes of the game derived from the class of that full name.</summary>
        public static IEnumerable<Type> Derived(string baseName)
        {
            var b = Get(baseName);
            return b == null ? Enumerable.Empty<Type>() : All.Where(t => b.IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters);
        }

        #region members by name
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        /// <summary>The value of a field or property (static when target is a Type).</summary>
        public static object GetValue(object target, string name)
        {
            var type = target as Type ?? target.GetType();
            var owner = target is Type ? null : target;
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, Any);
                if (p != null) return p.GetValue(owner);
                var f = t.GetField(name, Any);
                if (f != null) return f.GetValue(owner);
            }
            throw new MissingMemberException(type.FullName, name);
        }

        /// <summary>Sets a field or property (static when target is a Type).</summary>
        public static void SetValue(object target, string name, object value)
        {
            var type = target as Type ?? target.GetType();
            var owner = target is Type ? null : target;
            var p = type.GetProperty(name, Any);
            if (p != null) { p.SetValue(owner, value); return; }
            var f = type.GetField(name, Any);
            if (f == null) throw new MissingMemberException(type.FullName, name);
            f.SetValue(owner, value);
        }

        /// <summary>Calls the method of that name taking as many arguments (static when target is a Type).</summary>
        public static object Call(object target, string name, params object[] args)
        {
            var type = target as Type ?? target.GetType();
            var m = type.GetMethods(Any).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            return m.Invoke(target is Type ? null : target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        #endregion
    }
}
