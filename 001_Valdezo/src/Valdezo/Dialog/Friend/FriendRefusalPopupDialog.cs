using System;
using Valdezo.Common;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Asks whether to refuse a friend request; the row that opens it hooks RefusalButton_ to the refusal.
    /// </summary>
    public class FriendRefusalPopupDialog : BaseDialog
    {
        private const string TEXTURE_CONTAINER = "FriendRefusalPopup";

        /// <summary>拒否ボタン</summary>
        public UIButton RefusalButton_;

        [SerializeField] private UILabel userNameLabel_;

        [SerializeField] private UILabel levelLabel_;

        [SerializeField] private UILabel supportSkillNameLabel_;

        [SerializeField] private UILabel supportSkillDetailLabel_;

        [SerializeField] private UITexture girlTexture_;

        public void OpenDialog(Action complete, FriendStatus data)
        {
            userNameLabel_.text = data.Name_;
            levelLabel_.text = "Lv:" + data.cardLevel_;
            supportSkillNameLabel_.text = data.SupportSkillName_;
            supportSkillDetailLabel_.text = data.SupportSkillDetail_;
            TextureCacher.Instance.GetContainer(TEXTURE_CONTAINER).LoadTexture(girlTexture_, Format.GirlsRoundIcon, data.SupportCardId_.ToString(), (Action<string>)null);

            base.OpenDialog(complete);
        }

        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }

        private void OnDestroy()
        {
            TextureCacher.ClearByKey(TEXTURE_CONTAINER);
        }
    }
}
