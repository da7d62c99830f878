using System;
using Valdezo.Common;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Base of the friend popups that show the friend's name, level, support skill and support girl.
    /// </summary>
    public abstract class FriendStatusPopupDialogBase : BaseDialog
    {
        [SerializeField] private UILabel userNameLabel_;

        [SerializeField] private UILabel levelLabel_;

        [SerializeField] private UILabel supportSkillNameLabel_;

        [SerializeField] private UILabel supportSkillDetailLabel_;

        [SerializeField] private UITexture girlTexture_;

        /// <summary>Key of the texture container of the girl icon, cleared with the popup.</summary>
        protected abstract string TextureContainer_ { get; }

        public void OpenDialog(Action complete, FriendStatus data)
        {
            userNameLabel_.text = data.Name_;
            levelLabel_.text = "Lv:" + data.cardLevel_;
            supportSkillNameLabel_.text = data.SupportSkillName_;
            supportSkillDetailLabel_.text = data.SupportSkillDetail_;
            TextureCacher.Instance.GetContainer(TextureContainer_).LoadTexture(girlTexture_, Format.GirlsRoundIcon, data.SupportCardId_.ToString(), (Action<string>)null);

            base.OpenDialog(complete);
        }

        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }

        private void OnDestroy()
        {
            TextureCacher.ClearByKey(TextureContainer_);
        }
    }
}
