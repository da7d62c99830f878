/*
 * Builds the scene debug menus. Each DebugMenuBase subclass fills a list of zero-padded "NNN" or
 * "NNN:name" strings in OnSetup, taken from a fixed count, master data or CSV rows. It passes that
 * list to MakeDebugPanel at x=662, along with an EventDelegate bound to its own OnClick. OnClick
 * first calls SetLabel, then reads the selection fields it inherits (selectedIndex, selectedLabel
 * or selectedName) to drive a singleton such as the background, ScriptCharacter,
 * ScriptCharacter2d, EventManager2 or the texture cacher. Most menus pass selectedIndex straight
 * through, so the order of each list decides what each entry shows.
 */
using UnityEngine;
using Valdezo.Effect;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.AvatarRenderTexture;
using Valdezo.EventScript;
using Valdezo.Utility;
using Valdezo.Debug;

namespace Valdezo.Debug
{
    /// <summary>
    /// メニュー最上位
    /// </summary>
    public class DebugMenuTop : DebugMenuBase
    {
        public DebugMenuTop() : base() { }
        public DebugMenuTop(string name, string label)
        {
            menuName = name;
            menuLabel = label; 
        }

        /// <summary>
        /// The top level builds no panel and does nothing on click, unlike every submenu below it.
        /// </summary>
        public override void OnSetup(GameObject parent)
        {
        }

        public override void OnClick()
        {
        }
    }

    /// <summary>
    /// デバッグメニュー・背景
    /// </summary>
    public class DebugMenuBackground : DebugMenuBase
    {
        public DebugMenuBackground() : base() { }
        public DebugMenuBackground(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Entries are bare zero-padded numbers from 000 to 199 with no ":" part, so the text
            // of any entry parses as an int, as OnClick needs.
            string[] strList = new string[200];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = i.ToString("000");
            }
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBackground", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();

            // The parsed number is used as the background id; for example, entry "042" requests
            // background 42.
            CommonUIManager.Instance_.Background_.SetById(int.Parse(selectedLabel), false);
        }
    }

    /// <summary>
    /// デバッグメニュー・アバター
    /// </summary>
    public class DebugMenuAvatar : DebugMenuBase
    {
        public DebugMenuAvatar(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            int index = 0;
            // The array is sized to the master avatar count and filled in enumeration order, so a
            // position in the list follows master order, not Avatar_id.
            string[] strList = new string[DataManager.MasterData.MasterAvatar.Count];
            foreach (MasterAvatar item in DataManager.MasterData.MasterAvatar)
            {
                strList[index++] = item.Avatar_id.ToString("000") + ":" + item.Name;
            }
            
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuAvatar", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
            // Any existing avatar is released first. Position 0 then only clears; any other
            // position starts the ShowAvatar coroutine with the list position, not the Avatar_id.
            if (selectedIndex != 0)
            {
                StartCoroutine(EventManager2.Instance.ShowAvatar(selectedIndex));
            }
        }
    }

    /// <summary>
    /// デバッグメニュー・モデル衣装３Ｄ
    /// </summary>
    public class DebugMenuCostume3D : DebugMenuBase
    {
        public DebugMenuCostume3D() : base() { }
        public DebugMenuCostume3D(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Sixteen plain numbered entries, 000 to 015; OnClick only updates the label.
            string[] strList = new string[16];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = i.ToString("000");
            }
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuCostume3D", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
        }
    }

    /// <summary>
    /// デバッグメニュー・モデルモーション３Ｄ
    /// </summary>
    public class DebugMenuMotion : DebugMenuBase
    {
        public DebugMenuMotion() : base() { }
        public DebugMenuMotion(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Each CSV row gives column 0 as a zero-padded id and column 3 as its name. int.Parse
            // throws if column 0 is not numeric, and an empty CSV gives an empty panel.
            var lst = CsvFile.Instance.GetStoryMotionCsv();

            string[] strList = new string[lst.Count];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = int.Parse(lst[i][0]).ToString("000") + ":" + lst[i][3];
            }
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            // The list position, not the parsed column-0 id, is passed to LoadPlayMotion.
            ScriptCharacter.Instance.LoadPlayMotion(selectedIndex);
        }
    }

    /// <summary>
    /// デバッグメニュー・表情モーション３Ｄ
    /// </summary>
    public class DebugMenuFacial3D : DebugMenuBase
    {
        public DebugMenuFacial3D() : base() { }
        public DebugMenuFacial3D(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Same layout as the motion menu, but the name comes from column 2 of the facial CSV.
            var lst = CsvFile.Instance.GetFacialMotionCsv();

            string[] strList = new string[lst.Count];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = int.Parse(lst[i][0]).ToString("000") + ":" + lst[i][2];
            }
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            // Applies the facial motion at the clicked list position; the second argument is fixed
            // at 0.1f for every entry.
            ScriptCharacter.Instance.SetFacialMotion(selectedIndex, 0.1f);
        }
    }

    /// <summary>
    /// デバッグメニュー・キャラクター
    /// </summary>
    public class DebugMenuCharacter : DebugMenuBase
    {
        public DebugMenuCharacter() : base() { }
        public DebugMenuCharacter(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            int index = 0;
            // Sized and filled in master enumeration order, so a list position is not the same as
            // Character_id.
            string[] strList = new string[DataManager.MasterData.MasterCharacter.Count];
            foreach (MasterCharacter item in DataManager.MasterData.MasterCharacter)
            {
                strList[index++] = item.Character_id.ToString("000") + ":" + item.Character_name;
            }
            
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuCharacter", strList, new Vector3(662, 0, 0), eventDelegate);

            // Releases any 3D avatar object as soon as this menu is built, before any character is
            // chosen.
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
        }

        public override void OnClick()
        {
            SetLabel();
            // SetCharacter receives the list position, so the entry order must match what
            // ScriptCharacter2d expects.
            ScriptCharacter2d.Instance.SetCharacter(selectedIndex);

            // とりあえずレイヤーと制服で固定。
            ScriptCharacter2d.Instance.SetDisplayOnSC(
                0, // centre
                0, -1); // uniform, default face
        }
    }


    /// <summary>
    /// デバッグメニュー・表情（笑い怒り泣き）
    /// </summary>
    public class DebugMenuFacial2D : DebugMenuBase
    {
        public DebugMenuFacial2D() : base() { }
        public DebugMenuFacial2D(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Order matters because OnClick passes the position to SetEmotion; for example,
            // "001:基本笑顔" sends 1.
            string[] strList0 = new string []  {
                "すやすや",     // Nemuri
                "基本笑顔",     // Emotion_Smile
                "大笑い",       // Emotion_Laugh
                "やれやれ",     // Emotion_Despair
                "怒り",         // Emotion_Angry
                "泣き",         // Emotion_Cry
                "大泣き",       // Emotion_BigCry
                "真顔",         // Emotion_Flat
                "驚き顔",       // Emotion_Surprised
                "照れ顔",       // Emotion_Shy
            };

            string[] strList = new string[strList0.Length];
            for (int i = 0; i < strList.Length; i++)
            {
                // Each label is the position plus the name, for example "004:怒り".
                strList[i] = i.ToString("000") + ":" + strList0[i];
            }

            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            ScriptCharacter2d.Instance.SetEmotion(selectedIndex);
        }
    }

    /// <summary>
    /// デバッグメニュー・衣装
    /// </summary>
    public class DebugMenuCostume2D : DebugMenuBase
    {
        public DebugMenuCostume2D() : base() { }
        public DebugMenuCostume2D(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // The position in this list is passed as the costume index at the centre, so
            // entries must stay in the order the 2D character expects.
            string[] strList0 = new string[] {
                "制服",
                "練習着",
                "衣装",
                "私服",
                "特殊1_花房限定（制服）",
                "特殊1_花房限定（練習着",
                "特殊1_花房限定（衣装）",
                "特殊1_花房限定（私服）",
                "特殊2_花房限定（制服）",
                "特殊2_花房限定（練習着",
                "特殊2_花房限定（衣装）",
                "特殊2_花房限定（私服）",
                "特殊3_ゴーグル（制服）",
                "特殊3_ゴーグル（練習着）",
                "特殊3_ゴーグル（衣装）",
                "特殊3_ゴーグル（私服）",
                "パジャマ"
            };

            // The 17 entries give labels 000 to 016, ending with "016:パジャマ".
            string[] strList = new string[strList0.Length];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = i.ToString("000") + ":" + strList0[i];
            }

            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            // Keeps position 0 and face -1 and changes only the costume, to the clicked index.
            ScriptCharacter2d.Instance.SetDisplayOnSC(0, selectedIndex, -1);
        }
    }

    /// <summary>
    /// デバッグメニュー・カットイン
    /// </summary>
    public class DebugMenuCutIn : DebugMenuBase
    {
        /// <summary>
        /// Found by name in OnSetup. It stays null if no object named CutInTexture exists, and
        /// clicks then only update the label.
        /// </summary>
        private GameObject cutInTexture;

        public DebugMenuCutIn() : base() { }
        public DebugMenuCutIn(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            cutInTexture = GameObject.Find("CutInTexture");
            if (cutInTexture != null)
            {
                cutInTexture.SetActive(true);
            }

            // Builds 30 groups of 3 entries (90 in all). Position i*3+j maps to 100000000 +
            // (i+1)*100 + (j+1); for example, i=0, j=2 gives "002:100000103" and i=29, j=0 gives
            // "087:100003001".
            string[] strList = new string[90];
            for (int i = 0; i < 30; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    int num0 = i * 3 + j;
                    int num1 = 100000000 + (i + 1) * 100 + (j + 1);
                    strList[num0] = num0.ToString("000") + ":" + num1.ToString("000000000");
                }
            }

            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        /// <summary>
        /// Hides the texture that OnSetup activated.
        /// </summary>
        public override void OnCleanup()
        {
            if (cutInTexture != null)
            {
                cutInTexture.SetActive(false);
            }
        }

        public override void OnClick()
        {
            SetLabel();
            if (cutInTexture != null)
            {
                var t = cutInTexture.GetComponent<UITexture>();
                // Loads into the UITexture through the "cutin" container, keyed by selectedName;
                // both callbacks passed are empty.
                Common.TextureCacher.Instance.GetContainer("cutin").LoadTexture(t, Format.GirlsCutin, selectedName, (localPath) =>
                {
                }, () =>
                {
                });
            }
        }
    }

    /// <summary>
    /// デバッグメニュー・エフェクト
    /// </summary>
    public class DebugMenuEffect3D : DebugMenuBase
    {
        /// <summary>
        /// This holds the effect that is currently playing; -1 means none.
        /// </summary>
        private int index = -1;

        public DebugMenuEffect3D() : base() { }
        public DebugMenuEffect3D(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Same CSV format as the 3D effect list: column 0 is the padded id and column 1 is the
            // name.
            var lst = CsvFile.Instance.GetEffectListCsv();
            string[] strList = new string[lst.Count];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = int.Parse(lst[i][0]).ToString("000") + ":" + lst[i][1];
            }
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            // Stops the effect from the previous click before starting the new one. For example,
            // clicking 5 then 7 plays 5, then stops 5 and plays 7, leaving index at 7.
            if (index >= 0)
            {
                ScriptCharacter.Instance.StopEffect(index);
            }
            ScriptCharacter.Instance.PlayEffect(selectedIndex);
            index = selectedIndex;
        }
    }

    public class DebugMenuEffect2D : DebugMenuBase
    {
        /// <summary>
        /// Same -1 sentinel as the 3D menu; it tracks the last effect started on ScriptCharacter2d.
        /// </summary>
        private int index = -1;

        public DebugMenuEffect2D() : base() { }
        public DebugMenuEffect2D(string name, string label)
        {
            menuName = name;
            menuLabel = label;
        }

        public override void OnSetup(GameObject parent)
        {
            // Reuses the same effect CSV list as the 3D menu.
            var lst = CsvFile.Instance.GetEffectListCsv();
            string[] strList = new string[lst.Count];
            for (int i = 0; i < strList.Length; i++)
            {
                strList[i] = int.Parse(lst[i][0]).ToString("000") + ":" + lst[i][1];
            }
            EventDelegate eventDelegate = new EventDelegate(OnClick);
            MakeDebugPanel(parent, "DebugMenuBack", strList, new Vector3(662, 0, 0), eventDelegate);
        }

        public override void OnClick()
        {
            SetLabel();
            // Same stop-then-play order as DebugMenuEffect3D, but on the 2D character.
            if (index >= 0)
            {
                ScriptCharacter2d.Instance.StopEffect(index);
            }
            ScriptCharacter2d.Instance.PlayEffect(selectedIndex);
            index = selectedIndex;
        }
    }
}
