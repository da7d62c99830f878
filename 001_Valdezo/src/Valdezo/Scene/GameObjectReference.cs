/*
 * Looks up GameObjects by name through a Dictionary. Add throws on a duplicate name, as
 * Dictionary.Add does, while GetValue returns null for a name it does not know.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene
{
    public class GameObjectReference
    {
        private Dictionary<string , GameObject> gameObjectReference = new Dictionary<string , GameObject>();
        
        public GameObjectReference()
        {
        }
        
        public void Clear()
        {
            gameObjectReference.Clear();
        }
        
        /// <summary>
        /// The ref only passes the reference in. The object stored is whatever the caller's
        /// variable held at call time, and later changes to that variable are not seen.
        /// </summary>
        public void Add(string name , ref GameObject go)
        {
           gameObjectReference.Add(name , go);
        }
        
        public void Remove(string name)
        {
           gameObjectReference.Remove(name);
        }

        public GameObject GetValue(string name)
        {
            if (gameObjectReference.ContainsKey(name))
            {
                return gameObjectReference[name];
            }
            else
            {
                return null;
            }
        }
    }
}
