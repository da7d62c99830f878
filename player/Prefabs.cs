using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ValdezoPlayer
{
    /// <summary>
    /// Resources.Load of a prefab: a blank placeholder carrying the component the code asks of it, wired as the
    /// prefab would be (see Wiring). Loaded as a GameObject, a prefab under Prefab/ carries the component that Named
    /// gives, else the game's component whose public path field names it (a dialog's PREFAB_PATH), else the one of its
    /// file's name (acceptableUsePolicyPopUp...), else it is a blank sprite (a dialog's overlay). Anything else is
    /// left to the engine stand-in (a text file, a blank object).
    /// </summary>
    static class Prefabs
    {
        /// <summary>
        /// Prefab files whose component is named otherwise: (file name, class on the root or "", classes of the children
        /// that the code finds by their class's name).
        /// </summary>
        static readonly string[][] Named =
        {
            new[] { "CommonUI_", "CommonUIManager" },
            new[] { "tutorialObject", "tutorialScript" },
            new[] { "EventManager", "", "ScriptEngine", "ScriptExecute" },
        };

        static ILookup<string, Type> components_;
        static Dictionary<string, Type> pathOwners_;

        public static Object Load(string path, Type type)
        {
            var file = Path.GetFileName(path);
            Type component = null;
            string[] named = null;
            if (typeof(Component).IsAssignableFrom(type)) component = type;
            else if ((type == typeof(Object) || type == typeof(GameObject)) && path.StartsWith("Prefab/"))
            {
                named = Named.FirstOrDefault(n => n[0] == file);
                component = named != null ? Class(named[1]) : ComponentOf(path);
            }
            if (component != null && component.IsAbstract || component == null && !path.StartsWith("Prefab/")) return null;
            var prefab = EngineHost.NewPrefab(file);
            Component c = null;
            if (component != null) c = Wiring.AddWired(prefab, component, new List<Component>());
            else Wiring.Blank(prefab, null);
            foreach (var child in named?.Skip(2) ?? Enumerable.Empty<string>())
            {
                if (Class(child) == null) continue;
                var go = new GameObject(child);
                go.transform.SetParent(prefab.transform, false);
                Wiring.AddWired(go, Class(child), new List<Component>());
            }
            return typeof(Component).IsAssignableFrom(type) ? (Object)c : prefab;
        }

        static Type Class(string name)
        {
            Index();
            return name.Length == 0 ? null : components_[name.ToLowerInvariant()].FirstOrDefault();
        }

        static Type ComponentOf(string path)
        {
            Index();
            Type owner;
            return pathOwners_.TryGetValue(path, out owner) ? owner : components_[Path.GetFileName(path).ToLowerInvariant()].FirstOrDefault();
        }

        /// <summary>The game's components by name and by the prefab path their public path field names.</summary>
        static void Index()
        {
            if (components_ == null)
            {
                var types = GameTypes.All.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters).ToList();
                components_ = types.ToLookup(t => t.Name.ToLowerInvariant());
                pathOwners_ = new Dictionary<string, Type>();
                // A base class (BaseDialog) names the prefabs it loads for others, not its own.
                foreach (var t in types.Where(t => !types.Any(d => d.BaseType == t)))
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                        if (f.FieldType == typeof(string) && (f.IsLiteral || f.IsInitOnly) && f.Name.IndexOf("path", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            string value;
                            try { value = (string)(f.IsLiteral ? f.GetRawConstantValue() : f.GetValue(null)); }
                            catch (TypeInitializationException) { continue; }
                            if (value != null && !pathOwners_.ContainsKey(value)) pathOwners_[value] = t;
                        }
            }
        }
    }
}
