/*
 * Builds the root debug menu by creating one DebugMenuBase subclass per name in a fixed list,
 * found by reflection. Their menuLabel values are shown as numbered buttons in a generated scroll
 * grid. Clicking a button clears the other children of this object and calls OnCleanup on every
 * menu. It then calls OnSetup on the menu whose label matches, giving it this object as parent.
 * The same component drives a stopwatch label from Update and maps a slider onto Time.timeScale,
 * so the stopwatch runs at the chosen game speed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;
using Valdezo.AvatarRenderTexture;
using Valdezo.EventScript;

namespace Valdezo
{
    namespace Debug
    {
        public class DebugRoot : MonoBehaviour
        {
            /// <summary>
            /// Menus keyed by their position in debugMenuStringList, so key i lines up with the
            /// label prefix i.
            /// </summary>
            Dictionary<int, DebugMenuBase> debugMenuList = new Dictionary<int, DebugMenuBase>();
            /// <summary>
            /// Each entry must equal the simple name of a loaded class that has a public
            /// parameterless constructor; the order sets the number shown before each menu label.
            /// </summary>
            List<string> debugMenuStringList = new List<string>() { "DebugMenuVersion", "DebugMenuBackground", "DebugMenuAvatar", "DebugMenuCostume3DHead", "DebugMenuCostume3DBody", "DebugMenuCostume3DShoe", "DebugMenuMotion", "DebugMenuFacial3D", "DebugMenuCharacter", "DebugMenuCostume2D", "DebugMenuFacial2D", "DebugMenuCutIn", "DebugMenuEffect3D", "DebugMenuEffect2D", "DebugMenuCameraType3D", "DebugMenuScriptStory", "DebugMenuScriptEpisode", "DebugMenuScriptAvatar", "DebugMenuScriptAvatarSecretTwenty", "DebugMenuScriptTutorial", "DebugMenuScriptLoginBonus", "DebugMenuScriptIntroduction", "DebugMenuScriptGacha", "DebugMenuScriptAddCostume", "DebugMenuScriptEvent", "DebugMenuScriptEventMenu", "DebugMenuScriptCampaignMenu", "DebugMenuScriptCampaign", "DebugMenuScriptAvatarEvent", "DebugMenuTimeScale", "DebugMenuLipSync", "DebugMenuLipSyncTime", "DebugMenuWink", "DebugMenuTestCode", "DebugMenuAvatars", "DebugMenuAvatarVoice001", "DebugMenuCharacterVoice001", "DebugMenuCardVoice001", "DebugMenuSightControl", "DebugMenuScriptEventMenuAvatars" };
            /// <summary>
            /// Scaled seconds elapsed since StartTimer.
            /// </summary>
            float timer_ = 0;

            /// <summary>
            /// Gate for CountUpTimer; Start sets it to false and StartTimer sets it to true.
            /// </summary>
            public bool isCountTimer_
            {
                get;
                set;
            }

            [SerializeField]
            private UILabel timerLabel;
            [SerializeField]
            private UISlider slider;
            [SerializeField]
            private UILabel sliderLabel;

            public delegate void OnClickDelegate();

            /// <summary>
            /// Walks every loaded assembly and returns the first type whose simple Name equals
            /// className, ignoring namespaces, so two same-named classes resolve to whichever is
            /// found first. It returns null when nothing matches.
            /// </summary>
            public static Type GetTypeByClassName(string className)
            {
                var assms = AppDomain.CurrentDomain.GetAssemblies();
                foreach(var assembly in assms)
                {
                    foreach (var type in assembly.GetTypes())
                    {
                        if (type.Name == className)
                        {
                            return type;
                        }
                    }
                }
                return null;
            }

            // Use this for initialization
            void Start()
            {
                Log.Debug(SceneManager.GetActiveScene().name);
                for (int i = 0; i < debugMenuStringList.Count; i++)
                {
                    // A name with no matching type gives null, and Activator.CreateInstance throws
                    // on null, which ends Start before the panel is built.
                    Type m = GetTypeByClassName(debugMenuStringList[i]);
                    object menu = Activator.CreateInstance(m);
                    // The as cast gives null if the created object is not a DebugMenuBase.
                    var item = menu as DebugMenuBase;
                    debugMenuList.Add(i, item);
                }

                var menuLabels = new string[debugMenuList.Count];
                for(int i=0; i<debugMenuList.Count; i++)
                {
                    // Each label is the three-digit index, a colon, then menuLabel, such as 004
                    // followed by the fifth menu's label; OnClick splits on the colon to get
                    // menuLabel back.
                    menuLabels[i] = i.ToString("000") + ":" + debugMenuList[i].menuLabel;
                }
                EventDelegate del = new EventDelegate(OnClick);
                MakeDebugPanel(this.gameObject, "DebugMenuRoot", menuLabels, new Vector3(300, 300, 0f), del);
                isCountTimer_ = false;

                // A slider value of 0.2 maps to timeScale 1 in ChangeSliderValue.
                slider.value = 0.2f;
                ChangeSliderValue();
            }

            void Update()
            {
                CountUpTimer();

            }

            public void StartTimer()
            {
                timer_ = 0;
                isCountTimer_ = true;
            }

            void CountUpTimer()
            {
                if (isCountTimer_)
                {
                    timer_ += Time.deltaTime;
                    // Shows seconds modulo 60 and then hundredths; minutes are not shown, so
                    // 75.437 s reads 15:43. Time.deltaTime is scaled by Time.timeScale, so the
                    // slider speeds this timer up or slows it down.
                    timerLabel.text = string.Format("{0:00}:{1:00}", System.Math.Floor(timer_ % 60), System.Math.Floor(timer_ % 1 * 100));
                }

            }

            private string[] GetSecretTwentyVoiceFileNames()
            {
                var fileNames = new List<string>();
                for(int i=0; i<DataManager.MasterData.MasterAvatar.Count; i++)
                {
                    // One name per master avatar row, made by inserting that row's Avatar_id into
                    // a localized format string.
                    fileNames.Add(string.Format(Localization.Get("Avatar_SecretTwenty_Voice_Key"), DataManager.MasterData.MasterAvatar[i].Avatar_id));
                }
                return fileNames.ToArray();
            }

            public void OnTapDownLoadButton()
            {
                ApiManager.Instance.PlayerGetStatus(() =>
                    {
                        Log.Debug("download");
                        // Runs only after the status reply arrives.
                        AssetDownloadManager.Instance.Download(null, DownloadShow.Full, DownloadType.Asset, true, null, GetSecretTwentyVoiceFileNames());
                    });
            }

            public void OnClick()
            {
                // Every child of this object except the menu list is removed; Destroy takes effect
                // at the end of the frame.
                foreach (Transform child in this.gameObject.transform)
                {
                    if (child.gameObject.name == "DebugMenuRoot")
                        continue;

                    Destroy(child.gameObject);
                }

                for (int i = 0; i < debugMenuList.Count; i++)
                {
                    // Every menu is cleaned up, not only the one opened before.
                    debugMenuList[i].OnCleanup();
                }

                UIButton button = UIButton.current;
                UILabel label = button.GetComponent<UILabel>();
                // str[1] is the text after the first colon, so matching requires menuLabel to
                // contain no colon; with duplicate labels the first menu wins because of the
                // break.
                string[] str = label.text.Split(':');
                for (int i = 0; i < debugMenuList.Count; i++)
                {
                    if (str[1] == debugMenuList[i].menuLabel)
                    {
                        debugMenuList[i].OnSetup(this.gameObject);
                        break;
                    }
                }
            }

            /// <summary>
            /// Instantiates the grid-menu prefab under parent at the given local position and adds
            /// one button per entry, using the entry as both name and text; all buttons share the
            /// delegate ev.
            /// </summary>
            private void MakeDebugPanel(GameObject parent, string name, string[] list, Vector3 position, EventDelegate ev)
            {
                GameObject prefab = (GameObject)Resources.Load("Prefab/Debug/DebugGridMenu");
                GameObject panel = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
                panel.transform.SetParent(parent.transform);
                panel.transform.localScale = new Vector3(1, 1, 1);
                panel.transform.localPosition = position;
                panel.name = name;

                GameObject prefabLabel = (GameObject)Resources.Load("Prefab/Debug/LeftLabelButton");
                Transform scrollview = panel.transform.FindChild("ScrollView");
                Transform grid = scrollview.transform.FindChild("Grid");
                for (int i = 0; i < list.Length; i++)
                {
                    GameObject button = (GameObject)Instantiate(prefabLabel, new Vector3(0, 0, 0), Quaternion.identity);
                    grid.gameObject.GetComponent<UIGrid>().AddChild(button.transform);
                    button.transform.localScale = new Vector3(1, 1, 1);
                    button.name = list[i];
                    button.GetComponent<UILabel>().text = list[i];
                    EventDelegate.Add(button.GetComponent<UIButton>().onClick, ev);
                }
            }

            public void ChangeSliderValue()
            {
                // Unity's bool conversion is false when the slider reference is unassigned or
                // destroyed.
                if ((bool)slider)
                {
                    float baseVal = 5.0f;

                    // Snaps the slider to steps of 1/25 and maps it onto 0 to 5, so speed moves in
                    // steps of 0.2: a slider at 0.53 gives round(13.25) = 13, then 0.52, then
                    // timeScale 2.6.
                    float val = (float)Mathf.Round(slider.value * 5.0f * baseVal) / (5.0f * baseVal);
                    Time.timeScale = val * baseVal;
                    slider.value = val;
                    sliderLabel.text = (val * baseVal).ToString();

                }
            }
        }
    }

}
