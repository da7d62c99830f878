using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ValdezoPlayer
{
    /// <summary>
    /// Resources.Load of a prefab: a blank placeholder carrying the component the code asks of it, wired as the
    /// prefab would be (see Wiring), on a root with a UIPanel as the game's UI prefabs have. Loaded as a GameObject, a prefab under Prefab/ carries the game's component of
    /// its file's name (acceptableUsePolicyPopUp, SimpleWebViewDialog...), or the one named in Named.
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

        public static Object Load(string path, Type type)
        {
            var file = Path.GetFileName(path);
            Type component = null;
            if (typeof(Component).IsAssignableFrom(type)) component = type;
            else if ((type == typeof(Object) || type == typeof(GameObject)) && path.StartsWith("Prefab/")) component = ComponentNamed(file);
            if (component == null || component.IsAbstract) return null;
            var prefab = EngineHost.NewPrefab(file);
            prefab.AddComponent<UIPanel>();
            var c = prefab.GetComponent(component) ?? prefab.AddComponent(component);
            Wiring.Fill(c, prefab.transform, new List<Component>());
            return typeof(Component).IsAssignableFrom(type) ? (Object)c : prefab;
        }

        static Type ComponentNamed(string file)
        {
            if (components_ == null)
                components_ = GameTypes.All.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                    .ToLookup(t => t.Name.ToLowerInvariant());
            var named = Named.FirstOrDefault(n => n[0] == file);
            return components_[(named != null ? named[1] : file).ToLowerInvariant()].FirstOrDefault();
        }
    }
}
