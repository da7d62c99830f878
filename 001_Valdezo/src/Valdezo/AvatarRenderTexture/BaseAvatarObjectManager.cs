using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.AvatarRenderTexture
{
    /// <summary>
    /// Holds the objects of a render texture scene (avatars, cameras) by key, and releases them.
    /// </summary>
    public class BaseAvatarObjectManager<T> : MonoBehaviour where T : Component
    {
        protected Dictionary<int, T> objectDictionary_ = new Dictionary<int, T>();

        /// <summary> The object under the key; null when none is held. </summary>
        public T GetObject(int index)
        {
            T target;
            objectDictionary_.TryGetValue(index, out target);
            return target;
        }

        public Dictionary<int, T>.Enumerator GetEnumerator()
        {
            return objectDictionary_.GetEnumerator();
        }

        /// <summary>
        /// Destroys the object under the key and forgets it; every object when index is -1.
        /// </summary>
        public virtual void ReleaseAvatarObject(int index = -1)
        {
            if (index != -1)
            {
                T target;
                if (objectDictionary_.TryGetValue(index, out target))
                {
                    objectDictionary_.Remove(index);
                    if (target != null)
                    {
                        Destroy(target.gameObject);
                    }
                }
                return;
            }
            foreach (var item in objectDictionary_)
            {
                if (item.Value != null)
                {
                    Destroy(item.Value.gameObject);
                }
            }
            objectDictionary_.Clear();
        }

        /// <summary> Releases every object but the one under the key. </summary>
        public void RemoveWithOutSpecificIndex(int index)
        {
            foreach (var key in new List<int>(objectDictionary_.Keys))
            {
                if (key != index)
                {
                    ReleaseAvatarObject(key);
                }
            }
        }
    }
}
