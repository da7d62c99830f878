/*
 * Fills the profile panel's labels and favorite-girl icon from values and PlayerCardInfo records
 * passed in by callers, and routes its two edit buttons to callbacks set later. Awake registers
 * each button's NGUI click once to a private method that reads the stored action at click time.
 * Because of this, the setters can replace or clear an action without re-registering. A null
 * action hides that button's sprite object. The skill setters build each label as a localized
 * caption followed by either the skill's text or a localized none message.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Parts;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Profile
{
    public class ProfileInfoBuilder : MonoBehaviour
    {
        [SerializeField] private ButtonObject changeUserNameButton_;                    // プロフィール名変更ボタン
        [SerializeField] private ButtonObject changeSelfIntroductionButton_;            // 自己紹介変更ボタン

        [SerializeField] private UILabel userLevelLabel_;                               // ユーザーレベル
        [SerializeField] private UILabel userNameLabel_;                                // ユーザー名
        [SerializeField] private UILabel userIDLabel_;                                  // ユーザーID
        [SerializeField] private UILabel selfIntroductionLabel_;                        // 自己紹介

        [SerializeField] private UILabel supportSkillsNameLabel_ = null;                // サポートスキル名
        [SerializeField] private UILabel supportSkillsLevelLabel_ = null;               // サポートスキルレベル
        [SerializeField] private UILabel supportSkillsEffectLabel_ = null;              // サポートスキル効果

        [SerializeField] private UILabel shoutSkillsNameLabel_ = null;                  // 叫びスキル名
        [SerializeField] private UILabel shoutSkillsLevelLabel_ = null;                 // 叫びスキルレベル
        [SerializeField] private UILabel shoutSkillsEffectLabel_ = null;                // 叫びスキル効果
        [SerializeField] private UILabel shoutTimingLabel_ = null;                      // 叫びスキルタイミング

        [SerializeField] private UILabel easyMusicClearNumLabel_ = null;                // 簡単モードクリア曲
        [SerializeField] private UILabel normalMusicClearNumLabel_ = null;              // 普通モードクリア曲
        [SerializeField] private UILabel hardMusicClearNumLabel_ = null;                // 難しいモードクリア曲
        [SerializeField] private UILabel expertMusicClearNumLabel_ = null;              // エキスパートモードクリア曲


        /// <summary>
        /// Tapping the icon opens the girl detail popup through the callback set in SetSupportGirl.
        /// </summary>
        [SerializeField] private GirlIconSetting profileGirlIcon_ = null;                           // サポート子アイコン

        /// <summary>
        /// Set by SetChangeUserNameButton and read on each click by the matching delegate method.
        /// </summary>
        private Action changeUserNameButtonAction_        = null;   // プロフィール名変更アクション
        private Action changeSelfIntroductionButtonAction_= null;   // プロフィール自己紹介アクション

        private GameObject cachedObj_ = null;
        public GameObject CachedObj_
        {
            get
            {
                // Fetched from gameObject on first access and reused afterward by Active and
                // Deactive.
                if (cachedObj_ == null)
                {
                    cachedObj_ = gameObject;
                }
                return cachedObj_;
            }
        }

        private void Awake()
        {
            // The button fields are dereferenced here, so they must be assigned in the inspector
            // before this object awakes.
            RegisterDelegateMethod();
        }

        // イベントデリゲートを登録するメソッド
        private void RegisterDelegateMethod()
        {
            // The handlers read the action fields when clicked, so this registration does not
            // depend on the setters having run first.
            EventDelegate.Add(changeUserNameButton_.Button_.onClick, ChangeUserNameButtonEventDelegateMethod);
            EventDelegate.Add(changeSelfIntroductionButton_.Button_.onClick, ChangeSelfIntroductionButtonEventDelegateMethod);
        }

        /// <summary>
        /// 表示メソッド
        /// </summary>
        public void Active()
        {
            CachedObj_.SetActive(true);
        }

        /// <summary>
        /// 非表示メソッド
        /// </summary>
        public void Deactive()
        {
            CachedObj_.SetActive(false);
        }

        /// <summary>
        /// ユーザー名変更ボタン設定メソッド
        /// </summary>
        /// <param name="action">ユーザー名変更アクション</param>
        public void SetChangeUserNameButton(Action action)
        {
            changeUserNameButtonAction_ = action;

            // A null action hides the button sprite's object and a non-null one shows it, so
            // callers control visibility through this call.
            if (action == null)
            {
                changeUserNameButton_.Sprite_.cachedGameObject.SetActive(false);
            }
            else
            {
                changeUserNameButton_.Sprite_.cachedGameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 自己紹介変更ボタン設定メソッド
        /// </summary>
        /// <param name="action">自己紹介変更アクション</param>
        public void SetChangeSelfIntroductionButton(Action action)
        {
            changeSelfIntroductionButtonAction_ = action;

            // Same visibility rule as the user name button: null hides it, and any action shows
            // it.
            if (action == null)
            {
                changeSelfIntroductionButton_.Sprite_.cachedGameObject.SetActive(false);
            }
            else
            {
                changeSelfIntroductionButton_.Sprite_.cachedGameObject.SetActive(true);
            }
        }

        /// <summary>
        /// ユーザーレベル設定メソッド
        /// </summary>
        /// <param name="level">ユーザーレベル</param>
        public void SetUserLevel(int level)
        {
            // Example: level 25 becomes the localized level caption followed by 25.
            userLevelLabel_.text = Localization.Get("Caption_Lv") + level;
        }

        /// <summary>
        /// ユーザー名設定メソッド
        /// </summary>
        /// <param name="nickName">ユーザー名</param>
        public void SetUserName(string nickName)
        {
            // A null name becomes empty label text.
            userNameLabel_.text = string.IsNullOrEmpty(nickName) ? string.Empty : nickName;
        }

        /// <summary>
        /// ユーザーID設定メソッド
        /// </summary>
        /// <param name="playerCode">プレーヤーID</param>
        public void SetUserId(string playerCode)
        {
            userIDLabel_.text = string.IsNullOrEmpty(playerCode) ? string.Empty : playerCode;
        }

        /// <summary>
        /// 自己紹介設定メソッド
        /// </summary>
        /// <param name="comment">自己紹介</param>
        public void SetSelfIntroduction(string comment)
        {
            selfIntroductionLabel_.text = string.IsNullOrEmpty(comment) ? string.Empty : comment;
        }

        /// <summary>
        /// サポートスキル設定メソッド
        /// </summary>
        /// <param name="playerCardInfo">お気に入りPlayerCardInfo</param>
        public void SetSupportSkills(PlayerCardInfo playerCardInfo)
        {
            // With a null card, the name stays empty and the effect label shows only the caption.
            string leaderName = string.Empty;
            string leaderEffect = Localization.Get("Caption_Skill_Effect");

            if (playerCardInfo != null)
            {
                // A missing skill record and a zero leader skill ID both count as having no
                // support skill.
                if (playerCardInfo.MasterCardSkill == null)
                {
                    leaderName += Localization.Get("SupportSkill_Have_Nothing");
                    leaderEffect += Localization.Get("SupportSkill_Have_Nothing");
                }
                else
                {
                    if (playerCardInfo.MasterCardSkill.Leader_skill_id == 0)
                    {
                        leaderName += Localization.Get("SupportSkill_Have_Nothing");
                        leaderEffect += Localization.Get("SupportSkill_Have_Nothing");
                    }
                    else
                    {
                        // The name is replaced rather than appended, while the effect keeps its
                        // caption prefix.
                        leaderName = playerCardInfo.MasterCardSkill.Leader_name;
                        leaderEffect += playerCardInfo.MasterCardSkill.Leader_detail;
                    }
                }
            }
            supportSkillsNameLabel_.text = leaderName;
            supportSkillsEffectLabel_.text = leaderEffect;
        }

        /// <summary>
        /// リードスキル設定メソッド
        /// </summary>
        /// <param name="playerCardInfo">PlayerCardInfo</param>
        public void SetLeadSkills(PlayerCardInfo playerCardInfo)
        {
            // Follows the same flow as SetSupportSkills but uses the lead-skill none messages. It
            // writes the same two support labels, so whichever setter runs last decides their
            // text.
            string leaderName = string.Empty;
            string leaderEffect = Localization.Get("Caption_Skill_Effect");

            if (playerCardInfo != null)
            {
                if (playerCardInfo.MasterCardSkill == null)
                {
                    leaderName += Localization.Get("LeadSkill_Have_Nothing");
                    leaderEffect += Localization.Get("LeadSkill_Have_Nothing");
                }
                else
                {
                    if (playerCardInfo.MasterCardSkill.Leader_skill_id == 0)
                    {
                        leaderName += Localization.Get("LeadSkill_Have_Nothing");
                        leaderEffect += Localization.Get("LeadSkill_Have_Nothing");
                    }
                    else
                    {
                        // The name is appended to an empty string, which gives the same text as
                        // assigning it.
                        leaderName += playerCardInfo.MasterCardSkill.Leader_name;
                        leaderEffect += playerCardInfo.MasterCardSkill.Leader_detail;
                    }
                }
            }
            supportSkillsNameLabel_.text = leaderName;
            supportSkillsEffectLabel_.text = leaderEffect;
        }

        /// <summary>
        /// 叫びスキル設定メソッド
        /// </summary>
        /// <param name="playerCardInfo">お気に入りPlayerCardInfo</param>
        public void SetShoutSkills(PlayerCardInfo playerCardInfo)
        {
            string normalName = string.Empty;
            string normalEffect = Localization.Get("Caption_Skill_Effect");
            // Three labels are filled: name, effect and timing term; the last two start with their
            // captions.
            string normalTime = Localization.Get("Caption_Skill_Term");


            if (playerCardInfo != null)
            {
                // The skill record is looked up by card ID from master data, not read from
                // playerCardInfo.MasterCardSkill.
                MasterCardSkill mcs = FindData.GetMasterCardSkill(playerCardInfo.CardInfo.CardId);

                if (mcs == null)
                {
                    normalName += Localization.Get("Shout_Have_Nothing");
                    normalEffect += Localization.Get("Shout_Have_Nothing");
                    normalTime += Localization.Get("Shout_Have_Nothing");
                }
                else
                {
                    if (mcs.Normal_skill_id == 0)
                    {
                        normalName += Localization.Get("Shout_Have_Nothing");
                        normalEffect += Localization.Get("Shout_Have_Nothing");
                        normalTime += Localization.Get("Shout_Have_Nothing");
                    }
                    else
                    {
                        // The effect and term texts come from the normal-skill row for this card's
                        // normal skill level.
                        MasterNormalSkill mns = FindData.GetMasterNormalSkill(mcs.Normal_skill_id, playerCardInfo.CardInfo.NormalSkillLevel);
                        normalName += mcs.Normal_name;
                        normalEffect += mns.GetNormalSkillEffectText(false);
                        normalTime += mns.GetNormalSkillTermsText(false, false);
                    }
                }
            }

            shoutSkillsNameLabel_.text = normalName;
            shoutSkillsEffectLabel_.text = normalEffect;
            shoutTimingLabel_.text = normalTime;
        }

        /// <summary>
        /// サポートガール設定メソッド
        /// </summary>
        /// <param name="playerCardInfo">お気に入りPlayerCardInfo</param>
        public void SetSupportGirl(PlayerCardInfo playerCardInfo)
        {
            // Textures go into the cache under the shared profile key, which both profile displays
            // clear on deactivation. The lambda receives a card record from the icon and returns
            // without action when it is null.
            profileGirlIcon_.SetDataFromPlayerCardInfo(GirlIconMode.Mode02, ProfileSceneManager.TextureCacherKeyStr,
                 playerCardInfo, null, (outPlayerCardInfo) =>
                 {
                     if (outPlayerCardInfo == null)
                         return;

                     // cardの入手フラグ
                     bool getCardFlg = string.IsNullOrEmpty(outPlayerCardInfo.CardInfo.PlayerCardId);

                     // The flag is true when the card has no player card ID; it is passed straight
                     // to the popup as its third argument.
                     CommonUI.CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(outPlayerCardInfo,
                         null, getCardFlg,
                         0);
                 });
        }

        /// <summary>
        /// クリア曲数設定メソッド
        /// </summary>
        /// <param name="easyCount">簡単モードクリア曲数</param>
        /// <param name="normalCount">普通モードクリア曲数</param>
        /// <param name="hardCount">難しいモードクリア曲数</param>
        /// <param name="expertCount">エキスパートモードクリア曲数</param>
        public void SetClearNum(int easyCount, int normalCount, int hardCount, int expertCount)
        {
            // Counts are shown as plain integers with no formatting.
            easyMusicClearNumLabel_.text = easyCount.ToString();
            normalMusicClearNumLabel_.text = normalCount.ToString();
            hardMusicClearNumLabel_.text = hardCount.ToString();
            expertMusicClearNumLabel_.text = expertCount.ToString();
        }

        // プロフィール名変更ボタンを押したときのデリゲートメソッド
        private void ChangeUserNameButtonEventDelegateMethod()
        {
            // Reads the field at click time, so the action executed is the one most recently
            // passed to SetChangeUserNameButton.
            Utility.Utility.ExecuteAction(changeUserNameButtonAction_, false);
        }

        // 自己紹介変更ボタンを押したときのデリゲートメソッド
        private void ChangeSelfIntroductionButtonEventDelegateMethod()
        {
            // Reads the field at click time, so the action executed is the one most recently
            // passed to SetChangeSelfIntroductionButton.
            Utility.Utility.ExecuteAction(changeSelfIntroductionButtonAction_, false);
        }
    }
}
