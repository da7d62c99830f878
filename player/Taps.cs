using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace ValdezoPlayer
{
    /// <summary>
    /// The player's taps. What the screen waits for is every shown object that the code listens to: an enabled
    /// UIButton or UIEventTrigger with a delegate in its lists, a UIEventListener with a handler, or an enabled
    /// collider beside a script that takes OnClick. A tap sends it what NGUI's camera sends to a touched collider:
    /// OnPress(true), OnPress(false), OnClick.
    /// </summary>
    static class Taps
    {
        static string shown_ = "";

        /// <summary>What can be tapped now, oldest first.</summary>
        public static List<GameObject> Targets()
        {
            var found = new List<GameObject>();
            foreach (var b in UnityEngine.Object.FindObjectsOfType<UIButton>())
                if (b.isEnabled && Listened(b.onClick)) found.Add(b.gameObject);
            foreach (var t in UnityEngine.Object.FindObjectsOfType<UIEventTrigger>())
                if (t.enabled && (Listened(t.onClick) || Listened(t.onPress) || Listened(t.onRelease))) found.Add(t.gameObject);
            foreach (var l in UnityEngine.Object.FindObjectsOfType<UIEventListener>())
                if (l.enabled && l.onPress != null) found.Add(l.gameObject);
            foreach (var c in UnityEngine.Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.GetComponents<MonoBehaviour>().Any(m => m.enabled && Takes(m.GetType(), "OnClick"))) found.Add(c.gameObject);
            return found.Distinct().OrderBy(g => g.GetInstanceID()).ToList();
        }

        /// <summary>Prints what the screen waits for when that changes.</summary>
        public static void Show(List<GameObject> targets)
        {
            var text = string.Join("\n", targets.Select((g, i) => "  [" + (i + 1) + "] " + PathOf(g)));
            if (text == shown_) return;
            shown_ = text;
            if (targets.Count > 0) Console.WriteLine("player: waiting for a tap (Enter taps the last; a number or a name picks one):\n" + text);
        }

        /// <summary>Taps the target that line names (its number, or a part of its name), else the newest one. False when nothing waits for a tap.</summary>
        public static bool Tap(string line, List<GameObject> targets)
        {
            if (targets.Count == 0) return false;
            line = line.Trim();
            int n;
            var target = int.TryParse(line, out n) && n >= 1 && n <= targets.Count ? targets[n - 1]
                : targets.LastOrDefault(g => line.Length > 0 && PathOf(g).IndexOf(line, StringComparison.OrdinalIgnoreCase) >= 0) ?? targets.Last();
            Console.WriteLine("player: tap " + PathOf(target));
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            shown_ = "";
            return true;
        }

        static bool Listened(List<EventDelegate> list) { return list != null && list.Any(d => d != null && d.isValid); }

        static bool Takes(Type type, string message)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                if (type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == message)) return true;
            return false;
        }

        static string PathOf(GameObject go)
        {
            var path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }
    }
}
