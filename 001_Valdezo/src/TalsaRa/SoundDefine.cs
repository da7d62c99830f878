/*
 * Holds sound setup as a Unity asset. Sound effects map a name to a file name and are grouped
 * under a group name, and BGM entries add the float fields loopSTime and loopETime. The nested
 * classes are marked serializable so Unity saves their lists inside the asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TalsaRa
{
    [System.Serializable]
    public class SoundDefine : ScriptableObject
    {
        [System.Serializable]
        public class SE
        {
            public string name;
            public string fileName;
        }
        [System.Serializable]
        public class SEGroup
        {
            public string groupName;
            public List<SE> se;

            public SEGroup()
            {
                se = new List<SE>();
            }
        }
        [System.Serializable]
        public class BGM
        {
            public string name;
            public string fileName;
            public float loopSTime;
            public float loopETime;
        }

        public List<SEGroup> seGroup;
        public List<BGM> bgm;

        /// <summary>
        /// Unity can leave these lists null on a new asset, so OnEnable replaces a null list with
        /// an empty one and code that reads seGroup or bgm never gets null.
        /// </summary>
        private void OnEnable()
        {
            if (seGroup == null)
            {
                seGroup = new List<SEGroup>();
            }
            if (bgm == null)
            {
                bgm = new List<BGM>();
            }
        }

        
    }
}
