/*
 * Drives the chain of post-result popups: level-up, center-girl release, one music-release popup
 * per eligible gained item, one story-release popup per added story id, then the music-video
 * popup, and finally the end callback. OpenPopups opens the first category whose CheckOpen passes.
 * The first four popups' OK button and hardware back call that category's OK handler, which opens
 * the next one. Counters on the instance remember how far the music and story lists have been
 * shown. When the event timer is enabled, openCallback_ also receives an action that presses OK
 * for the current popup.
 */
using System;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// レベルアップ・解放系POP管理クラス
    /// </summary>
    public class LevelUpAndReleasePopupManager
    {
        /// <summary>
        /// The end-of-chain action. It is kept from an earlier call when OpenPopups gets null, and
        /// OpenSpecialMusicPopup replaces it outright.
        /// </summary>
        private Action CallBack_;

        private CheckCategory nowCategory_;

        /// <summary>
        /// Set only on the timer-enabled paths and in OpenSpecialMusicPopup. CallBack clears it
        /// only when the timer is enabled.
        /// </summary>
        private BaseDialog nowOpenPopup;

        public BaseDialog NowOpenPopup
        {
            get { return nowOpenPopup; }
            set { nowOpenPopup = value; }
        }

        public LevelUpAndReleasePopupManager()
        {
            // -1 marks the counts as not yet read from the stage-close response, and
            // OpenStagePopup and OpenStoryPopup load them on first use. Nothing else resets these
            // counters, so a fresh instance is what starts the lists over.
            addedStageCount_ = addedStoryCount_ = -1;
            nowStageIndex_ = nowStoryIndex_ = 0;
        }

        /// <summary>
        /// Called from each popup's open callback. It receives an auto-OK action when the timer is
        /// enabled and null otherwise.
        /// </summary>
        private Action<Action> openCallback_; 
        
        public void OpenPopups(Action<Action> openAfterCallBack = null, Action endCallBack = null)
        {
            // Both callbacks keep their earlier value when null is passed, so a later call without
            // arguments continues with the same hooks.
            if (openAfterCallBack != null)
            {
                openCallback_ = openAfterCallBack;
            }
            
            if (endCallBack != null)
            {
                CallBack_ = endCallBack;
            }

            // レベルアップ開く（解放判定）
            if (PlayerLevelUpPopup.CheckOpen())
            {
                Valdezo.Debug.Log.DebugHR("PlayerLevelUpPopupが開けるので開く");
                OpenLevelPopup();
            }
            // センターガール開く
            else if (ReleaseCenterGirlPopup.CheckOpen())
            {
                Valdezo.Debug.Log.DebugHR("ReleaseCenterGirlPopupが開けるので開く");
                OpenCenterPopup();
            }
            // 楽曲解放
            else if (ReleaseMusicPopup.CheckOpen())
            {
                Valdezo.Debug.Log.DebugHR("ReleaseMusicPopupが開けるので開く");
                // CheckOpen can pass while no gained item qualifies. OpenStagePopup then opens
                // nothing, and OnMusicPopupOK moves on to the story and music-video checks as if a
                // music popup had been closed.
                if (!OpenStagePopup())
                {
                    OnMusicPopupOK();
                }
            }
            // ストーリー解放
            else if (ReleaseStoryPopup.CheckOpen())
            {
                Valdezo.Debug.Log.DebugHR("ReleaseStoryPopupが開けるので開く");
                OpenStoryPopup();
            }
            // 読み物解放
            else if (ReleaseMusicVideoPopup.CheckOpen())
            {
                Valdezo.Debug.Log.DebugHR("ReleaseMusicVideoPopupが開けるので開く");
                OpenMusicVideoPopup();
            }
            // 閉じる
            else
            {
                Valdezo.Debug.Log.DebugHR("開けるポップアップがない");
                CallBack();
            }
        }

        /// <summary>
        /// Returns true when any of the five categories' CheckOpen passes. It does not consult the
        /// music and story counters kept per instance.
        /// </summary>
        public static bool CheckSomeOpen()
        {
            bool someOpen = false;
            if (PlayerLevelUpPopup.CheckOpen() || ReleaseCenterGirlPopup.CheckOpen() || ReleaseMusicPopup.CheckOpen() ||
                ReleaseStoryPopup.CheckOpen() || ReleaseMusicVideoPopup.CheckOpen())
            {
                someOpen = true;
            }

            return someOpen;
        }

        /// <summary>
        /// レベルアップポップアップが閉じられた時に呼ばれるメソッド
        /// </summary>
        public void OnLevelUpPopupOK()
        {
            Valdezo.Debug.Log.DebugHR("レベルアップポップアップのOKボタンを押した");
            // 次のポップアップ（解放判定）
            if (ReleaseCenterGirlPopup.CheckOpen())
            {
                OpenCenterPopup();
                return;
            }
            // The && makes a passing check with no remaining eligible item fall through to the
            // next category instead of returning.
            if (ReleaseMusicPopup.CheckOpen() && OpenStagePopup())
            {
                return;
            }
            if (ReleaseStoryPopup.CheckOpen() && OpenStoryPopup())
            {
                return;
            }
            if (ReleaseMusicVideoPopup.CheckOpen())
            {
                OpenMusicVideoPopup();
                return;
            }
            Valdezo.Debug.Log.DebugHR("開けるポップアップがない");
            // 閉じる
            CallBack();
        }

        /// <summary>
        /// センターガール解放ポップアップが閉じられた時に呼ばれるメソッド
        /// </summary>
        public void OnCenterGirlPopupOK()
        {
            Valdezo.Debug.Log.DebugHR("センターガール解放ポップアップのOKボタンを押した");
            // 次のポップアップ（解放判定）
            if (ReleaseMusicPopup.CheckOpen() && OpenStagePopup())
            {
                return;
            }
            if (ReleaseStoryPopup.CheckOpen() && OpenStoryPopup())
            {
                return;
            }
            if (ReleaseMusicVideoPopup.CheckOpen())
            {
                OpenMusicVideoPopup();
                return;
            }
            Valdezo.Debug.Log.DebugHR("開けるポップアップがない");
            // 閉じる
            CallBack();
        }


        /// <summary>
        /// 楽曲解放ポップアップが閉じられた時に呼ばれるメソッド
        /// </summary>
        public void OnMusicPopupOK()
        {
            Valdezo.Debug.Log.DebugHR("楽曲解放ポップアップのOKボタンを押した");
            // 次のポップアップ（解放判定）
            if (ReleaseMusicPopup.CheckOpen() && OpenStagePopup())
            {
                return;
            }
            if (ReleaseStoryPopup.CheckOpen() && OpenStoryPopup())
            {
                return;
            }
            if (ReleaseMusicVideoPopup.CheckOpen())
            {
                OpenMusicVideoPopup();
                return;
            }
            Valdezo.Debug.Log.DebugHR("開けるポップアップがない");
            // 閉じる
            CallBack();
        }

        /// <summary>
        /// ストーリー解放ポップアップが閉じられた時に呼ばれるメソッド
        /// </summary>
        public void OnStoryPopupOK()
        {
            Valdezo.Debug.Log.DebugHR("ストーリー解放ポップアップのOKボタンを押した");
            // 次のポップアップ（解放判定）
            if (ReleaseStoryPopup.CheckOpen() && OpenStoryPopup())
            {
                return;
            }
            if (ReleaseMusicVideoPopup.CheckOpen())
            {
                OpenMusicVideoPopup();
                return;
            }
            Valdezo.Debug.Log.DebugHR("開けるポップアップがない");
            // 閉じる
            CallBack();
        }

        /// <summary>
        /// レベルアップポップアップ表示
        /// </summary>
        private void OpenLevelPopup()
        {
            Valdezo.Debug.Log.DebugHR("OpenLevelPopup");
            var levelUpPopup_ = Valdezo.Dialog.DialogsManager.CreateDialog<PlayerLevelUpPopup>(PlayerLevelUpPopup.popupPath_);

           
            // OK and hardware back both advance the chain through OnLevelUpPopupOK.
            EventDelegate.Add(levelUpPopup_.okButton_.onClick, OnLevelUpPopupOK);

            // androidのバックボタンの設定
            levelUpPopup_.backButtonAction_ = OnLevelUpPopupOK;

            if (Valdezo.Scene.EventScene.EventUtility.IsTimerEnable())
            {
                // With the timer on, the action handed to openCallback_ closes the popup through
                // OnOKButton and then advances through OnLevelUpPopupOK.
                levelUpPopup_.OpenLevelUpDialog(new Action(() =>
                {

                    if (openCallback_ != null)
                    {
                        openCallback_(() =>
                        {
                            levelUpPopup_.OnOKButton();
                            OnLevelUpPopupOK();
                        });
                    }

                }));

                NowOpenPopup = levelUpPopup_;
            }
            else
            {
                // Without the timer, openCallback_ receives null and NowOpenPopup is left
                // unchanged.
                levelUpPopup_.OpenLevelUpDialog(new Action(() =>
                {

                    if (openCallback_ != null)
                    {
                        openCallback_(null);
                    }

                }));
            }
        }

        /// <summary>
        /// センターガール解放ポップアップ表示
        /// </summary>
        private void OpenCenterPopup()
        {
            Valdezo.Debug.Log.DebugHR("OpenCenterPopup");
            var releaseCenterGirlPopup_ =
                Valdezo.Dialog.DialogsManager.CreateDialog<ReleaseCenterGirlPopup>(ReleaseCenterGirlPopup.popupPath_);

            // Same wiring as the level-up popup, with OnCenterGirlPopupOK as the next step.
            EventDelegate.Add(releaseCenterGirlPopup_.okButtin_.onClick, OnCenterGirlPopupOK);
            releaseCenterGirlPopup_.backButtonAction_ = OnCenterGirlPopupOK;
            
            if( Valdezo.Scene.EventScene.EventUtility.IsTimerEnable() )
            {
                releaseCenterGirlPopup_.OpenReleaseCenterGirlDialog(new Action(() => {

                    if (openCallback_ != null)
                    {

                        openCallback_(() => {

                            releaseCenterGirlPopup_.OnOKButton();
                            OnCenterGirlPopupOK();
                        });
                    }

                }));

                NowOpenPopup = releaseCenterGirlPopup_;
            }
            else
            {
                releaseCenterGirlPopup_.OpenReleaseCenterGirlDialog(new Action(() => {

                    if (openCallback_ != null)
                    {

                        openCallback_(null);
                    }

                }));
            }

        }

        /// <summary>
        /// 解放した曲数
        /// </summary>
        private int addedStageCount_, nowStageIndex_;

        /// <summary>
        /// 楽曲解放ポップアップ表示
        /// </summary>
        private bool OpenStagePopup()
        {
            
            // GainItemCount is read once, on the first call, and kept for later calls.
            if (-1 >= addedStageCount_)
            {
                addedStageCount_ = DataManager.ResponseStageClose.StageRewardInfo.GainItemCount;
            }

           

            // 解放した回数分ポップアップ表示
            while (nowStageIndex_ < addedStageCount_)
            {
                // GainItemListから現Indexのものを取得
                var musicId = DataManager.ResponseStageClose.StageRewardInfo.GainItemList[nowStageIndex_].ItemId;
                var type = DataManager.ResponseStageClose.StageRewardInfo.GainItemList[nowStageIndex_].Type;
                var count = DataManager.ResponseStageClose.StageRewardInfo.GainItemList[nowStageIndex_].Count;

                // 楽曲かつ個数1つの時のみ表示
                if (type == 18 && count == 1)
                {
                    var releaseMusicPopup_ =
                        Valdezo.Dialog.DialogsManager.CreateDialog<ReleaseMusicPopup>(ReleaseMusicPopup.popupPath_);
                    EventDelegate.Add(releaseMusicPopup_.okButton_.onClick, OnMusicPopupOK);
                    releaseMusicPopup_.backButtonAction_ = OnMusicPopupOK;

                    if( Valdezo.Scene.EventScene.EventUtility.IsTimerEnable() )
                    {
                        releaseMusicPopup_.OpenReleaseMusicDialog(new Action(() => {

                            if (openCallback_ != null)
                            {

                                openCallback_(() =>
                                {
                                    releaseMusicPopup_.OnOKButton();
                                    OnMusicPopupOK();
                                });
                            }

                        }), musicId);

                        NowOpenPopup = releaseMusicPopup_;
                    }
                    else
                    {
                        releaseMusicPopup_.OpenReleaseMusicDialog(new Action(() => {

                            if (openCallback_ != null)
                            {

                                openCallback_(null);
                            }

                        }), musicId);
                    }


                    // 解放された楽曲をジャケットで出す(IDがマイナスの「空き」歌唱楽曲なら選択できないのでナシ)
                    if (musicId >= 0)
                    {
                        // The popup above still opens for a negative id; only this selection step
                        // is skipped.
                        Valdezo.Scene.MusicSelect.MusicSelectScene.SetSelectedMusic(musicId, 0, Valdezo.Utility.PlayType.Normal);
                    }
                    

                    // 次のインデックスへ移動
                    nowStageIndex_++;

                    // Returning after one popup leaves nowStageIndex_ past the shown item, so the
                    // next OnMusicPopupOK resumes the scan there. Take three gained items where
                    // only the first and third qualify: the first call shows item 0, the second
                    // skips item 1 and shows item 2, and a third call returns false.
                    return true;
                }
                // どちらも満たさない時は次のIndexへ
                else
                {
                    nowStageIndex_++;
                }
            }
            // Reached when every remaining item has been skipped, including when GainItemCount is
            // zero.
            return false;
        }

        /// <summary>
        /// 楽曲解放ポップアップ表示
        /// </summary>
        public bool OpenSpecialMusicPopup(int music_id, Action openCallBack = null, Action endCallBack = null, string title = null)
        {
            // Stands apart from the chain. CallBack_ is replaced even with null, OK and back go
            // straight to CallBack, and openCallBack is passed to the popup as given, with the
            // timer never consulted.
            CallBack_ = endCallBack;

            var releaseMusicPopup_ = Valdezo.Dialog.DialogsManager.CreateDialog<ReleaseMusicPopup>(ReleaseMusicPopup.popupPath_);

            EventDelegate.Add(releaseMusicPopup_.okButton_.onClick, CallBack);
            releaseMusicPopup_.backButtonAction_ = CallBack;

            releaseMusicPopup_.OpenReleaseMusicDialog(openCallBack, music_id, title);

            NowOpenPopup = releaseMusicPopup_;
            // NowOpenPopup is set and true returned whether or not the timer is enabled.
            return true;
        }
        /// <summary>
        /// 解放したストーリーの数
        /// </summary>
        private int addedStoryCount_, nowStoryIndex_;

        /// <summary>
        /// ストーリー解放ポップアップ表示
        /// </summary>
        private bool OpenStoryPopup()
        {
            // AddStoryIdCount is read once. AddStoryIdList needs at least that many entries, since
            // it is indexed up to the count minus one.
            if (-1 >= addedStoryCount_)
            {
                addedStoryCount_ = DataManager.ResponseStageClose.AddStoryIdCount;
            }

            // 解放した回数分ポップアップ表示
            if (nowStoryIndex_ < addedStoryCount_)
            {
                Valdezo.Debug.Log.DebugHR("OpenStoryPopup");
                var releaseStoryPopup_ =
                    Valdezo.Dialog.DialogsManager.CreateDialog<ReleaseStoryPopup>(ReleaseStoryPopup.popupPath_);

                EventDelegate.Add(releaseStoryPopup_.okButton_.onClick, OnStoryPopupOK);
                releaseStoryPopup_.backButtonAction_ = OnStoryPopupOK;

                if( Valdezo.Scene.EventScene.EventUtility.IsTimerEnable() )
                {
                    releaseStoryPopup_.OpenReleaseStoryPopup(new Action(() => {

                        if (openCallback_ != null)
                        {

                            openCallback_(() => {

                                releaseStoryPopup_.OnOKButton();
                                OnStoryPopupOK();
                            });
                        }

                    }), DataManager.ResponseStageClose.AddStoryIdList[nowStoryIndex_]);

                    NowOpenPopup = releaseStoryPopup_;
                }
                else
                {
                    releaseStoryPopup_.OpenReleaseStoryPopup(new Action(() => {

                        if (openCallback_ != null)
                        {
                            openCallback_(null);
                        }

                    }), DataManager.ResponseStageClose.AddStoryIdList[nowStoryIndex_]);
                }

                // 次のインデックスへ移動
                nowStoryIndex_++;

                // One story is shown per call, and OnStoryPopupOK calls back in for the next id.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 読み物解放ポップアップ表示
        /// </summary>
        private void OpenMusicVideoPopup()
        {
            // Unlike the others, this popup gets no OK handler from the manager. CallBack is
            // passed for both of its trailing Action parameters, and the timer action only calls
            // OnOkButton on it, so the end of the chain is left to the popup.
            var releaseMusicVideoPopup = DialogsManager.CreateDialog<ReleaseMusicVideoPopup>("Prefab/Dialog/Dialogs/ResultInGame/ReleaseMusicVideoPopup");
            if( Valdezo.Scene.EventScene.EventUtility.IsTimerEnable() )
            {
                releaseMusicVideoPopup.OpenDialog(new Action(() => {

                    if (openCallback_ != null)
                    {

                        openCallback_(() => {

                            releaseMusicVideoPopup.OnOkButton();
                        });
                    }

                }), CallBack, CallBack);

                NowOpenPopup = releaseMusicVideoPopup;
            }
            else
            {
                releaseMusicVideoPopup.OpenDialog(new Action(() => {

                    if (openCallback_ != null)
                    {
                        openCallback_(null);
                    }

                }), CallBack, CallBack);
            }
        }

        private void CallBack()
        {
            // The end callback runs first. NowOpenPopup is cleared only with the timer enabled, so
            // on the other path it keeps whatever it held.
            if (CallBack_ != null)
            {
                CallBack_();
            }

            if( Valdezo.Scene.EventScene.EventUtility.IsTimerEnable() )
            {
                NowOpenPopup = null;
            }
            
        }

        private enum CheckCategory
        {
            LvPop,
            CenterPop,
            MusicPop,
            StoryPop,
        }
    }
}
