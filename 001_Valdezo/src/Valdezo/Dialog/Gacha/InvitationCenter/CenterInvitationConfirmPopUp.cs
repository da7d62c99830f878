/*
 * Profile and confirmation dialog for inviting a character picked on the gacha screen. OnAwake
 * reads the selected character ID from GachaParameter, starts loading that character's avatar,
 * fills the profile labels through CharacterInfoDictionary and decides whether the invite button
 * can be tapped. OpenDialog and CloseDialog wrap the base behaviour by moving the background
 * overlay, header and menu onto the Background layer and back to UI. The isAvatarStanbyOk flag is
 * set only once the avatar has loaded, and it gates ClosePopup and TouchInvitation. Confirming
 * closes the dialog and sends the invite request; on success the avatar and marquee setup is
 * undone before fading to either the tutorial or the normal result screen.
 */
using Valdezo.AvatarRenderTexture;
using Valdezo.CharacterInfo;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Review;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Gacha.InvitationCenter
{
    public class CenterInvitationConfirmPopUp : BaseDialog
    {
        // インスペクター
        private CharacterInfoDictionary character_dictionary = new CharacterInfoDictionary();
        [SerializeField]
        private GameObject InvitationButton = null;
        [SerializeField]
        private UIButton InvitationUIButton = null;
        [SerializeField]
        private GameObject InvitationUIButtonFlash = null;
        [SerializeField]
        private GameObject Description1 = null;
        [SerializeField]
        private GameObject Description2 = null;
        [SerializeField]
        private UILabel SchoolYearLabel = null;
        [SerializeField]
        private UILabel ClubLabel = null;
        [SerializeField]
        private UILabel GoodSongLabel = null;
        [SerializeField]
        private UILabel CV_Label = null;
        [SerializeField]
        private GameObject MusicArtWork = null;
        [SerializeField]
        private UISprite GoodSongAttribute = null;
        [SerializeField]
        private UILabel CharacterNameLabel = null;
        [SerializeField]
        private UILabel CatchCopyLabel = null;
        [SerializeField]
        private UILabel ClassLabel = null;
        [SerializeField]
        private UILabel BloodLabel = null;
        [SerializeField]
        private UILabel BirthdayLabal = null;
        [SerializeField]
        private UILabel HeightLabel = null;
        [SerializeField]
        private UILabel AgeLabel = null;
        [SerializeField]
        private UILabel WeightLabel = null;
        [SerializeField]
        private UILabel ConstellationLabel = null;
        [SerializeField]
        private UILabel SpecialtyLabel = null;
        [SerializeField]
        private UILabel FavoriteFoodLabel = null;
        [SerializeField]
        private UILabel NotLikeFoodLabel = null;
        [SerializeField]
        private UILabel HobbyLabel = null;
        /// <summary>
        /// Set in OnAwake from GachaParameter.SelectCharacterID, which overwrites any value set in
        /// the inspector.
        /// </summary>
        [SerializeField]
        public int CharacterID = 0;
        static public readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/CenterInvitation_SolicitationConfirmPopUp";

        /// <summary>パラメータ 可否の切り替え</summary>
        private bool DescriptionSwitch = true;
        /// <summary>
        /// Becomes true only inside the ChangeAvatar callback; until then ClosePopup and
        /// TouchInvitation ignore taps, though TouchBackButtonOnHard does not check it.
        /// </summary>
        private bool isAvatarStanbyOk = false;

        /// <summary>
        /// Passed as the completion callback when the dialog closes without inviting, from
        /// ClosePopup and from the hardware back key.
        /// </summary>
        public System.Action CloseCallBack { get; set; }

        protected override void OnAwake()
        {
            // パラメータの初期化
            this.Description1.SetActive(true);
            // Description2 starts hidden so the view matches DescriptionSwitch starting at true.
            this.Description2.SetActive(false);

            // AvatarParentPanel のDepthをUI上に移動
            CommonUIManager.Instance_.SetAvatarParentPanelDepth(30);
            // アバターの位置を調整
            Singleton<ScriptCharacter>.Instance.SetAvatarTextureHorizontalOffset(-500);

            // mergqueeのテキストを指定
            string[] str = { "" };
            // mergqueeのテキストを指定したフォントサイズに基づいて配置
            CommonUIManager.Instance_.Marquee_.setMarqueeText(str, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 340, 1266f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 30, 0,34);
            // mergqueeのActivate
            CommonUIManager.Instance_.Marquee_.setActivate(true);

            // ガチャ画面から選択したキャラのIDを取得
            this.CharacterID = Singleton<GachaParameter>.Instance.SelectCharacterID;
            // キャラクター情報を取得
            MasterCharacter CharacterInfo = Singleton<GachaParameter>.Instance.GetCharacterInfoOnID(CharacterID);

            // アバター生成
            AvatarRenderTextureManager.Instance.SetAvatarCameraEnable(false);
            // The avatar loads with the render camera switched off; the callback runs a script,
            // marks the dialog ready and only then turns the camera back on.
            GameManager.Instance_.ChangeAvatar(
                character_dictionary.GetAvatarIDOnCharacterID(this.CharacterID),
                () =>
                {
                    GameManager.Instance_.ScriptEngineCall(Valdezo.Avatar.AvatarBehaviourConst.Script_264, null);
                    this.isAvatarStanbyOk = true;
                    AvatarRenderTextureManager.Instance.SetAvatarCameraEnable(true);
                });

            // Each ID field of CharacterInfo is resolved to display text through the dictionary,
            // and an unknown ID leaves that label's text null.
            this.SchoolYearLabel.text = character_dictionary.GetCharacterGrade(CharacterInfo.Character_grade_id);

            this.ClubLabel.text = character_dictionary.GetCharacterClub(CharacterInfo.Character_club_id);

            //-------* もっとも好きな曲の処理
            // 曲IDと曲名を格納
            int MusicID = 0;
            string MusicName = string.Empty;
            //キャラが一番好きな曲のタイトル名を取得
            character_dictionary.GetCharacterLikeMusic(CharacterID, out MusicID, out MusicName);
            
            // If the character has no avatar row or the liked music has no profile, MusicName is
            // null and MusicID is 0 at this point.
            this.GoodSongLabel.text = MusicName;

            //ジャケットキャッシャーのオブジェクトを取得
            UITextureCacher Temp_UITexCache = this.MusicArtWork.GetComponent<UITextureCacher>();
            //曲IDからリソースIDを取得
            string Temp_MusicResouceID = string.Format("{0:000}", character_dictionary.GetMusicResouceIDByMusicID(MusicID));
            //テクスチャをロード
            Temp_UITexCache.LoadTexture(Temp_MusicResouceID);

            // 楽曲情報を取得
            MasterMusic mstMusic = FindData.GetMasterMusic(MusicID);
            // 属性をセット
            if (mstMusic != null)
            {
                // The attribute icon is set only when the music exists; otherwise the sprite keeps
                // whatever the prefab gave it.
                ValdezoAttribute attribute = ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(mstMusic.Category);
                this.GoodSongAttribute.spriteName = ValdezoSpriteNameConst.GetAttributeIcon(attribute);
            }

            this.CharacterNameLabel.text = CharacterInfo.Character_name;

            this.CatchCopyLabel.text = CharacterInfo.Catch_copy;

            // An unknown CV ID makes the lookup return null, leaving the label as just "CV:".
            this.CV_Label.text = "CV:" + character_dictionary.GetCharacterCVName(CharacterInfo.Character_cv_id);

            this.ClassLabel.text = character_dictionary.GetCharacterClass(CharacterInfo.Character_class_id);

            this.BloodLabel.text = character_dictionary.GetCharacterBloodType(CharacterInfo.Character_blood_id);

            this.BirthdayLabal.text = CharacterInfo.Birthday;

            this.HeightLabel.text = CharacterInfo.Character_height;

            this.AgeLabel.text = CharacterInfo.Age;

            this.WeightLabel.text = CharacterInfo.Character_weight;

            this.ConstellationLabel.text = character_dictionary.GetCharacterConstellation(CharacterInfo.Character_constellation_id);

            this.SpecialtyLabel.text = CharacterInfo.Good_subject;

            this.FavoriteFoodLabel.text = CharacterInfo.Favorite_food;

            this.NotLikeFoodLabel.text = CharacterInfo.Dislikes_food;

            this.HobbyLabel.text = CharacterInfo.Hobby;

            Log.Debug("CenterInvitationConfirmPopUp character id : " + CharacterID);
            Log.Debug("GachaParameter.Instance_.IsInviteFull : " + Singleton<GachaParameter>.Instance.IsInviteFull);
			// The button is activated only when GachaParameter says this character can be invited
			// and the invite list is not full. Otherwise SetActive is skipped and the collider of
			// its InviteButton_Image child is turned off so it cannot be tapped.
			if ( ( false == Singleton<GachaParameter>.Instance.IsInvitationJudgement(this.CharacterID) ) || ( true == Singleton<GachaParameter>.Instance.IsInviteFull ) )
            {
                GameObject titleInviteButtonCollider = this.InvitationButton.transform.Find("InviteButton_Image").gameObject;
                titleInviteButtonCollider.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                // Separately, OpenDialog enables or disables the UIButton by the remaining invite
                // count.
                this.InvitationButton.SetActive(true);
            }
        }

        // コールバック用
        public void ClosePopup()
        {
            // Taps are ignored until the avatar has finished loading.
            if (this.isAvatarStanbyOk == false)
            {
                return;
            }

            MainSoundManager.Instance_.StopVoice(true);
            // Undoes the avatar, panel depth and marquee setup from OnAwake before closing.
            AvavtarFunctionOff();

            MainSoundManager.Instance_.PlaySE("se_074_popupclose");
            // CloseCallBack goes in the first slot, which this class's override names complete.
            CloseDialog(CloseCallBack, null);
        }

        // パラメータの表示切替
        public void OnSwitchDescription()
        {
            MainSoundManager.Instance_.PlaySE("se_013_selection");

            // Flips which of the two description panels is shown; the two are always set to
            // opposite states.
            this.DescriptionSwitch = ! this.DescriptionSwitch;

            this.Description1.SetActive(this.DescriptionSwitch);
            this.Description2.SetActive(!this.DescriptionSwitch);
        }

        // 勧誘ボタンが押され
        public void TouchInvitation()
        {
            if (this.isAvatarStanbyOk == false)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE("se_001_ok");

            Log.Debug("--- Invitation ---");

            // Unlike ClosePopup, this does not call AvavtarFunctionOff here; ExecInvitation,
            // passed as the complete callback, calls it in the invite response callback.
            CloseDialog(() => this.ExecInvitation(), null);
        }

        private void ExecInvitation()
        {
            // APIにキャラのIDを送る
            RequestAvatarInvite request = new RequestAvatarInvite();
            // The request carries an avatar ID, so the character ID is converted; 0 is sent if no
            // avatar row matches.
            request.AvatarId = character_dictionary.GetAvatarIDOnCharacterID(this.CharacterID);

            Singleton<ApiManager>.Instance.AvatarInvite(
                request,
                () =>
                {
                    AvavtarFunctionOff();

                    // The tutorial branch reads SelectCharacterID before resetting it to 0 below;
                    // swapping those steps would look up character 0 instead of the chosen one.
                    if (Singleton<GachaParameter>.Instance.IsTutorial == true)
                    {
                        // パラメータのチュートリアルフラグをオフにする
                        Singleton<GachaParameter>.Instance.IsTutorial = false;

                        // 女の子選択したAPIのレスポンスからアバターIDを貰う
                        CharacterInfoDictionary dict = new CharacterInfoDictionary();
                        int selectId = dict.GetAvatarIDOnCharacterID(Singleton<GachaParameter>.Instance.SelectCharacterID);
                        // AvatorIDをEvemtManagerに渡す
                        Singleton<EventManager2>.Instance.SetTutorialSelectedAvatarId(selectId);
                        
                        // 選択したキャラクターIDをリセットしておく、
                        Singleton<GachaParameter>.Instance.SelectCharacterID = 0;
                       // セットステータスAPI
                        RequestTutorialSetstatus request2 = new RequestTutorialSetstatus();
                        request2.Status = (int)TutorialData.tutorialStatusType.TutorialAftetCenterGirlSelect;
                        // TutorialState is written to the user preference and saved only from this
                        // request's callback.
                        Singleton<ApiManager>.Instance.TutorialSetstatus(
                            request2,
                            () =>
                            {
                                DataManager.UserPreference.TutorialState = TutorialData.tutorialStatusType.TutorialAftetCenterGirlSelect;
                                // Userpreference.iniの更新も忘れずに
                                UserPreferenceUtility.Save(DataManager.UserPreference);
                            }
                        );
                        // ログマネージャに勧誘ユーザー名を登録
                        Singleton<LogManager>.Instance.SendTutorialLog();

                        Log.Debug("--- Exec Invitation Center for Tutorial ---");
                        // The tutorial path fades to the tutorial result display rather than the
                        // normal one.
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TutorialInvitationCenterResult, Color.black);
                    }
                    else
                    {
                        // レスポンスから勧誘したアバターのPlayerAvatarIdを、パラメータにセット
                        Singleton<GachaParameter>.Instance.InvitePlayerAvatarID = DataManager.ResponseAvatarInvite.AvatarInfo.PlayerAvatarId;

                        Log.Debug("--- Exec Invitation Center ---");
                        Singleton<ReviewRouteChecker>.Instance.StartChecking();
                        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InvitationCenterResult, Color.black);
                    }
                });
        }

        // バックキー動作
        public override void TouchBackButtonOnHard()
        {
            // Unlike ClosePopup, the back key does not wait for isAvatarStanbyOk and passes true
            // as the third argument, which the override names isPlayCloseSe.
            AvavtarFunctionOff();
            CloseDialog(CloseCallBack, null, true);
        }

        // AvatarParentPanel のDepthをUI下に戻す
        // mergque解除するはず
        private void AvavtarFunctionOff()
        {
            // Reverses the OnAwake setup: the camera goes off, panel depth is reset and the
            // marquee is hidden, then any pending avatar change and EventManager2 work are
            // cancelled.
            AvatarRenderTextureManager.Instance.SetAvatarCameraEnable(false);
            CommonUIManager.Instance_.ResetAvatarParentPanelDepth();
            CommonUIManager.Instance_.Marquee_.setActivate(false);
            GameManager.Instance_.CancelChangeAvatar();
            Singleton<EventManager2>.Instance.Cancel();
        }

        public override void OpenDialog(System.Action complete, System.Action beforeAnimation, bool isPlayOpenSe = false)
        {
            // Creates a holder named "OverlayParent" as a sibling of the dialog and moves the
            // background overlay sprite into it, giving the overlay its own UIPanel at depth 10 on
            // the Background layer. CloseDialog looks for this name to clean up.
            GameObject overlayParent = new GameObject();
            overlayParent.name = "OverlayParent";
            overlayParent.transform.SetParent(this.gameObject.transform.parent, false);
            overlayBGSprite_.gameObject.transform.SetParent(overlayParent.transform, false);
            UIPanel parentPanel = overlayParent.gameObject.AddComponent<UIPanel>();
            parentPanel.depth = 10;
            overlayParent.SetLayerRecursively(LayerMask.NameToLayer("Background"));
            // The header and menu are moved to the Background layer too; CloseDialog puts both
            // back on UI.
            CommonUIManager.Instance_.DisplayHeader_.transform.parent.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Background"));
            CommonUIManager.Instance_.Menu_.gameObject.SetLayerRecursively(LayerMask.NameToLayer("Background"));

            //勧誘ボタンの押下可否セット
            var v_restInviteLimit = DataManager.PlayerData.PlayerInfo.AvatarInviteLimit - DataManager.PlayerData.PlayerInfo.AvatarInviteCount;
            // The remaining invite count is the limit minus the count. For example, limit 5 and
            // count 5 gives 0, which disables the button and hides its flash, while any positive
            // remainder enables both.
            if (v_restInviteLimit > 0)
            {
                this.InvitationUIButton.isEnabled = true;
                this.InvitationUIButtonFlash.SetActive(true);
            }
            else
            {
                this.InvitationUIButton.isEnabled = false;
                this.InvitationUIButtonFlash.SetActive(false);
            }

            // The base open runs last, after the overlay and the button state are ready.
            base.OpenDialog(complete, beforeAnimation, isPlayOpenSe);
        }

        public override void CloseDialog(System.Action complete, System.Action beforeHide, bool isPlayCloseSe = false)
        {
            // The base close runs first; the overlay holder and sprite are destroyed afterwards
            // and the header and menu are returned to the UI layer.
            base.CloseDialog(complete, beforeHide, isPlayCloseSe);
            // The holder is destroyed only if OpenDialog actually reparented the sprite into it;
            // the sprite itself is destroyed in either case.
            if (overlayBGSprite_.transform.parent.gameObject.name == "OverlayParent")
            {
                Destroy(overlayBGSprite_.transform.parent.gameObject, 0.0f);
            }
            Destroy(overlayBGSprite_.gameObject, 0.0f);
            CommonUIManager.Instance_.DisplayHeader_.transform.parent.gameObject.SetLayerRecursively(LayerMask.NameToLayer("UI"));
            CommonUIManager.Instance_.Menu_.gameObject.SetLayerRecursively(LayerMask.NameToLayer("UI"));
        }
    }
}
