/*
 * Picks the next first-time tutorial image popup the player should see and opens them one at a
 * time. OpenAllPopup builds a fresh manager and runs CheckBeginnerPopup, which walks a fixed
 * priority list of browse-history ids, each gated by whether it is new, by player level and
 * sometimes by other data. The first match is opened through OpenPopup with CheckBeginnerPopup as
 * its close callback and its id is added to history, so closing it re-runs the check and the next
 * eligible popup appears. When no id matches, completeAction_ runs. OpenPopup maps a
 * FirstPopupPage to a private opener that creates the prefab and passes on the stored callback,
 * and it sets flags that suppress some later popups in the same chain.
 */
using System;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog.Costume;
using Valdezo.Scene;
using Valdezo.Utility;

namespace Valdezo.Dialog.Beginner
{
    public class BeginnerImagePopupManager
    {
        public const float OpenDelayTime_ = 0.4f;
        /// <summary>
        /// Prefix joined at compile time to each prefab name below; CreateDialog loads the dialog
        /// from the resulting path.
        /// </summary>
        private const string path = "Prefab/Dialog/Dialogs/Beginner/";
        private const string ReadStoryPath_ = path + "BeginnerReadStoryPopup";
        private const string MusicTargetPath_ = path + "BeginnerMusicTargetPopup";
        private const string GirlProgressPath_ = path + "BeginnerGirlProgressPopup";
        private const string LessonPath_ = path + "BeginnerLessonPopup";
        /// <summary>
        /// Both CenterGirlFriendly paths create the same popup class; the switch in OpenPopup loads
        /// this variant and hides its finger.
        /// </summary>
        private const string CenterGirlFriendlyNoneOkButtonPath_ = path + "BeginnerCenterGirlFriendlyPopupNoneOkButton";
        private const string NewCenterGirlPath_ = path + "BeginnerNewCenterGirlPopup";
        private const string UnitPath_ = path + "BeginnerUnitPopup";
        private const string MoreThanRareGirlPath_ = path + "BeginnerMoreThanRareGirlPopup";
        private const string CostumePath_ = path + "BeginnerCostumePopup";
        private const string LuckStonePath_ = path + "BeginnerLuckStonePopup";
        private const string LessonAndProgressPath_ = path + "BeginnerLessonAndProgressPopup";
        private const string CenterGirlFriendlyPath_ = path + "BeginnerCenterGirlFriendlyPopup";
        private const string CostumeGetPath_ = path + "BeginnerCostumeGetPopup";
        private const string CostumeGotPath_ = path + "BeginnerCostumeGotPopup";
        private const string SecondCenterGirlPath_ = path + "BeginnerSecondCenterGirlPopup";
        private const string MusicSelectPath_ = path + "BeginnerMusicVideoPopup";

        /// <summary>
        /// Overwritten only by a non-null closeAction argument to OpenPopup; in CheckBeginnerPopup
        /// each call supplies one, so it always points at the callback of the popup opened most
        /// recently.
        /// </summary>
        public Action closeAction_;
        /// <summary>
        /// Called at the end of CheckBeginnerPopup when no further popup qualifies, which ends the
        /// chain.
        /// </summary>
        public Action completeAction_; 
        
        /// <summary>
        /// いずれかのポップアップが開いたか
        /// </summary>
        private bool nowOpenAnyPopup_ = false;
        /// <summary>
        /// ガール強化のポップアップが開いたか
        /// </summary>
        private bool nowOpenGirlAdvance_ = false;
        /// <summary>
        /// 可能性開放，ユニークガールユニット，スコアボード のポップアップが開いたか
        /// </summary>
        private bool nowOpenGirlsSkill_ = false;
        
        /// <summary>
        /// ポップアップを開く
        /// </summary>
        /// <param name="popupType">ポップアップの種類</param>
        /// <param name="closeAction">閉じた時Action</param>
        public void OpenPopup(FirstPopupPage popupType, Action closeAction = null)
        {
            //とにかく開いたのでtrue
            nowOpenAnyPopup_ = true;

            // nowOpenAnyPopup_ has already been set by this point on every call, so the Costume
            // (9) check is blocked for the rest of this manager's chain.
            if (closeAction != null)
            {
                closeAction_ = closeAction;
            }

            // An unlisted value throws ArgumentOutOfRangeException after nowOpenAnyPopup_ and
            // closeAction_ have already been updated.
            switch (popupType)
            {
                case FirstPopupPage.Story:
                    OpenReadStory();
                    break;
                case FirstPopupPage.MusicAchieve:
                    OpenMusicTarget();
                    break;
                case FirstPopupPage.GirlAdvance:
                    // Makes the later Lesson (4) check skip in this chain, since both need level
                    // 15.
                    nowOpenGirlAdvance_ = true;
                    OpenGirlProgress();
                    break;
                case FirstPopupPage.Lesson:
                    OpenLesson();
                    break;
                case FirstPopupPage.CenterGirlFriendly:
                    OpenCenterGirlFriendly();
                    break;
                case FirstPopupPage.InviteAvatar:
                    OpenNewCenterGirl();
                    break;
                case FirstPopupPage.FormUnit:
                    OpenUnit();
                    break;
                case FirstPopupPage.GirlsSkill:
                    // Makes the later LuckStone (10) check skip in this chain, since both need
                    // level 21.
                    nowOpenGirlsSkill_ = true;
                    OpenMoreThanRareGirl();
                    break;
                case FirstPopupPage.Appeal:
                    OpenCostume();
                    break;
                case FirstPopupPage.MiracleGacha:
                    OpenLuckStone();
                    break;
                case FirstPopupPage.LessonAndAdvance:
                    OpenLessonAndProgress();
                    break;
                case FirstPopupPage.GirlAdvanceSecond:
                    // Opens the same prefab as GirlAdvance but does not set nowOpenGirlAdvance_.
                    OpenGirlProgressForGirl();
                    break;
                case FirstPopupPage.CostumeGet:
                    OpenCostumeGet();
                    break;
                case FirstPopupPage.CostumeGot:
                    OpenCostumeGot();
                    break;
                case FirstPopupPage.SecondCenterGirl:
                    OpenSecondCenterGirl();
                    break;
                case FirstPopupPage.CostumeExceedLimit:
                    OpenCostumeExceedLimit();
                    break;
                case FirstPopupPage.MusicVideo:
                    OpenMusicVideo();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// ストーリーのポップアップを開く
        /// </summary>
        private void OpenReadStory()
        {
            // Each opener follows the same pattern: create the dialog from its prefab path and
            // hand it closeAction_, which the popup invokes from its close or back handler.
            var popup = DialogsManager.CreateDialog<BeginnerReadStoryPopup>(ReadStoryPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 楽曲のポップアップを開く
        /// </summary>
        private void OpenMusicTarget()
        {
            var popup = DialogsManager.CreateDialog<BeginnerMusicTargetPopup>(MusicTargetPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// ガールの強化のポップアップを開く
        /// </summary>
        private void OpenGirlProgress()
        {
            var popup = DialogsManager.CreateDialog<BeginnerGirlProgressPopup>(GirlProgressPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// レッスンのポップアップを開く
        /// </summary>
        private void OpenLesson()
        {
            var popup = DialogsManager.CreateDialog<BeginnerLessonPopup>(LessonPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// センターガールが来たポップアップを開く
        /// </summary>
        private void OpenCenterGirlFriendly()
        {
            var popup = DialogsManager.CreateDialog<BeginnerCenterGirlFriendlyPopup>(CenterGirlFriendlyNoneOkButtonPath_);
            // false hides the finger object, matching the variant prefab without an OK button.
            popup.OpenDialog(closeAction_, false);
        }

        /// <summary>
        /// センターガールが増えましたのポップアップを開く
        /// </summary>
        private void OpenNewCenterGirl()
        {
            var popup = DialogsManager.CreateDialog<BeginnerNewCenterGirlPopup>(NewCenterGirlPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// ユニットのポップアップを開く
        /// </summary>
        private void OpenUnit()
        {
            var popup = DialogsManager.CreateDialog<BeginnerUnitPopup>(UnitPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// レアリティ5以上のガールのポップアップを開く
        /// </summary>
        private void OpenMoreThanRareGirl()
        {
            var popup = DialogsManager.CreateDialog<BeginnerMoreThanRareGirlPopup>(MoreThanRareGirlPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 部分に興味持たせるのポップアップを開く
        /// </summary>
        private void OpenCostume()
        {
            var popup = DialogsManager.CreateDialog<BeginnerCostumePopup>(CostumePath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 奇跡の石のポップアップを開く
        /// </summary>
        private void OpenLuckStone()
        {
            var popup = DialogsManager.CreateDialog<BeginnerLuckStonePopup>(LuckStonePath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// レッスン&ガール強化のポップアップを開く
        /// </summary>
        private void OpenLessonAndProgress()
        {
            var popup = DialogsManager.CreateDialog<BeginnerLessonAndProgressPopup>(LessonAndProgressPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 妖精ガール強化の初回ポップを開く
        /// </summary>
        private void OpenGirlProgressForGirl()
        {
            // Logs an error and falls back to the popup 3 prefab.
            Log.Error("12のポップアップはありません代わりに3のポップアップを表示します");
            var popup = DialogsManager.CreateDialog<BeginnerGirlProgressPopup>(GirlProgressPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 妖精レッスンの初回ポップを開く
        /// </summary>
        private void OpenLessonForGirl()
        {
            var popup = DialogsManager.CreateDialog<BeginnerLessonPopup>(LessonPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 妖精編成の初回ポップを開く
        /// </summary>
        private void OpenUnitForUnit()
        {
            var popup = DialogsManager.CreateDialog<BeginnerUnitPopup>(UnitPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 妖精センターガール変更の初回ポップを開く
        /// </summary>
        private void OpenCenterGirlFriendlyForCenterGirl()
        {
            // Loads the variant with an OK button and passes true so the finger is shown.
            var popup = DialogsManager.CreateDialog<BeginnerCenterGirlFriendlyPopup>(CenterGirlFriendlyPath_);
            popup.OpenDialog(closeAction_, true);
        }

        /// <summary>
        /// 妖精サポートガールの初回設定の初回ポップを開く
        /// </summary>
        private void OpenSupportGirlFirstSetting()
        {
        }

        /// <summary>
        /// 衣装入手の初回ポップを開く
        /// </summary>
        private void OpenCostumeGet()
        {
            var popup = DialogsManager.CreateDialog<BeginnerCostumeGetPopup>(CostumeGetPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 衣装入手済みの初回ポップを開く
        /// </summary>
        private void OpenCostumeGot()
        {
            var popup = DialogsManager.CreateDialog<BeginnerCostumeGotPopup>(CostumeGotPath_);
            popup.OpenDialog(closeAction_);
        }
        
        /// <summary>
        /// 2人目のセンターガールの初回ポップを開く
        /// </summary>
        private void OpenSecondCenterGirl()
        {
            var popup = DialogsManager.CreateDialog<BeginnerSecondCenterGirlPopup>(SecondCenterGirlPath_);
            popup.OpenDialog(closeAction_);
        }

        /// <summary>
        /// 衣装の上限値UP初回ポップを開く
        /// </summary>
        private void OpenCostumeExceedLimit()
        {
            var popup = DialogsManager.CreateDialog<CostumeExceedLimitFirstPopup>(CostumeExceedLimitFirstPopup.PREFAB_PATH);
            // Unlike the other openers, closeAction_ does not go to OpenDialog: the first callback
            // starts the popup animation, and the second passes closeAction_ to SetUp with a null
            // first argument.
            popup.OpenDialog(() => { popup.StartPopUpAnimation(); }, () =>
            {
                popup.SetUp(null, closeAction_);
            }, true);
        }

        /// <summary>
        /// 楽曲動画のポップアップを開く
        /// </summary>
        private void OpenMusicVideo()
        {
            var popup = DialogsManager.CreateDialog<BeginnerMusicVideoPopup>(MusicSelectPath_);
            // The callback is delivered through InitData, and OpenDialog itself gets no callbacks.
            popup.InitData(closeAction_);
            popup.OpenDialog(null, null, true);
        }
        
        /// <summary>
        /// A new instance on each call means the three flags start false for every chain, so
        /// suppression lasts only until completeAction_ is reached.
        /// </summary>
        public static void OpenAllPopup(Action completeAction)
        {
            var manager = new BeginnerImagePopupManager();
            manager.completeAction_ = completeAction; 
            manager.CheckBeginnerPopup();
        }
        
        /// <summary>
        /// Re-entered from each opened popup's close callback. Each branch that opens a popup
        /// returns at once, so only one popup is open at a time, and the order of the blocks is the
        /// priority order. Recording the id is what keeps the next pass from picking the same
        /// popup.
        /// </summary>
        private void CheckBeginnerPopup()
        {
            Log.DebugHR("\n\n\n初回画像ポップアップ判定開始---------------");

            // The level must equal 3; a player already at level 4 falls through here without 17
            // being recorded.
            if (BrowseUtility.IsNew(17, Browse.FirstPopup))
            {
                Log.DebugHR("17CostumeGetは見ていない-------------------");
                if (DataManager.PlayerData.PlayerInfo.Level == 3)
                {
                    Log.DebugHR("CostumeGetを開きます");
                    OpenPopup(FirstPopupPage.CostumeGet, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(17, Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("17CostumeGetは見ている-----------------");
            }

            // At level 4 or higher, 18 is recorded and opened. Its close callback opens 19 only if
            // 19 is new, with no level check of its own. If 19 was already seen, the callback does
            // nothing, so this pass neither re-runs the check nor reaches completeAction_.
            if (BrowseUtility.IsNew(18, Browse.FirstPopup))
            {
                Log.DebugHR("18CostumeGotは見ていない-------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 4)
                {
                    Log.DebugHR("CostumeGotを開きます");
                    BrowseUtility.AddHistory(18, Browse.FirstPopup);
                    OpenPopup(FirstPopupPage.CostumeGot,
                        () =>
                        {
                            if (BrowseUtility.IsNew(19, Browse.FirstPopup))
                            {
                                Log.DebugHR("19SecondCenterGirlも見ていない-------------------");
                                Log.DebugHR("SecondCenterGirlを開きます");
                                BrowseUtility.AddHistory(19, Browse.FirstPopup);
                                OpenPopup(FirstPopupPage.SecondCenterGirl, CheckBeginnerPopup);
                            }
                        });
                    return;
                }
            }
            else
            {
                Log.DebugHR("18&19CostumeGot&SecondCenterGirlは見ている-----------------");
            }
            
            // お化粧の初回ポップアップの上限に追加した上限値アイテムを上限以上使った時のポップアップ、エンブレムの初回ポップの前に開かなくてはならないので上の方へ
            if (BrowseUtility.IsNew(24, Browse.FirstPopup) &&
                DataManager.PlayerData.PlayerInfo.Level >= 8)
            {
                // Needs level 8 or higher and sits above the level-12 checks; per the note above,
                // it must come before the emblem popup.
                OpenPopup(FirstPopupPage.CostumeExceedLimit, CheckBeginnerPopup);
                BrowseUtility.AddHistory(24, Browse.FirstPopup);
                return;
            }

            Log.DebugHR("レベルは" + DataManager.PlayerData.PlayerInfo.Level);

            // At level 12 or higher, 1 opens only if no story in StoryList is Checked. Otherwise 1
            // is left unrecorded and is evaluated again on every pass. Example: at level 12 with
            // one checked story, this block falls through to 2.
            if (BrowseUtility.IsNew(1, Browse.FirstPopup))
            {
                Log.DebugHR("1ReadStoryは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 12)
                {
                    Log.DebugHR("レベルは12である------------------");
                    //readloungeイベント内で一度でもストーリー進めていたらreadstoryのポップアップは表示しない
                    var doled = false;
                    // Stops at the first Checked story, because one is enough to suppress the
                    // popup.
                    foreach (var story in DataManager.PlayerData.StoryList)
                    {
                        if (FindData.DidCheckStory(story.MasterStory.Story_id) == StoryReadState.Checked)
                        {
                            Log.DebugHR("ストーリーを読んだことがある------------------");
                            doled = true;
                            break;
                        }
                    }

                    if (!doled) //readstoryは読んでいない
                    {
                        Log.DebugHR("ReadStoryを開きます");
                        OpenPopup(FirstPopupPage.Story, CheckBeginnerPopup);
                        BrowseUtility.AddHistory(1, Browse.FirstPopup);
                        return;
                    }
                }
            }
            else
            {
                Log.DebugHR("1ReadStoryは見ている--------------------");
            }

            if (BrowseUtility.IsNew(2, Browse.FirstPopup))
            {
                Log.DebugHR("2MusicTargetは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 13)
                {
                    Log.DebugHR("レベルは13である------------------");
                    Log.DebugHR("musicTargetを開きます-------------------");
                    OpenPopup(FirstPopupPage.MusicAchieve, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(2, Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("2MusicTargetは見ている----------------");
            }

            // Both 3 and 12 must be new. If 12 alone was recorded, the else branch runs even
            // though 3 was never shown.
            if (BrowseUtility.IsNew(3, Browse.FirstPopup) &&
                BrowseUtility.IsNew(12, Browse.FirstPopup))
            {
                Log.DebugHR("3GirlPregressは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 15)
                {
                    Log.DebugHR("レベルは15である------------------");
                    Log.DebugHR("girlProgressを開きます-----------------");
                    OpenPopup(FirstPopupPage.GirlAdvance, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(3, Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("3GirlPregressは見ているteiru---------------");
            }

            // At level 15, a chain that just opened GirlAdvance skips this block, so Lesson waits
            // for a later OpenAllPopup. The else log prints in that case too.
            if (BrowseUtility.IsNew(4, Browse.FirstPopup) && !nowOpenGirlAdvance_)
            {
                Log.DebugHR("4Lessonは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 15)
                {
                    Log.DebugHR("レベルは15である------------------");
                    Log.DebugHR("lessonを開きます--------------------");
                    OpenPopup(FirstPopupPage.Lesson, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(4, Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("4Lessonは見ている---------------------");
            }

            // Level 17 or higher; the popup is opened with its finger hidden.
            if (BrowseUtility.IsNew(5, Browse.FirstPopup))
            {
                Log.DebugHR("5CenterGirlFriendlyは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 17)
                {
                    Log.DebugHR("レベルは17------------------");
                    Log.DebugHR("CenterGirlFriendlyを開きます----------------");
                    OpenPopup(FirstPopupPage.CenterGirlFriendly, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(5,
                        Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("5CenterGirlFriendlyは見ている----------------");
            }

            // At level 20, 7 opens only while mission 31 is still new in the Mission history. If
            // that mission is done, 7 stays unrecorded and is checked again on each pass.
            if (BrowseUtility.IsNew(7, Browse.FirstPopup))
            {
                Log.DebugHR("7Unitは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 20)
                {
                    Log.DebugHR("レベルは20------------------");
                    if (BrowseUtility.IsNew(31, Browse.Mission))
                    {
                        Log.DebugHR("カラーで編成ミッションをクリアしていない------------------");
                        Log.DebugHR("Unitを開きます-------------------");
                        OpenPopup(FirstPopupPage.FormUnit, CheckBeginnerPopup);
                        BrowseUtility.AddHistory(7, Browse.FirstPopup);
                        return;
                    }
                }
            }
            else
            {
                Log.DebugHR("7Unitは見ている----------------");
            }

            // Opening this sets nowOpenGirlsSkill_, which blocks 10 below for the rest of the
            // chain.
            if (BrowseUtility.IsNew(8, Browse.FirstPopup))
            {
                Log.DebugHR("8MoreThanRareGirlは見ていない------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 21)
                {
                    Log.DebugHR("レベルは21------------------");
                    Log.DebugHR("MoreThanRareGirlを開きます----------------");
                    OpenPopup(FirstPopupPage.GirlsSkill, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(8, Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("8MoreThanRareGirlは見ている----------------");
            }

            // Besides level 21 and no GirlsSkill popup earlier in the chain, FirstGachaFlag must
            // be 0. If it is not, 10 is not recorded.
            if (BrowseUtility.IsNew(10, Browse.FirstPopup) && !nowOpenGirlsSkill_)
            {
                Log.DebugHR("10LuckStoneは見ていない-------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 21)
                {
                    Log.DebugHR("レベルは21-------------------");
                    if (DataManager.UserPreference.FirstGachaFlag == 0)
                    {
                        Log.DebugHR("luckStoneを開きます");
                        OpenPopup(FirstPopupPage.MiracleGacha, CheckBeginnerPopup);
                        BrowseUtility.AddHistory(10, Browse.FirstPopup);
                        return;
                    }
                }
            }
            else
            {
                Log.DebugHR("10LuckStoneは見ている-----------------");
            }

            // Since OpenPopup sets nowOpenAnyPopup_ on every call, 9 can only ever be the first
            // popup of a chain. Example: at level 24, if 8 opened first, 9 waits for the next
            // OpenAllPopup.
            if (BrowseUtility.IsNew(9, Browse.FirstPopup) && !nowOpenAnyPopup_)
            {
                Log.DebugHR("9Costumeは見ていない-------------------");
                if (DataManager.PlayerData.PlayerInfo.Level >= 24)
                {
                    Log.DebugHR("レベルは24-------------------");
                    Log.DebugHR("costumeを開きます----------------");
                    OpenPopup(FirstPopupPage.Appeal, CheckBeginnerPopup);
                    BrowseUtility.AddHistory(9, Browse.FirstPopup);
                    return;
                }
            }
            else
            {
                Log.DebugHR("9Costumeは見ている----------------");
            }

            // Level 25 or higher; recorded right after opening, like 24.
            if (BrowseUtility.IsNew(25, Browse.FirstPopup) &&
                DataManager.PlayerData.PlayerInfo.Level >= 25)
            {
                OpenPopup(FirstPopupPage.MusicVideo, CheckBeginnerPopup);
                BrowseUtility.AddHistory(25, Browse.FirstPopup);
                return;
            }

            Log.DebugHR("beginnerpopup判定終了ーーーー\n該当なし------------------------------------------------\n\n");
            // Reached only on a pass where no block opened a popup, so the chain ends and the
            // caller resumes.
            if (completeAction_ != null)
            {
                completeAction_();
            }
        }
    }
}
