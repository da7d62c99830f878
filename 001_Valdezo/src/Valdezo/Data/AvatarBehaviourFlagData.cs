/*
 * Pairs a script id with a list of int ids copied in order from the params array, and calling with
 * no ids gives an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Data
{
    [System.Serializable]
    public class AvatarBehaviourFlagData
    {
        [SerializeField] public int ScriptId;
        [SerializeField] public List<int> IdList;

        public AvatarBehaviourFlagData(int scriptId, params int[] ids)
        {
            this.ScriptId = scriptId;

            IdList = new List<int>();
            for (int i=0; i<ids.Length; i++){
                IdList.Add(ids[i]);
            }
       }
    }
}
