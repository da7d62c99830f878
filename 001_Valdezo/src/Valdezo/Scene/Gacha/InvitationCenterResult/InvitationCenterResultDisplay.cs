/*
 * Shows the result of a center-girl invitation: activation looks up the player's avatar by
 * GachaParameter's invited avatar id and shows its name; completion plays a sound and binds two
 * buttons, one refreshing that avatar's data and fading to its detail screen, the other sliding
 * back to the invitation center.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Scene.Avatar;
using Valdezo.Utility;

namespace Valdezo.Scene.Gacha.InvitationCenterResult
{
    /// <summary>
    /// Shows the center girl just invited, with the way to her page or back to the invitation.
    /// </summary>
    public class InvitationCenterResultDisplay : DisplayBase
    {
        [SerializeField]
        private UILabel avatarNameLabel_;

        [SerializeField]
        private UIButton toAvatarButton_;

        [SerializeField]
        private UIButton toInvitationCenterButton_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.InvitationCenterResult; }
        }

        public override IEnumerator OnActivateStart()
        {
            PlayerAvatarInfo avatar = FindData.GetPlayerAvatarInfo(Singleton<GachaParameter>.Instance.InvitePlayerAvatarID);
            // When no avatar matches the id, the name label is left empty.
            avatarNameLabel_.text = avatar != null ? avatar.MasterAvatar.Name : string.Empty;
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            MainSoundManager.Instance_.PlaySE("se_075_lovelove", null);
            // The buttons are bound only in OnActivateComplete; EventDelegate.Set replaces the
            // handler from any earlier activation.
            EventDelegate.Set(toAvatarButton_.onClick, OnAvatarButton);
            EventDelegate.Set(toInvitationCenterButton_.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE("se_001_ok", null);
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.InvitationCenter);
            });
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        private void OnAvatarButton()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok", null);
            // The invited avatar's data is refreshed by its id before the fade to the detail
            // screen starts.
            AvatarSceneManager.RefreshTargetAvatarData(Singleton<GachaParameter>.Instance.InvitePlayerAvatarID);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Avatar_Detail, Color.black);
        }

        public override bool CheckBeforeTransition(GameManager.Displays Display)
        {
            // Every transition away resets the avatar parent panel depth to 0 and is always
            // allowed to go ahead.
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.SetAvatarParentPanelDepth(0);
            return true;
        }
    }
}
