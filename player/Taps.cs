using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Valdezo.Scene.InGame;

namespace ValdezoPlayer
{
    /// <summary>
    /// The player's taps. What the screen waits for is every shown object (its widget not see-through) that the code listens to: an enabled script
    /// that takes a touch (OnClick, OnPress) with a delegate in one of its event lists or handlers (UIButton,
    /// UIToggle, UIEventTrigger, UIEventListener...), or with an enabled collider, and each shown row or cell of a list
    /// that takes the touches for its rows (a drag panel: its CellGroupList_; an animated list: its CellList_). A tap sends it what NGUI's camera sends to
    /// a touched collider: OnPress(true), OnPress(false), OnClick; a row's tap puts the pointer (Input.mousePosition) on
    /// the row, through the camera its list reads touches with, and sends them to the list. A typed text
    /// (text:input=value) is set on the shown input as typing sets it and confirmed as the keyboard's Done does, a
    /// slider's place (slider:name=0.5) as a drag sets it, a row dragged onto another of its list (drag:row=row) as a touch drags it, a list swiped along to
    /// a place of its content (scroll:list=place, 0 its start, 1 its end) as a finger drags it there a step a frame, a long tap (long:name) as a touch held two seconds; label:name prints what the shown labels of that name say. In a
    /// live, the girls' buttons and the pause button are shown too, which the live reads touches of by their place: a line naming one
    /// presses the screen on it, on a girl's (InGame/Girl: any) once a note is on it (InGameScene.NoteOn).
    /// </summary>
    static class Taps
    {
        static string shown_ = "", tappedOn_;
        static float tappedAt_, changedAt_, heldUntil_;
        static GameObject held_;
        /// <summary>The scroll view a swipe moves (scroll:list=place), and the place it goes to.</summary>
        static UIScrollView swiped_;
        static float swipeTo_;
        /// <summary>The way a swipe's first step moves the content.</summary>
        static Vector3 swipeWay_;
        /// <summary>How far a swipe's finger moves the content a frame at most: less than a list's row, which the list's code brings in a frame.</summary>
        const float SwipeStep = 100f;
        static readonly Dictionary<GameObject, long> shownSince_ = new Dictionary<GameObject, long>();
        static long shownCount_;
        static readonly HashSet<GameObject> listened_ = new HashSet<GameObject>();
        static readonly Dictionary<GameObject, MonoBehaviour> rows_ = new Dictionary<GameObject, MonoBehaviour>();

        /// <summary>
        /// What can be tapped now, in the order it came up (a pop-up's button after the screen's), the objects that only
        /// have a collider before those the code listens to, so the last is the newest button.
        /// </summary>
        public static List<GameObject> Targets()
        {
            var found = new List<GameObject>();
            listened_.Clear();
            rows_.Clear();
            foreach (var m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                var type = m.GetType();
                if (!m.enabled || !Takes(type, "OnClick") && !Takes(type, "OnPress") || m is UIButton && !((UIButton)m).isEnabled || Unseen(m) || Clipped(m)) continue;
                var collider = m.GetComponent<Collider>();
                if (Listened(m)) listened_.Add(m.gameObject);
                if (listened_.Contains(m.gameObject) || collider != null && collider.enabled) found.Add(m.gameObject);
                if (collider == null || !collider.enabled) continue;
                foreach (var row in Rows(m))
                {
                    rows_[row] = m;
                    listened_.Add(row);
                    found.Add(row);
                }
            }
            found.AddRange(InGameScene.Buttons().Select(b => b.gameObject));
            var targets = found.Distinct().OrderBy(g => g.GetInstanceID()).ToList();
            foreach (var gone in shownSince_.Keys.Except(targets).ToList()) shownSince_.Remove(gone);
            foreach (var g in targets) if (!shownSince_.ContainsKey(g)) shownSince_[g] = ++shownCount_;
            return targets.OrderBy(g => listened_.Contains(g)).ThenBy(g => shownSince_[g]).ToList();
        }

        /// <summary>
        /// True when the screen waits for a tap: something shown that the code listens to, for a second (as a player
        /// takes to react, and a pop-up to open), and after a tap, what is shown has changed or a few seconds have
        /// passed (so typed-ahead lines tap the next screens, not this one again).
        /// </summary>
        public static bool Waiting { get { return held_ == null && (listened_.Count > 0 || EngineHost.ScreenPolled) && Time.time >= changedAt_ + 1f && (shown_ != tappedOn_ || Time.time >= tappedAt_ + 3f); } }

        /// <summary>Prints what the screen waits for when that changes.</summary>
        public static void Show(List<GameObject> targets)
        {
            var text = string.Join("\n", targets.Select((g, i) => "  [" + (i + 1) + "] " + NameOf(g)));
            if (text == shown_) return;
            shown_ = text;
            changedAt_ = Time.time;
            if (listened_.Count > 0) Console.WriteLine("player: waiting for a tap (Enter taps the last; a number or a name picks one):\n" + text);
        }

        /// <summary>Taps the target that line names (its number, or a part of its name), or the newest one for an empty line, or the screen itself where a script asks for a press (screen:display, the display shown), or types a text (text:input=value) or a slider's place (slider:name=value), or drags a row onto another (drag:row=row), or swipes a list (scroll:list=place), or holds a tap two seconds (long:name), or prints the shown labels' text (label:name). False when nothing waits for a tap or the named one isn't shown (yet).</summary>
        public static bool Tap(string line, List<GameObject> targets)
        {
            line = line.Trim();
            bool text = line.StartsWith("text:", StringComparison.OrdinalIgnoreCase);
            if ((text || line.StartsWith("slider:", StringComparison.OrdinalIgnoreCase)) && line.Contains('='))
            {
                // the newest shown input (slider) whose path holds the name gets the value as typing (a drag to that
                // place, 0 to 1) gives it: its onChange runs, and the keyboard's Done confirms a text (its onSubmit runs)
                var name = line.Substring(line.IndexOf(':') + 1, line.IndexOf('=') - line.IndexOf(':') - 1);
                var value = line.Substring(line.IndexOf('=') + 1);
                var part = (text ? UnityEngine.Object.FindObjectsOfType<UIInput>() : UnityEngine.Object.FindObjectsOfType<UIProgressBar>().Cast<MonoBehaviour>())
                    .Where(i => i.enabled && PathOf(i.gameObject).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(i => i.GetInstanceID()).LastOrDefault();
                if (part == null) return false;
                if (part is UIInput)
                {
                    ((UIInput)part).value = value;
                    ((UIInput)part).Submit();
                }
                else ((UIProgressBar)part).value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                Console.WriteLine("player: " + (text ? "text " : "slider ") + PathOf(part.gameObject) + " = \"" + value + "\"");
                tappedOn_ = shown_;
                tappedAt_ = Time.time;
                return true;
            }
            if (line.StartsWith("label:", StringComparison.OrdinalIgnoreCase))
            {
                // what the shown labels whose path holds the name say (a code the screen gives to note down); no tap
                var labels = UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.enabled && !Unseen(l) && PathOf(l.gameObject).IndexOf(line.Substring(6), StringComparison.OrdinalIgnoreCase) >= 0)
                    .OrderBy(l => l.GetInstanceID()).ToList();
                foreach (var label in labels) Console.WriteLine("player: label " + PathOf(label.gameObject) + " = \"" + label.text + "\"");
                return labels.Count > 0;
            }
            if (line.Length > 0 && EngineHost.ScreenPolled && ScreenName().IndexOf(line, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // a press of the screen itself, where a script asks for one (a result's count-up and its end), at its middle
                Console.WriteLine("player: tap " + ScreenName());
                Input.mousePosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
                EngineHost.PressScreen();
                tappedOn_ = shown_;
                tappedAt_ = Time.time;
                return true;
            }
            // a button of a live: the screen is pressed on it, on a girl's once a note is on it, on the mirror ball once the combo
            // shows it (its sprite; the line waits till then); the next such line waits for the next note
            var buttons = InGameScene.Buttons().Where(b => line.Length > 0 && PathOf(b.gameObject).IndexOf(line, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            if (buttons.Count > 0)
            {
                var button = buttons.FirstOrDefault(b => b is GirlButton ? InGameScene.NoteOn((GirlButton)b) : !(b is MirrorBallButtonBase) || b.GetComponent<SpriteRenderer>().enabled);
                if (button == null) return false;
                Console.WriteLine("player: tap " + PathOf(button.gameObject) + (button is GirlButton ? " (a note on it)" : ""));
                InGameScene.Press(button);
                return true;
            }
            if (targets.Count == 0) return false;
            if (line.StartsWith("drag:", StringComparison.OrdinalIgnoreCase) && line.Contains('='))
            {
                // a row pressed, dragged onto another row of its list (the unit's order) and let go there, as a touch does
                var from = Named(line.Substring(5, line.IndexOf('=') - 5), targets);
                var onto = Named(line.Substring(line.IndexOf('=') + 1), targets);
                if (from == null || onto == null || !rows_.ContainsKey(from) || rows_.GetValueOrDefault(onto) != rows_[from]) return false;
                Console.WriteLine("player: drag " + NameOf(from) + " onto " + NameOf(onto));
                var rows = rows_[from];
                var end = Pointer(rows, onto);
                Input.mousePosition = Pointer(rows, from);
                rows.gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                var delta = end - Input.mousePosition;
                Input.mousePosition = end;
                rows.gameObject.SendMessage("OnDrag", new Vector2(delta.x, delta.y), SendMessageOptions.DontRequireReceiver);
                rows.gameObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                tappedOn_ = shown_;
                tappedAt_ = Time.time;
                return true;
            }
            if (line.StartsWith("scroll:", StringComparison.OrdinalIgnoreCase) && line.Contains('='))
            {
                // a finger put on the list (at its place) and swiped along it, frame by frame, until its scroll view shows that place of its content (Swipe)
                var swiped = Named(line.Substring(7, line.IndexOf('=') - 7), targets.Where(g => g.GetComponentInChildren<UIScrollView>() != null).ToList());
                if (swiped == null) return false;
                swiped_ = swiped.GetComponentInChildren<UIScrollView>();
                swipeTo_ = float.Parse(line.Substring(line.IndexOf('=') + 1), System.Globalization.CultureInfo.InvariantCulture);
                swipeWay_ = Vector3.zero;
                Console.WriteLine("player: scroll " + NameOf(swiped) + " to " + swipeTo_.ToString(System.Globalization.CultureInfo.InvariantCulture));
                var at = NGUITools.FindCameraForLayer(swiped.layer).WorldToScreenPoint(swiped.transform.position);
                Input.mousePosition = new Vector3(at.x, at.y, 0f);
                swiped.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                held_ = swiped;
                heldUntil_ = Time.time;
                return true;
            }
            // a long tap (long:name) holds the press for two seconds before letting go
            bool hold = line.StartsWith("long:", StringComparison.OrdinalIgnoreCase);
            var target = Named(hold ? line.Substring(5) : line, targets);
            if (target == null) return false;
            Console.WriteLine("player: " + (hold ? "long tap " : "tap ") + NameOf(target));
            MonoBehaviour list;
            if (rows_.TryGetValue(target, out list))
            {
                Input.mousePosition = Pointer(list, target);
                target = list.gameObject;
            }
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            held_ = target;
            heldUntil_ = Time.time + (hold ? 2f : 0f);
            Release();
            return true;
        }

        /// <summary>Lets go of the pressed target once its press has lasted (at once for a tap; a swipe once it is there), as the touch's end sends it: OnPress(false), and OnClick but after a swipe.</summary>
        public static void Release()
        {
            if (held_ == null || Time.time < heldUntil_ || swiped_ != null && Swipe()) return;
            var target = held_;
            held_ = null;
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (swiped_ == null) target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            swiped_ = null;
            tappedOn_ = shown_;
            tappedAt_ = Time.time;
        }

        /// <summary>
        /// A frame of a swipe: the finger moves (Input.mousePosition, the list gets OnDrag) a step towards where the scroll view shows the swipe's
        /// place of its content, 0 its start and 1 its end as its bounds hold them now (SetDragAmount's place; the rows the list's code brings in as
        /// it moves widen them); false once it is there, once that place lies back the way it came (the list goes no further: its code moved its rows
        /// back), or when the list did not follow the finger (its drag off).
        /// </summary>
        static bool Swipe()
        {
            var view = swiped_;
            var at = view.transform.localPosition;
            view.InvalidateBounds();
            view.SetDragAmount(swipeTo_, swipeTo_, false);
            var left = view.transform.localPosition - at;
            view.MoveRelative(-left);
            if (swipeWay_ == Vector3.zero) swipeWay_ = left;
            if (left.magnitude < 1f || Vector3.Dot(left, swipeWay_) <= 0f) return false;
            var camera = NGUITools.FindCameraForLayer(held_.layer);
            var from = Input.mousePosition;
            var finger = view.transform.parent.InverseTransformPoint(camera.ScreenToWorldPoint(from)) + (left.magnitude > SwipeStep ? left * (SwipeStep / left.magnitude) : left);
            var to = camera.WorldToScreenPoint(view.transform.parent.TransformPoint(finger));
            Input.mousePosition = new Vector3(to.x, to.y, 0f);
            held_.SendMessage("OnDrag", new Vector2(Input.mousePosition.x - from.x, Input.mousePosition.y - from.y), SendMessageOptions.DontRequireReceiver);
            return (view.transform.localPosition - at).magnitude > 0.01f;
        }

        /// <summary>The target a line names: its number, or the newest whose name holds the line, or the newest for an empty line.</summary>
        static GameObject Named(string line, List<GameObject> targets)
        {
            int n;
            // a row named by its place (...#1) is that row, not the tenth
            return int.TryParse(line, out n) && n >= 1 && n <= targets.Count ? targets[n - 1]
                : line.Length > 0 ? targets.LastOrDefault(g => line.Contains('#') ? NameOf(g).EndsWith(line, StringComparison.OrdinalIgnoreCase) : NameOf(g).IndexOf(line, StringComparison.OrdinalIgnoreCase) >= 0) : targets.Last();
        }

        /// <summary>The pointer on a list's row, through the camera the list reads touches with.</summary>
        static Vector3 Pointer(MonoBehaviour list, GameObject row)
        {
            var at = ((Camera)GameTypes.GetValue(list, "CachedCamera_")).WorldToScreenPoint(row.transform.position);
            return new Vector3(at.x, at.y, 0f);
        }

        /// <summary>True when a public event list of m holds a delegate, a public handler of m is set, or an event field of m (a touch's onClick_) is.</summary>
        static bool Listened(MonoBehaviour m)
        {
            foreach (var f in m.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var value = f.GetValue(m);
                if (value is List<EventDelegate> list ? list.Any(d => d != null && d.isValid) : value is Delegate) return true;
            }
            for (var t = m.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                if (t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(f => f.GetValue(m) is EventDelegate d && d.isValid)) return true;
            return false;
        }

        /// <summary>The shown rows or cells of a list that takes their touches (its CellGroupList_, or an animated list's CellList_, the most derived class's), in the list's order; none for anything else. A cell the list keeps shrunk to nothing (unused), parks off the screen or keeps under a faded-out panel (the hidden menu) is not shown.</summary>
        static IEnumerable<GameObject> Rows(MonoBehaviour list)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var groups = list.GetType().GetProperty("CellGroupList_", any)?.GetValue(list) as IEnumerable;
            var cells = groups?.Cast<IEnumerable>().SelectMany(g => g.Cast<Component>()) ?? (list.GetType().GetProperties(any).FirstOrDefault(p => p.Name == "CellList_")?.GetValue(list) as IEnumerable)?.Cast<Component>();
            return cells == null ? Enumerable.Empty<GameObject>() : cells
                .Where(c => c != null && c.gameObject.activeInHierarchy && !Unseen(c) && !Clipped(c) && (c.GetComponent<UIRect>() == null || c.GetComponent<UIRect>().finalAlpha > 0f))
                .Select(c => c.gameObject);
        }

        /// <summary>True when NGUI's camera would pass the object by: its widget, or the nearest one above, is see-through (a hidden menu), it is shrunk to
        /// nothing (a list's unused row), or the game has put it a screen or more off the screen (a carousel's row with no item; a list's later rows that
        /// the player's layout leaves just below the screen stay, as its scroll view would bring them up). The screen is that of the camera NGUI's touch
        /// reads the object through (a UICamera whose view and event mask hold its layer): the live's cameras carry none, so nothing there is off it.</summary>
        static bool Unseen(Component m)
        {
            var rect = NGUITools.FindInParents<UIRect>(m.gameObject);
            var camera = UICamera.list.buffer.Take(UICamera.list.size).FirstOrDefault(u => u.cachedCamera != null && u.cachedCamera.enabled && (u.cachedCamera.cullingMask & u.eventReceiverMask & 1 << m.gameObject.layer) != 0)?.cachedCamera;
            var at = camera != null ? camera.WorldToViewportPoint(m.transform.position) : new Vector3(0.5f, 0.5f, 0f);
            return rect != null && rect.finalAlpha < 0.001f || m.transform.lossyScale == Vector3.zero || at.x < -1f || at.x > 2f || at.y < -1f || at.y > 2f;
        }

        /// <summary>True when the object's widget lies wholly outside the clip region of a clipping panel above it (a list's spare cell left where it was), where NGUI's touch doesn't reach it.</summary>
        static bool Clipped(Component m)
        {
            var widget = m.GetComponent<UIWidget>();
            return widget != null && m.GetComponentsInParent<UIPanel>().Any(p => !p.IsVisible(widget));
        }

        static bool Takes(Type type, string message)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                if (type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == message)) return true;
            return false;
        }

        static string ScreenName() { return "screen:" + Valdezo.Scene.GameManager.Instance_.CurrentDisplay_; }

        /// <summary>A target's path, a row's with its place in its list (#2).</summary>
        static string NameOf(GameObject go)
        {
            MonoBehaviour list;
            return rows_.TryGetValue(go, out list) ? PathOf(go) + "#" + (Rows(list).ToList().IndexOf(go) + 1) : PathOf(go);
        }

        static string PathOf(GameObject go)
        {
            var path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }
    }
}
