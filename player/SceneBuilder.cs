using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Scene.InGame;
using Valdezo.Scene.ScreenResize;

namespace ValdezoPlayer
{
    /// <summary>
    /// Builds a scene as its scene file would, with blank art. The boot scene holds ScreenResizeWait and the PluginManager, "Empty" holds
    /// nothing, the live's InGameScene is built by InGameScene; any other scene is a UI root ("TheaterScene_UI Root", as the game looks one up) carrying the scene's
    /// manager (a ValdezoSceneManagerBase named after the scene), its camera, and one object for each display that
    /// DisplayStatusConst maps to the scene (by GameManager's scene names), each with its serialized references
    /// wired (see Wiring).
    /// </summary>
    static class SceneBuilder
    {
        /// <summary>The scene Unity loads first.</summary>
        public const string Boot = "BootScene";

        /// <summary>
        /// Objects a scene holds beside its displays that the code finds by name or waits for: the scene, the prefab each is
        /// made as (a blank object when none; one named as a game's script carries it, wired: the music video's controller),
        /// or "path:Class,Class" for a plain object with those parts (in a display's object: the pre-title's menu), then at semicolons the children the code finds in it
        /// (as Prefabs.Named gives them).
        /// </summary>
        static readonly string[][] SceneObjects = { new[] { "TheaterScene", "Prefab/tutorial/tutorialObject", "TheaterEffects;Recollection:Animator;Delusion:Animator;VoiceHeart:Animator", "TheaterDebug" }, new[] { "MusicSelectScene", "NormalDifficultyBar", "GoToModelDebugSceneButton" },
            new[] { "GirlsScene", "GirlsCharacterRender" }, new[] { "MusicVideoScene", "MusicVideoController" },
            new[] { "TitleScene", "TitleCommonParts" }, new[] { "PreTitleScene", "PreTitleSceneDisplay/TitleCommonParts:TitleCommonParts" } };

        /// <summary>Scenes whose manager is named otherwise: the scene, the manager's class (the ghost and soul events' scenes hold the event's, the theater's scripts' the theater list's).</summary>
        static readonly Dictionary<string, string> Managers = new Dictionary<string, string> { { "ResultInGameScene_Hiroi", "ImpressionUpDisplayManager" }, { "3DModelDebugScene", "ModelDebugSceneManager" },
            { "EventGhostScene", "EventScene" }, { "EventGhostResultScene", "EventResultScene" }, { "EventSoulScene", "EventScene" }, { "TheaterScene", "TheaterUIScene" } };

        /// <summary>Scenes whose UI root the code finds by another name: the scene, the root's name.</summary>
        static readonly Dictionary<string, string> RootNames = new Dictionary<string, string> { { "MusicSelectScene", "MusicSelectRotateScene_UIRoot" }, { "PrepareInGameScene", "PrepareInGameScene_UIRoot" }, { "GachaScene", "GachaScene_UIRoot" } };

        /// <summary>Displays whose object the code finds by another name than its class's: the class, the object's name.</summary>
        static readonly Dictionary<string, string> DisplayNames = new Dictionary<string, string> { { "IntroduceAnimationDisplayTop", "AnimationSelectorDisplay" } };

        /// <summary>Scenes whose displays the code finds each under a holder of its name (Root/SelectUnitDisplay/SelectUnitDisplay).</summary>
        static readonly string[] HeldDisplays = { "PrepareInGameScene" };

        static Dictionary<int, Type> displayClasses_;

        public static void Build(string name)
        {
            Console.WriteLine("player: scene " + name);
            if (name == Boot)
            {
                new GameObject("ScreenResizeWait").AddComponent<ScreenResizeWait>();
                new GameObject("PluginManager").AddComponent<PluginManager>();
                return;
            }
            if (name == "Empty") return;
            if (name == "InGameScene")
            {
                InGameScene.Build(typeof(InGamePlayManager), typeof(NotePlayManager));
                return;
            }

            var manager = ManagerClass(name);
            var displays = DisplayClasses(name);
            if (manager == null && displays.Count == 0)
            {
                Console.WriteLine("player: scene " + name + " has no manager nor display in the build yet");
                return;
            }
            var root = new GameObject(RootNames.GetValueOrDefault(name, name + "_UI Root"));
            // As a scene file's objects, they wake once their references are in place.
            root.SetActive(false);
            var uiRoot = root.AddComponent<UIRoot>();
            root.AddComponent<UIPanel>();
            var roots = new List<Component>();
            var camera = new GameObject("Camera");
            camera.transform.SetParent(root.transform, false);
            // NGUI's camera: orthographic over the root's height (the root keeps its scale here), so a screen point is a place on the UI.
            var uiCamera = camera.AddComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = uiRoot.activeHeight * 0.5f;
            roots.Add(uiCamera);
            roots.Add(camera.AddComponent<UICamera>());
            var wired = new List<Component>();
            if (manager != null) wired.Add(root.AddComponent(manager));
            foreach (var type in displays)
            {
                // Tagged with its class's name, as the parts that find their display by tag look for it (GiftListParts).
                var go = new GameObject(DisplayNames.GetValueOrDefault(type.Name, type.Name)) { tag = type.Name };
                var at = root.transform;
                if (HeldDisplays.Contains(name))
                {
                    at = new GameObject(type.Name).transform;
                    at.SetParent(root.transform, false);
                }
                go.transform.SetParent(at, false);
                wired.Add(go.AddComponent(type));
            }
            // A display's RequireComponent parts are on its object too, wired as it is.
            wired.AddRange(wired.ToList().SelectMany(c => c.GetComponents<MonoBehaviour>().Where(m => m != c && m.GetType().Assembly == GameTypes.Game)));
            roots.AddRange(wired);
            var objects = SceneObjects.Where(o => o[0] == name).SelectMany(o => o.Skip(1)).Select(e => e.Split(';')).ToList();
            // a plain object placed in a display's object (the pre-title's menu) is made before the displays' parts, as it stands before them in the scene
            Prefabs.AddChildren(root.transform, objects.Select(e => e[0]).Where(p => p.Contains(':')));
            foreach (var c in wired) Wiring.Fill(c, c.transform, roots);
            foreach (var entry in objects.Where(e => !e[0].Contains(':')))
            {
                var path = entry[0];
                var script = GameTypes.All.FirstOrDefault(t => t.Name == path && typeof(MonoBehaviour).IsAssignableFrom(t));
                var go = script != null ? Wiring.AddWired(new GameObject(path), script, roots).gameObject : (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
                go.name = path.Substring(path.LastIndexOf('/') + 1);
                go.transform.SetParent(root.transform, false);
                Prefabs.AddChildren(go.transform, entry.Skip(1));
            }
            if (name == "MusicVideoScene") InGameScene.Common();
            root.SetActive(true);
            Console.WriteLine("player:   " + string.Join(", ", wired.Select(c => c.GetType().Name)));
        }

        /// <summary>The scene's manager: the ValdezoSceneManagerBase class Managers names, or named as the scene, or as it with Manager, or its stem with SceneManager or DisplayManager.</summary>
        static Type ManagerClass(string scene)
        {
            var stem = scene.EndsWith("Scene") ? scene.Substring(0, scene.Length - 5) : scene;
            var names = new[] { Managers.GetValueOrDefault(scene), scene, scene + "Manager", stem + "SceneManager", stem + "DisplayManager" };
            var managers = GameTypes.Derived("Valdezo.Scene.ValdezoSceneManagerBase").ToList();
            foreach (var n in names)
            {
                var t = managers.FirstOrDefault(m => m.Name == n);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>The display classes that DisplayStatusConst maps to the scene of that name.</summary>
        static List<Type> DisplayClasses(string scene)
        {
            var result = new List<Type>();
            var gameManager = GameTypes.Get("Valdezo.Scene.GameManager");
            var statusConst = GameTypes.Get("Valdezo.Scene.DisplayStatusConst");
            if (gameManager == null || statusConst == null) return result;
            object sceneValue = null;
            foreach (DictionaryEntry e in (IDictionary)Probe(gameManager, c => GameTypes.GetValue(c, "ScenesNameDic")))
                if ((string)e.Value == scene) sceneValue = e.Key;
            if (sceneValue == null) return result;
            var classes = DisplayClassesByDisplay();
            foreach (DictionaryEntry e in (IDictionary)GameTypes.GetValue(statusConst, "displayStatucDic_"))
            {
                Type t;
                if (Equals(GameTypes.GetValue(e.Value, "scenes_"), sceneValue) && classes.TryGetValue(Convert.ToInt32(e.Key), out t) && !result.Contains(t))
                    result.Add(t);
            }
            return result;
        }

        /// <summary>Each DisplayBase class by the GameManager.Displays value it answers as Displays_.</summary>
        static Dictionary<int, Type> DisplayClassesByDisplay()
        {
            if (displayClasses_ != null) return displayClasses_;
            displayClasses_ = new Dictionary<int, Type>();
            foreach (var t in GameTypes.Derived("Valdezo.Scene.DisplayBase"))
            {
                try
                {
                    int display = Convert.ToInt32(Probe(t, c => GameTypes.GetValue(c, "Displays_")));
                    if (!displayClasses_.ContainsKey(display)) displayClasses_[display] = t;
                }
                catch (Exception e) { Console.WriteLine("player: cannot read the display of " + t.FullName + ": " + e.Message); }
            }
            return displayClasses_;
        }

        /// <summary>Reads a value from a new component of that type on an object outside the scene (no Awake), then drops it.</summary>
        static object Probe(Type type, Func<Component, object> read)
        {
            var holder = EngineHost.NewPrefab("probe");
            try { return read(holder.AddComponent(type)); }
            finally { UnityEngine.Object.DestroyImmediate(holder); }
        }
    }
}
