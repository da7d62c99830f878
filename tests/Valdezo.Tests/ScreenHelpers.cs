using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Valdezo.Tests
{
    /// <summary>Screens as the player builds them: a scene loaded, its parts found by the names the scene's wiring gives them, a button tapped.</summary>
    public static class Screen
    {
        /// <summary>Loads a scene (replacing the one before) and steps a frame so that its objects wake.</summary>
        public static T Load<T>(string scene) where T : Component
        {
            SceneManager.LoadScene(scene);
            EngineHost.Step(1.0f / 30);
            return Object.FindObjectOfType<T>();
        }

        /// <summary>The component of that type on the object of that name under root (a field's wired object: userNameLabel_ is "UserNameLabel").</summary>
        public static T Part<T>(Component root, string name) where T : Component
        {
            return root.GetComponentsInChildren<T>(true).First(c => c.name == name);
        }

        /// <summary>
        /// A dialog or part built in place as its prefab would be (wired, blank art; not a clone, since a clone keeps
        /// the original's references inside struct fields), woken, and initialised in a parent of its own when it is a dialog.
        /// </summary>
        public static T Dialog<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            var part = (T)ValdezoPlayer.Wiring.AddWired(go, typeof(T), new List<Component>());
            go.SetActive(true);
            var dialog = part as Valdezo.Dialog.BaseDialog;
            if (dialog != null) {
                dialog.Initialize(new GameObject(typeof(T).Name + "Parent"));
            }
            return part;
        }

        /// <summary>Taps a button: runs its onClick.</summary>
        public static void Tap(UIButton button)
        {
            EventDelegate.Execute(button.onClick);
        }
    }
}
