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
    /// prefab would be (see Wiring), on a root with a UIPanel as the game's UI prefabs have. Loaded as a GameObject, a
    /// prefab under Prefab/ carries the component that Named gives, else the game's component whose public path field
    /// names it (a dialog's PREFAB_PATH), else the one of its file's name (acceptableUsePolicyPopUp...).
    /// Anything else is left to the engine stand-in (a text file, a blank object).
    /// </summary>
    static class Prefabs
    {
        /// <summary>Prefab files whose component is named otherwise: (file name, class name).</summary>
        static readonly string[][] Named =
        {
            new[] { "CommonUI_", "CommonUIManager" },
            new[] { "tutorialObject", "tutorialScript" },
        };

        static ILookup<string, Type> components_;
        static Dictionary<string, Type> pathOwners_;

        public static Object Load(string path, Type type)
        {
            var file = Path.GetFileName(path);
            Type component = null;
            if (typeof(Component).IsAssignableFrom(type)) component = type;
            else if ((type == typeof(Object) || type == typeof(GameObject)) && path.StartsWith("Prefab/")) component = ComponentOf(path);
            if (component == null || component.IsAbstract) return null;
            var prefab = EngineHost.NewPrefab(file);
            prefab.AddComponent<UIPanel>();
            var c = prefab.GetComponent(component) ?? prefab.AddComponent(component);
            Wiring.Fill(c, prefab.transform, new List<Component>());
            return typeof(Component).IsAssignableFrom(type) ? (Object)c : prefab;
        }

        static Type ComponentOf(string path)
        {
            if (components_ == null)
            {
                var types = GameTypes.All.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters).ToList();
                components_ = types.ToLookup(t => t.Name.ToLowerInvariant());
                pathOwners_ = new Dictionary<string, Type>();
                foreach (var t in types)
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                        if (f.FieldType == typeof(string) && (f.IsLiteral || f.IsInitOnly) && f.Name.IndexOf("path", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            string value;
                            try { value = (string)(f.IsLiteral ? f.GetRawConstantValue() : f.GetValue(null)); }
                            catch (TypeInitializationException) { continue; }
                            if (value != null && !pathOwners_.ContainsKey(value)) pathOwners_[value] = t;
                        }
            }
            var file = Path.GetFileName(path);
            var named = Named.FirstOrDefault(n => n[0] == file);
            if (named != null) return components_[named[1].ToLowerInvariant()].FirstOrDefault();
            Type owner;
            return pathOwners_.TryGetValue(path, out owner) ? owner : components_[file.ToLowerInvariant()].FirstOrDefault();
        }
    }
}
