/*
 * Script command that reports a viewed story to the server. AvatarIndex -1 selects the main story,
 * and any other value selects an avatar episode. When the response arrives, StoryApiCall ends the
 * command, shows a reward dialog for any stone gained and sends an action_story log. With titles
 * disabled, script debug on, or no matching episode or avatar data, it ends in Setup without a
 * request. Exec does nothing, so a pending request holds the command open.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Valdezo.EventScript.Command
{
    public class ApiCall : ScriptCommand
    {
        public override void Setup()
        {
            // Every path that sends no request sets isEnd here, so the script never waits on a
            // callback that will not come.
            if (ScriptExecute.TitleEnable == true)
            {
                if (Singleton<DebugParam>.Instance.ScriptDebug == true)
                {
                    isEnd = true;
                }
                else
                {
                    if (ScriptExecute.AvatarIndex == -1)
                    {
                        RequestStoryNoticestory param = new RequestStoryNoticestory();
                        param.StoryId = ScriptExecute.StoryIndex;
                        // isEnd stays false until this callback runs StoryApiCall.
                        Singleton<ApiManager>.Instance.StoryNoticestory(param, delegate()
                        {
                            StoryApiCall();
                        });
                    }
                    else
                    {
                        // Matches on the parsed Story_number and the avatar id. int.Parse throws
                        // on a non-numeric Story_number, and Find returns the first match or null.
                        List<MasterEpisode> lst = Data.DataManager.MasterData.MasterEpisode;
                        MasterEpisode me = lst.Find(delegate(MasterEpisode obj)
                        {
                            return (int.Parse(obj.Story_number) == ScriptExecute.StoryIndex)
                                && (obj.Avatar_id == ScriptExecute.AvatarIndex);
                        });

                        if (me != null)
                        {
                            // The episode request needs both the target avatar data and its player
                            // avatar info. Otherwise the command ends without a request.
                            if (Scene.Avatar.AvatarSceneManager.targetAvatarData != null)
                            {
                                if (Scene.Avatar.AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo != null)
                                {
                                    RequestStoryNoticeepisode param = new RequestStoryNoticeepisode();
                                    param.EpisodeId = me.Episode_id;
                                    Singleton<ApiManager>.Instance.StoryNoticeepisode(param, delegate()
                                    {
                                        StoryApiCall();
                                    });
                                }
                                else
                                {
                                    isEnd = true;
                                }
                            }
                            else
                            {
                                isEnd = true;
                            }
                        }
                        else
                        {
                            isEnd = true;
                        }
                    }
                }
            }
            else
            {
                isEnd = true;
            }
        }

        public override void Cleanup()
        {
        }

        /// <summary>
        /// Ends the command first, then the dialog and the log both read the response that
        /// DataManager holds for the path taken.
        /// </summary>
        public void StoryApiCall()
        {
            isEnd = true;
            TryOpenJewelGetDialog();
            SendLog();
        }


        /// <summary>
        /// Uses the first User_Stone reward with a positive count, and later ones are ignored. A
        /// count of 0 means no dialog.
        /// </summary>
        private void TryOpenJewelGetDialog()
        {
            int count = 0;
            if(ScriptExecute.AvatarIndex == -1)
            {
                if (Data.DataManager.ResponseStoryNoticestory.GainItemList != null && Data.DataManager.ResponseStoryNoticestory.GainItemList.Count > 0)
                {
                    foreach (RewardItem item in Data.DataManager.ResponseStoryNoticestory.GainItemList)
                    {
                        if(item.Type == (int)(Valdezo.Entities.ItemType.User_Stone))
                        {
                            if(item.Count > 0)
                            {
                                count = item.Count;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (Data.DataManager.ResponseStoryNoticeepisode.GainItemList != null && Data.DataManager.ResponseStoryNoticeepisode.GainItemList.Count > 0)
                {
                    foreach (RewardItem item in Data.DataManager.ResponseStoryNoticeepisode.GainItemList)
                    {
                        if (item.Type == (int)(Valdezo.Entities.ItemType.User_Stone))
                        {
                            if (item.Count > 0)
                            {
                                count = item.Count;
                                break;
                            }
                        }
                    }
                }
            }

            if (count <= 0)
            {
                return;
            }

            var dialog = Dialog.DialogsManager.CreateDialog<Dialog.Avatar.AvatarEpisodeRewardDialog>(Dialog.Avatar.AvatarEpisodeRewardDialog.PREFAB_PATH);
            if (dialog == null)
            {
                Debug.Log.Error("dialog is null, Invalid!");
                return;
            }
            dialog.OnCreate();
            dialog.OpenDialog();
            // The close callback is cleared before SetUp passes the stone count to the already
            // opened dialog.
            dialog.OnCloseEndAction = null;
            dialog.SetUp(count);
        }

        /// <summary>
        /// Builds the action_story log from master data, the browse history and the response, using
        /// the same AvatarIndex split as Setup.
        /// </summary>
        private void SendLog()
        {
            int count = 0;
            int id = 0;
            string name = string.Empty;
            string type = string.Empty;
            bool initial = false;

            if (ScriptExecute.AvatarIndex == -1)
            {
                List<MasterStory> lst = Data.DataManager.MasterData.MasterStory;
                MasterStory ms = lst.Find(delegate (MasterStory obj)
                {
                    return (obj.Story_id == ScriptExecute.StoryIndex);
                });
                // Main stories log their Story_id. The episode branch below logs the parsed
                // Story_number instead of the episode id.
                id = ms.Story_id;
                name = ms.Story_name;
                type = "mainstory";

                List<int> lstBH = Data.DataManager.UserPreference.BrowseHistory.Story;

                // story_initial becomes "1" when the id is found in the browse history list.
                foreach(int n in lstBH)
                {
                    if(n == id)
                    {
                        initial = true;
                        break;
                    }
                }

                if (Data.DataManager.ResponseStoryNoticestory.GainItemList != null && Data.DataManager.ResponseStoryNoticestory.GainItemList.Count > 0)
                {
                    foreach (RewardItem item in Data.DataManager.ResponseStoryNoticestory.GainItemList)
                    {
                        if (item.Type == (int)(Valdezo.Entities.ItemType.User_Stone))
                        {
                            if (item.Count > 0)
                            {
                                count = item.Count;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                List<MasterEpisode> lst = Data.DataManager.MasterData.MasterEpisode;
                MasterEpisode me = lst.Find(delegate (MasterEpisode obj)
                {
                    return (int.Parse(obj.Story_number) == ScriptExecute.StoryIndex) 
                        && (obj.Avatar_id == ScriptExecute.AvatarIndex);
                });

                id = int.Parse(me.Story_number);
                name = me.Story_name;
                type = "episode";

                List<int> lstBH = Data.DataManager.UserPreference.BrowseHistory.Episode;

                foreach (int n in lstBH)
                {
                    if (n == id)
                    {
                        initial = true;
                        break;
                    }
                }

                if (Data.DataManager.ResponseStoryNoticeepisode.GainItemList != null && Data.DataManager.ResponseStoryNoticeepisode.GainItemList.Count > 0)
                {
                    foreach (RewardItem item in Data.DataManager.ResponseStoryNoticeepisode.GainItemList)
                    {
                        if (item.Type == (int)(Valdezo.Entities.ItemType.User_Stone))
                        {
                            if (item.Count > 0)
                            {
                                count = item.Count;
                                break;
                            }
                        }
                    }
                }
            }


            // The item fields are one-element arrays: id "0", name "stone" and the stone count,
            // which is 0 when none was gained.
            Hashtable ht = new Hashtable();
            ht["story_type"] = type;
            ht["story_id"] = id;
            ht["story_name"] = name;
            ht["story_initial"] = (initial == false)? "0" : "1";
            // FlagSkip is a static shared by every instance, and the parameterised constructor
            // resets it to false.
            ht["story_skip"] = (FlagSkip == false)? "0" : "1";
            ht["get_item_id"] = new string[] { "0" };
            ht["get_item_name"] = new string[] { "stone" };
            ht["get_item_num"] = new int[] { count };
            // The entry is queued with SetLog, then Send runs immediately.
            Singleton<LogManager>.Instance.SetLog("action_story", ht);
            Singleton<LogManager>.Instance.Send();

        }
        
        public ApiCall()
        {
        }

        public ApiCall(string cmd, List<string> parameter)
            : base(cmd, parameter)
        {
            isRenewal = true;
            FlagSkip = false;
        }

        public override void Exec()
        {
        }
        
        /// <summary>
        /// Shared by all ApiCall instances, so the most recent setter or constructor decides its
        /// value.
        /// </summary>
        public static bool FlagSkip = false;
    }
}
