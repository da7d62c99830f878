/*
 * Handlers for the tutorial's UI events: button presses, input-field submit and change events, and
 * step-finish hooks. Each handler reads or writes state kept on the tutorialScript found in a
 * parent object, such as name strings, counters, flags and child panels. Many handlers only play a
 * sound effect or call tutorialScript.tutorialFin or tutorialEventFin. Profile registration runs
 * in order: the input handlers store the names, confirmButton validates them, sends them to the
 * server and advances the tutorial status, and registButton advances the status again, copies the
 * names into PlayerData and ends the step.
 */
using UnityEngine;
using System;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.tutorial.Events;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.PrepareInGame.SelectUnitDisplay;
using static TutorialData;
using Valdezo.Dialog;
using Valdezo.Dialog.tutorial;

namespace Valdezo.Scene.tutorial.Events
{
    /// <summary>
    /// Public parameterless methods let UI components and event hooks call these handlers. The
    /// scene objects they use are looked up on first use and then cached.
    /// </summary>
    public class tutorialEvents : MonoBehaviour
    {

        /// <summary>
        /// tutorialScript取得.
        /// </summary>
        /// <value>The tutorial script.</value>
        private tutorialScript tutorialScript_ { get { if (!ts_) ts_ = NGUITools.FindInParents<tutorialScript>(this.gameObject); return ts_; } }

        /// <summary>
        /// MusicSelectSceneスクリプト.
        /// </summary>
        /// <value>The music select script.</value>
        private MusicSelectScene musicSelectScript_ { get { if (!mss_) mss_ = GameObject.Find("MusicSelectRotateScene_UIRoot").GetComponent<MusicSelectScene>(); return mss_; } }

        /// <summary>
        /// SelectUnitDisplay.
        /// </summary>
        /// <value>The select unit script.</value>
        private SelectUnitDisplay selectUnitScript_ { get { if (!sud_) sud_ = GameObject.Find("PrepareInGameScene_UIRoot").transform.FindChild("SelectUnitDisplay").transform.FindChild("SelectUnitDisplay").GetComponent<SelectUnitDisplay>(); return sud_; } }
        /// <summary>
        /// Maximum nickname length. confirmButton rejects longer input, and submitNickname cuts the
        /// text down to this length.
        /// </summary>
        const Int32 NickNameLimit = 10;
        /// <summary>
        /// Maximum length for the family name and the first name, applied the same way as
        /// NickNameLimit.
        /// </summary>
        const Int32 NameLimit = 6;
        /// <summary>
        /// These three fields back the lazy properties above. The properties use Unity's null test,
        /// so a destroyed object counts as missing and is looked up again. GameObject.Find only
        /// finds active objects, so the named scene root must be active on first access, or
        /// GetComponent is called on null.
        /// </summary>
        tutorialScript ts_;
        MusicSelectScene mss_;
        SelectUnitDisplay sud_;

        #region チュートリアルイベント

        /// <summary>
        /// finger SE
        /// </summary>
        public void fingerSound()
        {
            MainSoundManager.Instance_.PlayStaticSE("se_086_jellylike");
        }

        /// <summary>
        /// はじめから button
        /// </summary>
        public void startButton()
        {
            // The reset state is saved before the step ends, so the stored preference already
            // holds TutorialInit when tutorialFin runs.
            DataManager.UserPreference.TutorialState = tutorialStatusType.TutorialInit;
            UserPreferenceUtility.Save(DataManager.UserPreference);
            tutorialScript_.tutorialFin();
        }

        /// <summary>
        /// 再生 button
        /// </summary>
        public void tutorialPlayButton()
        {
            tutorialScript_.tutorialFin();
        }

        /// <summary>
        /// OK button
        /// </summary>
        public void tutorialOKButton()
        {
            // The counter is advanced before the comparison. With stringCountMax_ at 2 and
            // stringCount_ at 0, the first press makes it 1 and swaps the avatar text and voice,
            // and the second press makes it 2 and takes the else branch.
            tutorialScript_.stringCount_++;
            if (tutorialScript_.stringCount_ < tutorialScript_.stringCountMax_)
            {
                // 他のアバターの場合のテキスト変更
                tutorialScript_.setAvatar(DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id);

                // SE再生停止（演者の発言がかぶらないように）
                MainSoundManager.Instance_.StopVoice(true);
                // 再生する音声変更
                MainSoundManager.Instance_.PlayVoice(tutorialScript_.temporaryStrings4MusicSelectMessage01[tutorialScript_.convertID(DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id), 1], null);

                // The voice is picked by the first avatar's converted ID from column 1 of the
                // message table. The running voice is stopped first so two lines never overlap.
                CommonUIManager.Instance_.Marquee_.fadeOutRequest(0.5f);
            }
            else
            {
                // ゲストルーム編OK button へ
                tutorialScript.Logger4TutorialEvent(tutorialStatusType.LessonSelectGuest, tutorialOKButton4Tutorial);
            }
        }
        /// <summary>
        /// ゲストルーム編OK button
        /// </summary>
        void tutorialOKButton4Tutorial()
        {
            // Fires the music select screen's start action before the tutorial step is closed.
            musicSelectScript_.OnStartButton();
            tutorialScript_.tutorialFin();
        }

        /// <summary>
        /// 画面中央 圏内のユニットの箱 button
        /// </summary>
        public void tutorialCenterSelectButton()
        {
            // Starts the unit selection display's start action, then closes the step.
            selectUnitScript_.StartButtonDelegateMethod();
            tutorialScript_.tutorialFin();
        }

        /// <summary>
        /// ライブ開始 button
        /// </summary>
        public void tutorialStartButton()
        {
            tutorialScript_.tutorialFin();
        }

        /// <summary>
        /// 確認 button
        /// </summary>
        public void confirmButton()
        {
            // The flag is set on every press, even when the checks below return early.
            tutorialScript_.isRegistbutton_ = true;

            String familyName = tutorialScript_.familyname_;
            String firstName = tutorialScript_.firstname_;
            String nickName = tutorialScript_.nickname_;

            //入力チェック
            if (string.IsNullOrEmpty(familyName) || string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(nickName))
            {
                // Any empty or null name makes the method return silently, with no dialog.
                return;
            }
            else
            {
                // Family and first names may have up to 6 characters and the nickname up to 10. A
                // 7-character first name opens the error popup, and nothing is sent.
                if (familyName.Length > NameLimit
                || firstName.Length > NameLimit
                || nickName.Length > NickNameLimit)
                {
                    //文字数オーバーのエラー
                    UserResistrationErrorPopup instance
                    = DialogsManager.CreateDialog<UserResistrationErrorPopup>("Prefab/Dialog/Dialogs/UserResistrationErrorPopupDialog");
                    //ポップアップを開く
                    instance.OpenDialog(null, null, true);
                    return;
                }
                else
                {
                    //SE
                    MainSoundManager.Instance_.PlaySE("se_012_popupopen");
                    // The request is filled from the tutorialScript fields, which hold the same
                    // values as the locals checked above.
                    RequestProfileSetname _request = new RequestProfileSetname();
                    _request.LastName = tutorialScript_.familyname_;
                    _request.FirstName = tutorialScript_.firstname_;
                    _request.NickName = tutorialScript_.nickname_;

                    // Nothing below runs until ProfileSetname calls back. If PlayerData.Ngword is
                    // true, the callback does nothing more, so the input panel stays open.
                    Singleton<ApiManager>.Instance.ProfileSetname(_request, () =>
                    {
                        if (!DataManager.PlayerData.Ngword)
                        {
                            //tutorialのステータスが、２７００未満ならＡＰＩ通信。
                            if (DataManager.UserPreference.TutorialState < tutorialStatusType.LeaderRegist)
                            {
                                //tutorialのステータスをセットして、２７００にする。
                                RequestTutorialSetstatus request = new RequestTutorialSetstatus();
                                // This runs only when the stored state is below LeaderRegist. The
                                // state is changed and saved only inside the success callback,
                                // then the log is sent and the confirm panel is shown. If the
                                // state is already at or past LeaderRegist, the confirm panel is
                                // shown at once.
                                request.Status = (int)tutorialStatusType.LeaderRegist;
                                Singleton<ApiManager>.Instance.TutorialSetstatus(request, () =>
                                {
                                    //送出成功時
                                    DataManager.UserPreference.TutorialState = tutorialStatusType.LeaderRegist;
                                    //Set Data
                                    UserPreferenceUtility.Save(DataManager.UserPreference);
                                    //GALOG送出
                                    Singleton<LogManager>.Instance.SendTutorialLog();
                                    //送信完了後
                                    confirmButtonChecked();
                                }
                                );
                            }
                            else
                            {
                                confirmButtonChecked();
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 確認 button Checked
        /// </summary>
        void confirmButtonChecked()
        {
            // Swaps the input panel for the confirm panel and hides the guide finger.
            tutorialScript_.inputObject_.SetActive(false);
            tutorialScript_.confirmObject_.SetActive(true);
            tutorialScript_.fingerObject_.SetActive(false);//確認画面では非表示
            // The labels are found by object name under the confirm panel, so renaming those
            // children breaks this lookup.
            tutorialScript_.findDeep(tutorialScript_.confirmObject_, "NicknameText2", true).GetComponent<UILabel>().text = tutorialScript_.nickname_;
            tutorialScript_.findDeep(tutorialScript_.confirmObject_, "FamilynameText2", true).GetComponent<UILabel>().text = tutorialScript_.familyname_;
            tutorialScript_.findDeep(tutorialScript_.confirmObject_, "FirstnameText2", true).GetComponent<UILabel>().text = tutorialScript_.firstname_;
        }

        /// <summary>
        /// submit Nickname
        /// </summary>
        public void submitNickname()
        {
            // The limit is reduced to the input length when the input is shorter, so Substring
            // never runs past the end. A 12-character input keeps its first 10 characters, and a
            // 4-character input stays whole.
            Int32 _NickNameLimitter = NickNameLimit;
            if (_NickNameLimitter >= UIInput.current.value.Length)
            {
                _NickNameLimitter = UIInput.current.value.Length;
            }
            UIInput.current.value = UIInput.current.value.Substring(0, _NickNameLimitter);
            tutorialScript_.nickname_ = UIInput.current.value;

            //入力内容により、文字入力のfinger表示orOKのfinger表示
            if (!tutorialScript_.fingerSet4profileRegist())
            {
                // If fingerSet4profileRegist returns false, the finger is placed at the fourth
                // stored position.
                tutorialScript_.fingerObject_.transform.localPosition = tutorialScript_.fingerPositions_[3];
            }
        }

        /// <summary>
        /// change Nickname
        /// </summary>
        public void changeNickname()
        {
            // The change handler stores the raw value without cutting it. Only the submit handler
            // applies the length limit.
            tutorialScript_.nickname_ = UIInput.current.value;
            UIInput.current.label.text = UIInput.current.value;

            //入力内容により、文字入力のfinger表示orOKのfinger表示
            tutorialScript_.fingerSet4profileRegist();
        }

        /// <summary>
        /// submit Familyname
        /// </summary>
        public void submitFamilyname()
        {
            // Same clamp as submitNickname, using NameLimit: an 8-character family name becomes
            // its first 6 characters.
            Int32 FamilyLimitter = NameLimit;
            if (FamilyLimitter >= UIInput.current.value.Length)
            {
                FamilyLimitter = UIInput.current.value.Length;
            }

            // Writing the cut value back to the input keeps the field and the stored family name
            // the same.
            UIInput.current.value = UIInput.current.value.Substring(0, FamilyLimitter);
            tutorialScript_.familyname_ = UIInput.current.value;

            //入力内容により、文字入力のfinger表示orOKのfinger表示
            if (!tutorialScript_.fingerSet4profileRegist())
            {
                tutorialScript_.fingerObject_.transform.localPosition = tutorialScript_.fingerPositions_[3];
            }
        }

        /// <summary>
        /// change Familyname
        /// </summary>
        public void changeFamilyname()
        {
            tutorialScript_.familyname_ = UIInput.current.value;
            UIInput.current.label.text = UIInput.current.value;

            //入力内容により、文字入力のfinger表示orOKのfinger表示
            tutorialScript_.fingerSet4profileRegist();
        }

        /// <summary>
        /// submit Firstname
        /// </summary>
        public void submitFirstname()
        {
            // Same clamp for the first name, also limited to NameLimit.
            Int32 FirstLimitter = NameLimit;
            if (FirstLimitter >= UIInput.current.value.Length)
            {
                FirstLimitter = UIInput.current.value.Length;
            }
            UIInput.current.value = UIInput.current.value.Substring(0, FirstLimitter);
            tutorialScript_.firstname_ = UIInput.current.value;

            //入力内容により、文字入力のfinger表示orOKのfinger表示
            if (!tutorialScript_.fingerSet4profileRegist())
            {
                tutorialScript_.fingerObject_.transform.localPosition = tutorialScript_.fingerPositions_[3];
            }
        }

        /// <summary>
        /// change Firstname
        /// </summary>
        public void changeFirstname()
        {
            // Stores the first name as typed and mirrors it into the label, like the other change
            // handlers.
            tutorialScript_.firstname_ = UIInput.current.value;
            UIInput.current.label.text = UIInput.current.value;

            //入力内容により、文字入力のfinger表示orOKのfinger表示
            tutorialScript_.fingerSet4profileRegist();
        }

        /// <summary>
        /// 登録 button
        /// </summary>
        public void registButton()
        {
            // Once isRegist is set, later presses return here.
            if (tutorialScript_.isRegist)
            {//回数制限
                return;
            }
            // The flag is set before the API request, so presses made while the request is pending
            // are ignored. Nothing in these handlers clears it.
            tutorialScript_.isRegist = true;

            MainSoundManager.Instance_.PlaySE("se_001_ok");

            //tutorialのステータスが、２９００未満ならＡＰＩ通信。
            if (DataManager.UserPreference.TutorialState < tutorialStatusType.LeaderRegistSubmit)
            {
                //tutorialのステータスをセットして、２９００にする
                RequestTutorialSetstatus request = new RequestTutorialSetstatus();
                // Advances the status only when the stored state is below LeaderRegistSubmit.
                // regist runs after the success callback saves the state and sends the log, or
                // runs at once if the state is already high enough.
                request.Status = (int)tutorialStatusType.LeaderRegistSubmit;
                Singleton<ApiManager>.Instance.TutorialSetstatus(request, () =>
                {
                    //送出成功時
                    DataManager.UserPreference.TutorialState = tutorialStatusType.LeaderRegistSubmit;
                    //Set Data
                    UserPreferenceUtility.Save(DataManager.UserPreference);
                    Singleton<LogManager>.Instance.SendTutorialLog();
                    regist();
                });
            }
            else
            {
                regist();
            }
        }
        /// <summary>
        /// Copies the names into PlayerData, then calls tutorialEventFin and tutorialFin in that
        /// order.
        /// </summary>
        void regist()
        {
            //Nickname確定
            DataManager.PlayerData.LastName = tutorialScript_.familyname_;
            DataManager.PlayerData.FirstName = tutorialScript_.firstname_;
            DataManager.PlayerData.NickName = tutorialScript_.nickname_;

            //Next
            tutorialScript_.tutorialEventFin();
            tutorialScript_.tutorialFin();
        }

        /// <summary>
        /// 変更する button
        /// </summary>
        public void reinputButton()
        {
            //SE
            MainSoundManager.Instance_.PlaySE("se_074_popupclose");
            // Brings back the input panel. The guide finger hidden by confirmButtonChecked is not
            // shown again here.
            tutorialScript_.inputObject_.SetActive(true);
            tutorialScript_.confirmObject_.SetActive(false);
        }
        #endregion

        /// <summary>
        /// チュートリアルイベント進める（リーダー登録のタッチ/スワイプ以外）
        /// </summary>
        public void tutorialProcessEvent()
        {
            // Advances the tutorial event through tutorialEventProcess, unlike the handlers below,
            // which call tutorialEventFin.
            tutorialScript_.tutorialEventProcess();
        }

        /// <summary>
        ///登録後のファニーチャットおめでとう後のタッチ
        /// </summary>
        public void tutorialAfterRegistration()
        {
            tutorialScript_.tutorialEventFin();
        }
        /// <summary>
        ///登録後のファニーチャット後のタッチ(step2700_1)
        /// </summary>
        public void tutorialAfterRegistrationGift()
        {
            tutorialScript_.tutorialEventFin();
        }
        /// <summary>
        /// 登録後ファニーチャット最後のタッチ
        /// </summary>
        public void tutorialAfterRegistrationEnd()
        {
        }

        //練習開始前の終了イベント
        public void tutorialBeforePractice()
        {
            // The new state is set in memory only. Neither UserPreferenceUtility.Save nor the
            // status API is called here.
            DataManager.UserPreference.TutorialState = tutorialStatusType.TutorialCenterGirl;
            tutorialScript_.tutorialEventFin();
        }
        //練習開始前の終了後
        public void tutorialBeforePracticeEnd()
        {
            tutorialScript_.tutorialEventFin();
        }
        //コンプリート
        public void tutorialCompletion()
        {
            // Plays the same sound effect as tutorialSEFelicitation before finishing the event.
            MainSoundManager.Instance_.PlaySE("se_034_iconwave");
            tutorialScript_.tutorialEventFin();
        }
        //コンプリート後のドコドン
        public void tutorialCompletionNext()
        {
        }
        //コンプリート後のドコドン
        public void tutorialCompletionNext2()
        {
            tutorialScript_.tutorialEventFin();
        }
        //コンプリート後の終了
        public void tutorialCompletionEnd()
        {
        }
        //ポップアップオープン
        public void tutorialSEOpen()
        {
            // The tutorialSE handlers below only play a sound effect and leave tutorial state
            // unchanged.
            MainSoundManager.Instance_.PlaySE("se_080_scroll_open");
        }
        //ポップアップクローズ
        public void tutorialSEClose()
        {
            MainSoundManager.Instance_.PlaySE("se_081_scroll_close");
        }
        //枠にハマったとき
        public void tutorialSEBoxPut()
        {
            MainSoundManager.Instance_.PlaySE("se_082_put");
        }
        //流れ星が来たとき
        public void tutorialSETwinkle()
        {
            MainSoundManager.Instance_.PlaySE("se_083_twinkle");
        }
        //流れ星取ったとき→拍手に聴こえる
        public void tutorialSEFelicitation()
        {
            MainSoundManager.Instance_.PlaySE("se_034_iconwave");
        }
        /// <summary>
        /// 終了イベント（Home追加）
        /// </summary>
        public void introductionFinishEvent()
        {
            // This handler and the ones below all end the current event through tutorialEventFin.
            tutorialScript_.tutorialEventFin();
        }
        /// <summary>
        ///登録後のファニーチャットおめでとう後のタッチ
        /// </summary>
        public void roomFinishEvent()
        {
            tutorialScript_.tutorialEventFin();
        }
        /// <summary>
        /// ポップアップオープン終了
        /// </summary>
        public void windowOpenFin()
        {
            tutorialScript_.tutorialEventFin();
        }
        //ポップアップクローズ終了
        public void windowCloseFin()
        {
            tutorialScript_.tutorialEventFin();
        }
    }
}
