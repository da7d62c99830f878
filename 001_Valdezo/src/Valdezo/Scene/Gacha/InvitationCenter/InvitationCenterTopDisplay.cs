/*
 * Runs the invitation center screen, where the player chooses an avatar to invite. Activation
 * turns off the avatar camera, loads the choice and master avatar data, and waits frame by frame
 * until the player avatar list callback fires. It then hides the header and center objects and,
 * one frame later, marks owned avatars and invitable characters' avatars as seen. Once the screen
 * is active, it waits for the scroll view to start, hooks DisplayConfirmInvitation into it, and
 * updates the footer or the full-invite contents. Deactivation closes any open confirm popup, then
 * restores the header objects, the menu's UI layer and the avatar camera, and flushes the scroll
 * view.
 */
using Valdezo.AvatarRenderTexture;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Gacha.InvitationCenter
{
    public class InvitationCenterTopDisplay : DisplayBase
    {
        [SerializeField]
        protected GameObject GachaHeader;

        [SerializeField]
        protected GameObject GachaFooter;

        [SerializeField]
        protected GameObject CenterObject;

        [SerializeField]
        protected GameObject base_panel;

        [SerializeField]
        protected GameObject GirlImageBase;

        [SerializeField]
        protected ScrollViewCenterGirl scrollViewCenterGirl;

        [SerializeField]
        protected GameObject FullInviteContents;

        /// <summary>
        /// The currently open confirmation popup, or null; it is set in DisplayConfirmInvitation
        /// and cleared by its close callback or on deactivation.
        /// </summary>
        private Dialog.Gacha.InvitationCenter.CenterInvitationConfirmPopUp centerInvitationPopup_;

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.InvitationCenter;
            }
        }

        public override IEnumerator OnDeactivateStart()
        {
            if (centerInvitationPopup_ != null)
            {
                // Closes a popup that is still open when the screen starts leaving, then drops the
                // reference.
                centerInvitationPopup_.ClosePopup();
                centerInvitationPopup_ = null;
            }
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Puts the common menu and all its children back on the UI layer, the same step the
            // popup close callback performs.
            NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.Menu_.gameObject, LayerMask.NameToLayer("UI"), true);
            // Re-shows the header and center object that were hidden during activation.
            SetInvitationCenterObj(true);
            scrollViewCenterGirl.Flush();
            AvatarRenderTextureManager.Instance.SetAvatarCameraEnable(true);
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            AvatarRenderTextureManager.Instance.SetAvatarCameraEnable(false);
            Gacha.GachaParameter.Instance.GetMstAvatarChoices();
            Gacha.GachaParameter.Instance.GetMasterAvatarList();
            // The callback sets this flag, and the loop below yields one frame at a time until it
            // is set, so activation cannot go on until the player avatar list callback has fired.
            bool getPlayerAvatarWait = false;
            Gacha.GachaParameter.Instance.GetPlayerAvatarList(delegate
            {
                getPlayerAvatarWait = true;
            });
            while (!getPlayerAvatarWait)
            {
                yield return null;
            }
            // The header and center object are hidden only after the avatar list arrives; this
            // call also rewrites the footer labels from the invite limit and count.
            SetInvitationCenterObj(false);
            // One frame passes before the seen history is updated.
            yield return null;
            FixHistory();
        }

        private void FixHistory()
        {
            // Each owned avatar that is not yet in the CenterGirl history is added to it, so it no
            // longer counts as new there.
            foreach (PlayerAvatarInfo avatar in DataManager.PlayerData.AvatarList)
            {
                if (avatar.MasterAvatar.Avatar_id.IsNew(Browse.CenterGirl))
                {
                    avatar.MasterAvatar.Avatar_id.AddHistory(Browse.CenterGirl);
                }
            }
            using (var enumerator = Gacha.GachaParameter.Instance.AvatarCharacters.GetEnumerator())
            {
                MasterCharacter data;
                MasterAvatar masterAvatar;
                while (enumerator.MoveNext())
                {
                    data = enumerator.Current;
                    // Characters that fail IsInvitationJudgement are skipped and keep their new
                    // state.
                    if (!Gacha.GachaParameter.Instance.IsInvitationJudgement(data.Character_id))
                    {
                        continue;
                    }
                    // Find returns the first master avatar with this character's id; when none
                    // matches, an error is logged and the loop moves on.
                    masterAvatar = DataManager.MasterData.MasterAvatar.Find(delegate(MasterAvatar obj)
                    {
                        return obj.Character_id == data.Character_id;
                    });
                    if (!(masterAvatar != null))
                    {
                        Debug.Log.Error("masterAvatar is not find...");
                    }
                    else if (masterAvatar.Avatar_id.IsNew(Browse.CenterGirl))
                    {
                        masterAvatar.Avatar_id.AddHistory(Browse.CenterGirl);
                    }
                }
            }
        }

        public override IEnumerator OnActivateComplete()
        {
            // DisplayGirl runs only after the scroll view has started and been set up, since its
            // footer check queries IsInvitationAvaiable on that view.
            yield return StartCoroutine(ScrollViewActivate());
            DisplayGirl();
        }

        private IEnumerator ScrollViewActivate()
        {
            while (!scrollViewCenterGirl.IsStarted)
            {
                yield return null;
            }
            scrollViewCenterGirl.SetUp(DisplayConfirmInvitation);
        }

        public void DisplayGirl()
        {
            // IsInviteFull is set once the invite count reaches the limit; nothing here sets it
            // back to false.
            if (DataManager.PlayerData.PlayerInfo.AvatarInviteLimit <= DataManager.PlayerData.PlayerInfo.AvatarInviteCount)
            {
                GachaParameter.Instance.IsInviteFull = true;
            }
            // Once the invite count reaches the number of avatar choices, the header, footer and
            // girl image are hidden and the full-invite contents are shown instead; for example,
            // 10 choices and 10 invites end here.
            if (DataManager.PlayerData.PlayerInfo.AvatarInviteCount >= DataManager.MasterData.MasterAvatarChoices.Count)
            {
                UserStatusHeader_.gameObject.SetActive(false);
                GachaFooter.gameObject.SetActive(false);
                if (FullInviteContents != null)
                {
                    FullInviteContents.gameObject.SetActive(true);
                }
                GirlImageBase.SetActive(false);
                return;
            }
            Animator component = GachaFooter.GetComponent<Animator>();
            if ((bool)component)
            {
                // The footer animator runs only when invites are full and the scroll view still
                // reports an invitation available; if either check fails it is disabled.
                if (!GachaParameter.Instance.IsInviteFull || !scrollViewCenterGirl.IsInvitationAvaiable())
                {
                    component.enabled = false;
                }
                else
                {
                    component.enabled = true;
                }
            }
        }

        protected virtual void SetInvitationCenterObj(bool is_active)
        {
            GachaHeader.transform.gameObject.SetActive(is_active);
            if (CenterObject != null)
            {
                CenterObject.transform.gameObject.SetActive(is_active);
            }
            // When the maximum invitable avatar count exceeds the current limit, the release label
            // shows the next level and the gain; for example, level 10, next count 5 and limit 3
            // give "Lv:10で2人UP♪". Otherwise the release notice and its decorations are hidden.
            if (GachaParameter.Instance.GetInvitationMaxAvatar() > DataManager.PlayerData.PlayerInfo.AvatarInviteLimit)
            {
                int invitationNextLevel = GachaParameter.Instance.GetInvitationNextLevel();
                int nextInvitationCount = GachaParameter.Instance.GetNextInvitationCount(invitationNextLevel);
                GachaFooter.transform.Find("Release_Label").GetComponent<UILabel>().text = "Lv:" + invitationNextLevel + "で" + (nextInvitationCount - DataManager.PlayerData.PlayerInfo.AvatarInviteLimit) + "人UP♪";
            }
            else
            {
                GachaFooter.transform.Find("Release_Label").gameObject.SetActive(false);
                GachaFooter.transform.Find("WhiteConection").gameObject.SetActive(false);
                GachaFooter.transform.Find("FooterWhiteNoticeBG").gameObject.SetActive(false);
                GachaFooter.transform.Find("WhiteConection_circle").gameObject.SetActive(false);
            }
            // Remaining invites, clamped at zero so that a count above the limit never shows a
            // negative number; for example, limit 3 and count 5 display 0.
            int num = DataManager.PlayerData.PlayerInfo.AvatarInviteLimit - DataManager.PlayerData.PlayerInfo.AvatarInviteCount;
            GachaFooter.transform.Find("InvitationPossibleNum_Label").GetComponent<UILabel>().text = (num <= 0 ? 0 : num).ToString();
        }

        public void DisplayConfirmInvitation()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            // Any earlier reference is dropped before a new popup is created under base_panel.
            if (centerInvitationPopup_ != null)
            {
                centerInvitationPopup_ = null;
            }
            centerInvitationPopup_ = DialogsManager.CreateDialog<Dialog.Gacha.InvitationCenter.CenterInvitationConfirmPopUp>(Dialog.Gacha.InvitationCenter.CenterInvitationConfirmPopUp.PREFAB_PATH, base_panel.gameObject);
            // The close callback clears the reference and restores the menu's UI layer.
            centerInvitationPopup_.CloseCallBack = OnPopupCloseCallback;
            centerInvitationPopup_.OpenDialog(null, null, false);
        }

        protected virtual void OnPopupCloseCallback()
        {
            centerInvitationPopup_ = null;
            NguiMisc.SetLayerRecursively(CommonUIManager.Instance_.Menu_.gameObject, LayerMask.NameToLayer("UI"), true);
        }

        public void ToInvitationCenterResult()
        {
            // Fades to black into the invitation result display.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InvitationCenterResult, Color.black, false);
        }

        public override bool CheckBeforeTransition(GameManager.Displays Display)
        {
            // Resets the avatar parent panel depth to 0 before every transition and always allows
            // the transition.
            CommonUIManager.Instance_.SetAvatarParentPanelDepth(0);
            return true;
        }
    }
}
