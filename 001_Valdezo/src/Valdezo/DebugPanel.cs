/*
 * Builds a debug screen of NGUI label buttons that start story, episode, avatar action, tutorial
 * and other scripts through EventManager2. Start loads one button prefab and fills four named
 * scroll grids through PlaceLabel. PlaceLabel writes each button's kind and numbers into its label
 * text and name, and wires every button to OnClick. OnClick later gets those numbers back by
 * splitting the label on underscores, so the label format is the contract between the two. The
 * avatar and costume buttons cycle counters that are shared with the action-button renaming and
 * the avatar preview. The gacha path waits in a coroutine until the one-argument EndAction sets
 * endAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;
using Valdezo.AvatarRenderTexture;
using Valdezo.EventScript;
using Valdezo.Scene;

namespace Valdezo
{
    namespace Debug
    {
        public class DebugPanel : MonoBehaviour
        {
            /// <summary>
            /// Button prefab loaded once in Start and reused for every generated button; PlaceLabel
            /// and MakeButton receive it as a parameter, while MakeLabel reads this field directly.
            /// </summary>
            GameObject prefab_;
            /// <summary>
            /// Costume number shown on the costume button; it starts at 0 and cycles 1 to 24 after
            /// the first click, so OnClickChangeAvatarCostume looks up costume 0 until that button
            /// has been pressed.
            /// </summary>
            int costumeIndex = 0;

            /// <summary>
            /// Ten lists, one per avatar slot, that MakeLabel appends its buttons to; the array
            /// index is MakeLabel's avatarIndex, so only 0 to 9 fit.
            /// </summary>
            private List<GameObject>[] avatarLavel_ = new List<GameObject>[10];
            /// <summary>
            /// Avatar number shared by the avatar button caption, the renamed action buttons and
            /// the costume lookup; it cycles 1 to 15.
            /// </summary>
            private int avatarIndex_ = 1;

            /// <summary>
            /// Raised by EndAction(int) and polled every frame by StartScriptForGacha.
            /// </summary>
            private bool endAction = false;

            // Use this for initialization
            void Start()
            {
                // Resources.Load returns null when no asset exists at this path, and every later
                // Instantiate in this class uses this prefab.
                prefab_ = (GameObject)Resources.Load("Prefab/Debug/LabelButton");

                GameObject scriptsLm = GameObject.Find("DebugSelect");
                // With avt 0 and count 1 this makes a single button, debug_001; PlaceLabel also
                // appends the hand-listed tutorial, login bonus and other entries to this grid
                // because the name contains "debug".
                PlaceLabel(prefab_, scriptsLm, "debug_", 0, 1);

                GameObject scripts1_0 = GameObject.Find("StorySelect");
                // avt 0 gives two-part names, story_001 to story_053.
                PlaceLabel(prefab_, scripts1_0, "story_", 0, 53);

                GameObject scripts1 = GameObject.Find("EpisodeSelect");
                // With avt 15 the inner loop runs j from 0 to 15, so 16 × 12 = 192 buttons are
                // made, episode_000_001 through episode_015_012.
                PlaceLabel(prefab_, scripts1, "episode_", 15, 12);

                GameObject scripts2 = GameObject.Find("ActionSelect");
                // The action prefix skips j = 0, so avt 1 leaves only j = 1: 300 buttons,
                // action_001_001 to action_001_300, whose middle field OnClickAvatarIndexAdd later
                // rewrites.
                PlaceLabel(prefab_, scripts2, "action_", 1, 300);
            }

            /// <summary>
            /// Fades to black and switches GameManager to the TheaterDebug display.
            /// </summary>
            public void OnClickDebugMenu()
            {
                GameManager.Instance_.FadeTransitionDisplay(
                    GameManager.Displays.TheaterDebug,
                    Color.black,
                    true);
            }

            /// <summary>
            /// Fades to black and switches GameManager to the TheaterTop display.
            /// </summary>
            public void OnClickScriptDebug()
            {
                GameManager.Instance_.FadeTransitionDisplay(
                    GameManager.Displays.TheaterTop,
                    Color.black,
                    true);
            }

            /// <summary>
            /// Advances the avatar counter and writes it into the avatar button caption and into
            /// every action button, so the action list follows the avatar that is shown.
            /// </summary>
            public void OnClickAvatarIndexAdd()
            {
                avatarIndex_++;
                // Wraps after 15: 15 becomes 16, passes this check and resets to 1.
                if (avatarIndex_ > 15)
                {
                    avatarIndex_ = 1;
                }

                GameObject panel = GameObject.Find("DebugPanel");
                Transform buton = panel.transform.FindChild("AvatarButton");
                Transform label = buton.transform.FindChild("Label");
                // Format "000" pads to three digits, so 7 shows as AVATAR: 007 on two lines.
                label.GetComponent<UILabel>().text = "AVATAR:\n" + avatarIndex_.ToString("000");

                GameObject avtionPanel = GameObject.Find("ActionSelect");
                Transform scrollview = avtionPanel.transform.FindChild("ScrollView");
                Transform grid = scrollview.transform.FindChild("Grid");
                // Iterating a Transform visits its direct children, here each action button in the
                // grid.
                foreach(Transform buttons in grid)
                {
                    // "action_000_200"
                    string name = buttons.name;
                    // "_"[0] is the underscore char. For "action_001_200" with avatarIndex_ 2, arr
                    // is action, 001, 200 and the new name is action_002_200; a name with fewer
                    // than three parts makes arr[2] throw.
                    string[] arr = name.Split("_"[0]);
                    string newName = arr[0] + "_" + avatarIndex_.ToString("000") + "_" + arr[2];
                    buttons.name = newName;
                    // The label text must change along with the name because OnClick parses the
                    // label, not the object name.
                    buttons.GetComponent<UILabel>().text = newName;
                }
                ScriptFile.AvatarScriptBinaryClear();
            }

            /// <summary>
            /// Same pattern as the avatar counter, but with range 1 to 24 and only the costume
            /// caption to update.
            /// </summary>
            public void OnClickCostumeIndexAdd()
            {
                costumeIndex++;
                // Wraps after 24: 24 becomes 25 and resets to 1.
                if (costumeIndex > 24)
                {
                    costumeIndex = 1;
                }

                GameObject panel = GameObject.Find("DebugPanel");
                Transform buton = panel.transform.FindChild("CostumeButton");
                Transform label = buton.transform.FindChild("Label");
                label.GetComponent<UILabel>().text = "COSTUME:\n" + costumeIndex.ToString("000");

            }

            /// <summary>
            /// Looks up head, body and shoe ids for the current avatar and costume in CsvFile, then
            /// runs ShowAvatar as a coroutine on this component. int.Parse throws if a lookup
            /// returns text that is not a plain integer, and no avatar is shown in that case.
            /// </summary>
            public void OnClickChangeAvatarCostume()
            {
                int head = int.Parse(CsvFile.Instance.GetHead(avatarIndex_, costumeIndex));
                int body = int.Parse(CsvFile.Instance.GetBody(avatarIndex_, costumeIndex));
                int shoe = int.Parse(CsvFile.Instance.GetShoe(avatarIndex_, costumeIndex));
                StartCoroutine(EventManager2.Instance.ShowAvatar(avatarIndex_, head, body, shoe, true));
            }

            /// <summary>
            /// Requests player status; the completion callback is empty, so nothing follows the
            /// reply here.
            /// </summary>
            public void OnClickDownload()
            {
                ApiManager.Instance.PlayerGetStatus(() =>
                    {
                        
                    });
            }

            /// <summary>
            /// Fills the grid under go/ScrollView/Grid with count × (avt + 1) buttons, fewer for
            /// action, and names each one scriptName plus a number. When avt is 0 the suffix is
            /// only i, as in story_007; otherwise it is j then i, as in episode_003_012.
            /// </summary>
            private void PlaceLabel(GameObject prefab, GameObject go, string scriptName, int avt, int count)
            {
                Transform scrollview = go.transform.FindChild("ScrollView");
                Transform grid = scrollview.transform.FindChild("Grid");

                // i runs from 1 to count inclusive, so numbering starts at 001.
                for (int i = 1; i < count + 1; i++)
                {
                    for (int j = 0; j < avt + 1; j ++)
                    {
                        // Action names never carry 000 in the middle field.
                        if (scriptName.Contains("action_") && j == 0)
                        {
                            continue;
                        }
                        GameObject button = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
                        // UIGrid.AddChild places the new button under the grid.
                        grid.gameObject.GetComponent<UIGrid>().AddChild(button.transform);
                        // Local scale is forced back to one after parenting, so the button's size
                        // follows the grid hierarchy.
                        button.transform.localScale = new Vector3(1, 1, 1);
                        string str = i.ToString("000");
                        if (avt != 0)
                            str = j.ToString("000") + "_" + i.ToString("000");
                        button.GetComponent<UILabel>().text = scriptName + str;
                        button.name = scriptName + str;
                        // Every button shares the one OnClick handler, which finds the clicked
                        // button through UIButton.current.
                        EventDelegate.Add(button.GetComponent<UIButton>().onClick, OnClick);
                    }
                }

                // Only the debug grid gets these hand-listed entries, appended after debug_001.
                // Each name must be a prefix followed by underscore-separated integers, because
                // OnClick parses every field after the prefix with int.Parse.
                if (scriptName.Contains("debug"))
                {
                    MakeButton(prefab, grid, "tutorial_000", "tutorial_000");
                    MakeButton(prefab, grid, "tutorial_001", "tutorial_001");
                    MakeButton(prefab, grid, "tutorial_005", "tutorial_005");
                    MakeButton(prefab, grid, "tutorial_010", "tutorial_010");
                    MakeButton(prefab, grid, "tutorial_020", "tutorial_020");
                    MakeButton(prefab, grid, "tutorial_030", "tutorial_030");

                    // i runs from 1 to 19, giving loginbonus_001 through loginbonus_019.
                    for (int i = 1; i < 20; i++)
                    {
                        MakeButton(prefab, grid, "loginbonus_" + i.ToString("000"), "loginbonus_" + i.ToString("000"));
                    }

                    MakeButton(prefab, grid, "introduction_001", "introduction_001");
                    MakeButton(prefab, grid, "introduction_002", "introduction_002");
                    MakeButton(prefab, grid, "introduction_003", "introduction_003");
                    MakeButton(prefab, grid, "introduction_004", "introduction_004");
                    MakeButton(prefab, grid, "introduction_005", "introduction_005");
                    MakeButton(prefab, grid, "introduction_006", "introduction_006");
                    MakeButton(prefab, grid, "introduction_007", "introduction_007");
                    MakeButton(prefab, grid, "introduction_012", "introduction_012");
                    MakeButton(prefab, grid, "introduction_013", "introduction_013");
                    MakeButton(prefab, grid, "introduction_015", "introduction_015");

                    MakeButton(prefab, grid, "gacha_001", "gacha_001");
                    MakeButton(prefab, grid, "gacha_002", "gacha_002");
                    MakeButton(prefab, grid, "gacha_003", "gacha_003");
                    MakeButton(prefab, grid, "gacha_004", "gacha_004");
                    MakeButton(prefab, grid, "gacha_005", "gacha_005");
                    MakeButton(prefab, grid, "gacha_006", "gacha_006");
                    MakeButton(prefab, grid, "gacha_007", "gacha_007");
                    MakeButton(prefab, grid, "gacha_008", "gacha_008");
                    MakeButton(prefab, grid, "gacha_009", "gacha_009");
                    MakeButton(prefab, grid, "gacha_010", "gacha_010");

                    MakeButton(prefab, grid, "event_001_000", "event_001_000");
                    MakeButton(prefab, grid, "event_001_001", "event_001_001");
                    MakeButton(prefab, grid, "event_001_002", "event_001_002");
                    MakeButton(prefab, grid, "event_001_003", "event_001_003");
                    MakeButton(prefab, grid, "event_001_004", "event_001_004");
                    MakeButton(prefab, grid, "event_001_005", "event_001_005");
                    MakeButton(prefab, grid, "event_001_006", "event_001_006");

                    MakeButton(prefab, grid, "addcostume_001", "addcostume_001");
                    MakeButton(prefab, grid, "addcostume_002", "addcostume_002");
                    MakeButton(prefab, grid, "addcostume_003", "addcostume_003");
                    MakeButton(prefab, grid, "addcostume_004", "addcostume_004");
                    MakeButton(prefab, grid, "addcostume_005", "addcostume_005");

                    MakeButton(prefab, grid, "eventmenu_001_001_000", "eventmenu_001_001_000");
                    MakeButton(prefab, grid, "eventmenu_001_002_000", "eventmenu_001_002_000");
                    MakeButton(prefab, grid, "eventmenu_001_003_000", "eventmenu_001_003_000");
                    MakeButton(prefab, grid, "eventmenu_001_004_001", "eventmenu_001_004_001");
                    MakeButton(prefab, grid, "eventmenu_001_004_002", "eventmenu_001_004_002");
                    MakeButton(prefab, grid, "eventmenu_001_004_003", "eventmenu_001_004_003");
                    MakeButton(prefab, grid, "eventmenu_001_004_004", "eventmenu_001_004_004");
                    MakeButton(prefab, grid, "eventmenu_001_004_005", "eventmenu_001_004_005");
                    MakeButton(prefab, grid, "eventmenu_001_004_006", "eventmenu_001_004_006");
                    MakeButton(prefab, grid, "eventmenu_001_004_007", "eventmenu_001_004_007");
                    MakeButton(prefab, grid, "eventmenu_001_004_012", "eventmenu_001_004_012");
                    MakeButton(prefab, grid, "eventmenu_001_004_013", "eventmenu_001_004_013");
                    MakeButton(prefab, grid, "eventmenu_001_004_015", "eventmenu_001_004_015");

                    MakeButton(prefab, grid, "event_002_001_000", "event_002_001_000");
                    MakeButton(prefab, grid, "event_002_001_001", "event_002_001_001");
                }
            }

            /// <summary>
            /// Single-button form of PlaceLabel's loop body: it parents a prefab copy under
            /// parent's UIGrid, sets label text and object name separately, and wires it to
            /// OnClick. Every call in this class passes the same string for both.
            /// </summary>
            private void MakeButton(GameObject prefab, Transform parent, string label, string name)
            {
                GameObject button = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
                parent.gameObject.GetComponent<UIGrid>().AddChild(button.transform);
                button.transform.localScale = new Vector3(1, 1, 1);
                button.GetComponent<UILabel>().text = label;
                button.name = name;
                EventDelegate.Add(button.GetComponent<UIButton>().onClick, OnClick);
            }


            /// <summary>
            /// Creates count buttons named scriptName + avatarIndex + i, for example action_003_001
            /// for avatarIndex 3. It does not place them in any grid and stores each one in
            /// avatarLavel_[avatarIndex].
            /// </summary>
            private void MakeLabel(string scriptName, int avatarIndex, int count)
            {
                for (int i = 1; i < count + 1; i++)
                {
                    GameObject button = (GameObject)Instantiate(prefab_, new Vector3(0, 0, 0), Quaternion.identity);
                    button.transform.localScale = new Vector3(1, 1, 1);
                    string str = i.ToString("000");
                    str = avatarIndex.ToString("000") + "_" + i.ToString("000");
                    button.GetComponent<UILabel>().text = scriptName + str;
                    button.name = scriptName + str;
                    EventDelegate.Add(button.GetComponent<UIButton>().onClick, OnClick);

                    avatarLavel_[avatarIndex].Add(button);
                }
            }

            /// <summary>
            /// Gets the kind and numbers back from the clicked button's label and starts the
            /// matching script. The number of underscore fields sets their meaning. Two fields set
            /// avatarIndex (story_007 → 7). Three set scriptIndex then avatarIndex (episode_003_012
            /// → 3, 12). Four set stepIndex, scriptIndex and avatarIndex (eventmenu_001_004_012 →
            /// 1, 4, 12). Values a label doesn't set stay 0, 0 and -1.
            /// </summary>
            public void OnClick()
            {
                int avatarIndex = 0;
                int scriptIndex = 0;
                int stepIndex = -1;
                UIButton button = UIButton.current;
                UILabel label = button.GetComponent<UILabel>();
                // int.Parse throws on a non-numeric field, which ends the handler before any
                // script starts or the flags below are set.
                if (label.text.Split("_"[0]).Length == 2)
                {
                    avatarIndex = int.Parse(label.text.Split("_"[0])[1]);
                }
                if (label.text.Split("_"[0]).Length == 3)
                {
                    scriptIndex = int.Parse(label.text.Split("_"[0])[1]);
                    avatarIndex = int.Parse(label.text.Split("_"[0])[2]);
                }
                if (label.text.Split("_"[0]).Length == 4)
                {
                    stepIndex = int.Parse(label.text.Split("_"[0])[1]);
                    scriptIndex = int.Parse(label.text.Split("_"[0])[2]);
                    avatarIndex = int.Parse(label.text.Split("_"[0])[3]);
                }

                // The kind checks use Contains and are not exclusive; for the labels built in this
                // class only one of them matches, and eventmenu is separated out inside the event
                // branch.
                if (label.text.Contains("debug"))
                    EventManager2.Instance.StartScript(EventManager2.EventType.Debug, scriptIndex, avatarIndex, EndAction, GameManager.Displays.TheaterTop);

                if (label.text.Contains("story"))
                    EventManager2.Instance.StartScript(EventManager2.EventType.Story, scriptIndex, avatarIndex, EndAction, GameManager.Displays.TheaterTop);

                if (label.text.Contains("episode"))
                    EventManager2.Instance.StartScript(EventManager2.EventType.Episode, scriptIndex, avatarIndex, EndAction, GameManager.Displays.TheaterTop);

                if (label.text.Contains("action"))
                    EventManager2.Instance.StartScript(EventManager2.EventType.Avatar, scriptIndex, avatarIndex, EndAction, GameManager.Displays.TheaterTop);

                // The tutorial, login bonus and add-costume starts pass -1 as scriptIndex and use
                // the two-field number as avatarIndex, so tutorial_005 passes 5.
                if (label.text.Contains("tutorial"))
                    EventManager2.Instance.StartScript(EventManager2.EventType.Tutorial, -1, avatarIndex, EndAction, GameManager.Displays.TheaterTop);

                if (label.text.Contains("campaign"))
                    EventManager2.Instance.StartScript(EventManager2.EventType.Campaign, -1, avatarIndex, EndAction, GameManager.Displays.None);

                if (label.text.Contains("loginbonus"))
                {
                    // The avatar object is released first on the login bonus, introduction, gacha
                    // and add-costume paths, but not on the others.
                    AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
                    EventManager2.Instance.StartScript(EventManager2.EventType.LoginBonus, -1, avatarIndex, null, GameManager.Displays.None);
                }
                    

                if (label.text.Contains("introduction"))
                {
                    AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
                    // Here the parsed number goes into the argument the other calls use for
                    // scriptIndex, and -1 goes into the avatar argument, so introduction_012
                    // passes 12 then -1.
                    EventManager2.Instance.StartScript(EventManager2.EventType.AvatarInstruction, avatarIndex, -1, null, GameManager.Displays.None);
                }

                if (label.text.Contains("gacha"))
                {
                    AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
                    // gacha_003 passes 3, which StartScriptForGacha forwards in the avatar
                    // argument position.
                    StartCoroutine(StartScriptForGacha(avatarIndex));
                }

                // "eventmenu" also contains "event", so the menu case has to be checked inside
                // this branch before the plain event case.
                if (label.text.Contains("event"))
                {
                    if (label.text.Contains("eventmenu"))
                        EventManager2.Instance.StartScript(EventManager2.EventType.EventMenu, scriptIndex, avatarIndex, stepIndex, null, GameManager.Displays.None);
                    else
                    {
                        // stepIndex stays -1 only for three-field names. event_001_003 uses the
                        // shorter overload with scriptIndex 1 and avatarIndex 3, while
                        // event_002_001_000 passes stepIndex 2, scriptIndex 1 and avatarIndex 0.
                        if (stepIndex != -1)
                            EventManager2.Instance.StartScript(EventManager2.EventType.Event, scriptIndex, avatarIndex, stepIndex, EndAction, GameManager.Displays.TheaterTop);
                        else
                            EventManager2.Instance.StartScript(EventManager2.EventType.Event, scriptIndex, avatarIndex, EndAction, GameManager.Displays.TheaterTop);
                    }
                }

                if (label.text.Contains("addcostume"))
                {
                    AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
                    EventManager2.Instance.StartScript(EventManager2.EventType.AddCostume, -1, avatarIndex, null, GameManager.Displays.None);
                }

                // Both flags are set after every click, including a click whose label matched no
                // kind, and only after the start call has been made.
                ScriptFile.IsReload = true;
                DebugParam.Instance.ScriptDebug = true;
            }

            /// <summary>
            /// No-argument callback overload; it does nothing when invoked.
            /// </summary>
            public void EndAction()
            {

            }

            /// <summary>
            /// One-argument callback overload; it ignores its argument and only raises endAction,
            /// which releases StartScriptForGacha's wait.
            /// </summary>
            public void EndAction(int index)
            {
                endAction = true;
            }

            /// <summary>
            /// Sets up the gacha camera, registers the motion-end callback and starts the gacha
            /// script with scriptId in the avatar argument. It then yields one frame at a time
            /// until endAction is true.
            /// </summary>
            public IEnumerator StartScriptForGacha(int scriptId)
            {
                ScriptCamera.Instance.SetupGachaCamera(true);
                EventManager2.Instance.SetMotionEnd(EndAction);
                EventManager2.Instance.StartScript(EventManager2.EventType.Gacha, -1, scriptId, EndAction, GameManager.Displays.None);
                while (!endAction)
                    yield return null;
            }
        }
    }
}
