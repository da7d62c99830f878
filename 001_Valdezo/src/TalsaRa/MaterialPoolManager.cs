/*
 * Shares materials by string key with reference counting. New makes a fresh copy of the given
 * shader or material and hands it to _New, which either stores it as the pooled material or
 * discards it in favour of the one already stored. Release lowers the count and destroys the
 * material once no users remain. The pool object survives scene loads, and on destruction it
 * destroys every material still held.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace TalsaRa
{
    public class MaterialPoolManager : MonoBehaviourSingleton<MaterialPoolManager>
    {
        private class MaterialData
        {
            public Material mat;
            public int count = 0;
        }
        private SortedDictionary<string, MaterialData> _pool;

        protected override void OnAwake()
        {
            DontDestroyOnLoad(this.gameObject);
            _pool = new SortedDictionary<string, MaterialData>();
        }

        void OnDestroy()
        {
            foreach(var e in _pool)
            {
                GameObject.Destroy(e.Value.mat);
            }
            _pool.Clear();
            _pool = null;
        }

        /// <summary>
        /// The key alone decides sharing: a second call with "a" returns the first material even if
        /// built from another shader, and raises the count to 2. Two Release("a") calls are then
        /// needed before the material is destroyed.
        /// </summary>
        private Material _New(string materialKey, Material material)
        {
            MaterialData data = null;
            if (_pool.TryGetValue(materialKey, out data) == false)
            {
                data = new MaterialData();
                data.mat = material;
                data.count = 1;
                _pool.Add(materialKey, data);
            }
            else
            {
                data.count++;
                GameObject.Destroy(material);
            }
            return data.mat;
        }

        /// <summary>
        /// An unknown key only logs a warning, so releasing the same key too often does not throw.
        /// </summary>
        private void _Release(string materialKey)
        {
            MaterialData data = null;
            if (_pool.TryGetValue(materialKey, out data) == false)
            {
                Debug.LogWarning("Key not found");
                return;
            }

            data.count--;
            if (data.count <= 0)
            {
                GameObject.Destroy(data.mat);
                data.mat = null;
                _pool.Remove(materialKey);
            }
        }

        /// <summary>
        /// Both overloads copy their input, so the caller's shader or material is never the object
        /// stored or destroyed.
        /// </summary>
        public static Material New(string materialKey, Shader shader)
        {
            return Instance._New(materialKey, new Material(shader));
        }

        public static Material New(string materialKey, Material material)
        {
            return Instance._New(materialKey, new Material(material));
        }

        public static void Release(string materialKey)
        {
            Instance._Release(materialKey);
        }
    }
}
