/*
 * Display for the player's own profile. On awake it finds the ProfileSceneManager among its
 * parents; the edit buttons open that manager's popups. On activation it passes three button
 * callbacks to CommonProfileDisplay, and on deactivation it clears textures cached under the
 * profile key. The callback handed to each popup refreshes its label from DataManager.PlayerData.
 * The favorite-girl button moves to the avatar list instead of opening a popup.
 */
using System.Collections;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Profile.Self
{
    public class ProfileSelfDisplay : DisplayBase
    {
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.ProfileSelf;
            }
        }

        //*****************************************
        // UI表示関連
        //*****************************************

        // 共通プロフィール表示UI
        [UnityEngine.SerializeField]
        private CommonProfileDisplay commonProfileDisplay_;

        //*****************************************
        // プライベート変数
        //*****************************************
        private ProfileSceneManager sceneManager;
        private UnityEngine.GameObject CachedGameObject_;

        protected override void OnAwake()
        {
            CachedGameObject_ = gameObject;
            // The scene manager must be an ancestor of this object, because both edit buttons
            // dereference it.
            sceneManager = NGUITools.FindInParents<ProfileSceneManager>(CachedGameObject_);
        }

        //*****************************************
        // パブリックメソッド
        //*****************************************
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Releases the favorite-girl icon textures that ProfileInfoBuilder cached under this
            // shared key.
            TextureCacher.ClearByKey(ProfileSceneManager.TextureCacherKeyStr);

            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // 共通プロフィール
            commonProfileDisplay_.ActiveSelfProfileDisplay(
                ChangeNameButtonAction,
                ChangeSelfIntroductionButtonAction,
                ChangeFavoriteGirlButtonAction);

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        //*****************************************
        // ボタンデリゲート
        //*****************************************
        /// <summary>
        /// プロフィール名前変更ボタン
        /// </summary>
        private void ChangeNameButtonAction()
        {
            // ポップアップを開く音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

            sceneManager.NameChangePopUp_.OpenDialog(
                          () =>
                          {
                              // Rereads the name from PlayerData rather than taking it from the
                              // popup.
                              commonProfileDisplay_.ProfileInfo_.SetUserName(DataManager.PlayerData.NickName);
                          });
        }

        /// <summary>
        /// 自己紹介文編集ボタン
        /// </summary>
        private void ChangeSelfIntroductionButtonAction()
        {
            // ポップアップを開く音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

            sceneManager.ChangeSelfintroductionPopUp_.OpenDialog(() =>
            {
                // Rereads the comment from PlayerData, so the label shows whatever value the
                // player data holds when this runs.
                commonProfileDisplay_.ProfileInfo_.SetSelfIntroduction(DataManager.PlayerData.Comment);
            });
        }

        /// <summary>
        /// お気に入り子変更ボタン
        /// </summary>
        private void ChangeFavoriteGirlButtonAction()
        {
            // Fades to black into the avatar list. The callback then refreshes the favorite
            // avatar's data and sets the header's back target.
            GameManager.Instance_.FadeTransitionDisplay(
                GameManager.Displays.Avatar_List, UnityEngine.Color.black, true, () =>
                {
                    // アバター画面へ遷移後にアバターのデータを取得し更新する
                    Valdezo.Scene.Avatar.AvatarSceneManager.RefreshTargetAvatarData(
                        DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId);

                    // Makes the header's back action return to ProfileSelf with a black slide
                    // fade.
                    CommonUIManager.DisplayHeaderToUseInOnDestroy.SetBackTransitionData(
                        new BackTransitionData(
                            GameManager.Displays.ProfileSelf,
                            GameManager.TransitionType.SlideFade,
                            UnityEngine.Color.black));
                });
        }
    }
}
