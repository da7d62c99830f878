/*
 * Switches the event reward screen between three tabs: girl and costume, reward list, and ranking.
 * Awake caches each tab's Enable/Disable children and starts on girl and costume with ranking
 * deselected. The two select methods toggle the tab images and swap the slide panel and reward
 * view. They record the tab in TabPosition_ and then notify TabChangedAction_, with sound and
 * voice stop. The ranking button hides both panels and shows the ranking list without touching
 * TabPosition_ or the callback. SetRankingTab can disable that button during the gap after the
 * event ends.
 */
using UnityEngine;
using System;
using Valdezo.Data;

namespace Valdezo.Scene.EventScene
{
    public class EventRewardTabSelector : MonoBehaviour
    {
        [SerializeField]
        private GameObject GirlAndCostumeTab;
        [SerializeField]
        private GameObject RewardViewTab;
        [SerializeField]
        private EventPrizeSlidePanel slidePanel_;
        [SerializeField]
        private EventPrizeRewardView rewardView_;

        /// <summary>
        /// Set in Awake from children named "Enable" and "Disable"; every tab method dereferences
        /// them, so none may be called before Awake.
        /// </summary>
        private GameObject EnableGirlAndCostume;
        private GameObject DisableGirlAndCostume;
        private GameObject EnableRewardView;
        private GameObject DisableRewardView;

        [SerializeField]
        GameObject rankingTab;
        [SerializeField]
        GameObject scrollviewRewardRanking_;
        [SerializeField]
        UIButton rankingButton_;

        /// <summary>
        /// Ranking has no value here, so while ranking is shown TabPosition_ keeps the last
        /// girl/costume or reward tab.
        /// </summary>
        public enum EventRewardTab
        {
            None = -1,
            GirlAndCostume = 0,
            RewardView,
        }

        //切り替えタブ用変数
        public Action<EventRewardTab> TabChangedAction_ { get; set; }
        /// <summary>
        /// Written only when a SetActive helper runs with true.
        /// </summary>
        public EventRewardTab TabPosition_ { get; set; }

        protected bool isPlaySe_ = true;
        public bool IsPlaySe
        {
            get { return isPlaySe_; }
            set { isPlaySe_ = value; }
        }

        // コンストラクタ
        private EventRewardTabSelector()
        {
            this.TabPosition_ = EventRewardTab.None;
            this.TabChangedAction_ = null;
        }

        protected virtual void Awake()
        {
            // Unity creates the component itself, so the position is reset here as well before the
            // first tab is applied.
            this.TabPosition_ = EventRewardTab.None;

            // 女の子と衣装画像のセットアップ
            EnableGirlAndCostume = GirlAndCostumeTab.transform.FindChild("Enable").gameObject;
            DisableGirlAndCostume = GirlAndCostumeTab.transform.FindChild("Disable").gameObject;
            EnableRewardView = RewardViewTab.transform.FindChild("Enable").gameObject;
            DisableRewardView = RewardViewTab.transform.FindChild("Disable").gameObject;

            // Ranking starts deselected and its list hidden.
            rankingTab.gameObject.transform.FindChild("Enable").gameObject.SetActive(false);
            rankingTab.gameObject.transform.FindChild("Disable").gameObject.SetActive(true);
            scrollviewRewardRanking_.SetActive(false);

            // 女の子と衣装画像のセットアップ
            GirlAndCostumeSetActive(true);
            // GirlAndCostumeSetActive(true) sets TabPosition_ to GirlAndCostume and shows the
            // slide panel; RewardViewSetActive(false) leaves both as they are.
            RewardViewSetActive(false);

            scrollviewRewardRanking_.SetActive(false);
        }

        /// <summary>
        /// Disables the ranking button only when server time lies strictly between EndDate and
        /// RewardStartDate for a ranking event; for example with EndDate 12:00 and RewardStartDate
        /// 15:00, at 13:00 it is disabled. Nothing shown here enables it again.
        /// </summary>
        public void SetRankingTab()
        {
            System.DateTime serverTime = DataManager.Instance.GetGameTime();

            System.DateTime EndDate = Valdezo.Utility.TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.EndDate);
            System.DateTime RewardStartDate = Valdezo.Utility.TimeUtility.GetDateTimeFromString(DataManager.ResponseEventGetopenevent.ValdezoEvent.RewardStartDate);

            if (EndDate < serverTime && serverTime < RewardStartDate && DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                rankingButton_.isEnabled = false;
            }
        }
        // 選択しているタブに応じて各タブの表示・非表示を切り替える
        private void TabChanged()
        {
            // With no callback registered, no voice stop, marquee stop or sound happens either.
            if (this.TabChangedAction_ != null)
            {
                MainSoundManager.Instance_.StopVoice(true);
                slidePanel_.OffVoiceAndMarquee();
                MainSoundManager.Instance_.PlaySE(SeConst.Selection);

                this.TabChangedAction_(this.TabPosition_);
            }
        }

        // 現在のタブを設定する。
        public void SetSelectGirlAndCostume()
        {
            GirlAndCostumeSetActive(true);
            RewardViewSetActive(false);
            scrollviewRewardRanking_.SetActive(false);

            if (this.TabChangedAction_ != null)
            {
                this.TabChangedAction_(this.TabPosition_);
            }
        }

        public void SelectGirlAndCostume()
        {
            GirlAndCostumeSetActive(true);
            RewardViewSetActive(false);
            scrollviewRewardRanking_.SetActive(false);
            TabChanged();
        }

        public void SelectRewardView()
        {
            // The false call leaves TabPosition_ unchanged; the following true call sets it to
            // RewardView, and both calls agree on hiding the slide panel and showing the reward
            // view.
            GirlAndCostumeSetActive(false);
            RewardViewSetActive(true);
            scrollviewRewardRanking_.SetActive(false);
            TabChanged();
        }

        /// <summary>
        /// Each helper drives both content panels in opposite states and resets the ranking tab to
        /// deselected, so choosing either tab always leaves ranking off.
        /// </summary>
        private void GirlAndCostumeSetActive(bool isActive)
        {
            EnableGirlAndCostume.SetActive(isActive);
            DisableGirlAndCostume.SetActive(!isActive);
            slidePanel_.gameObject.SetActive(isActive);
            rewardView_.gameObject.SetActive(!isActive);

            rankingTab.gameObject.transform.FindChild("Enable").gameObject.SetActive(false);
            rankingTab.gameObject.transform.FindChild("Disable").gameObject.SetActive(true);

            if (isActive)
            {
                this.TabPosition_ = EventRewardTab.GirlAndCostume;
            }
        }

        private void RewardViewSetActive(bool isActive)
        {
            EnableRewardView.SetActive(isActive);
            DisableRewardView.SetActive(!isActive);
            slidePanel_.gameObject.SetActive(!isActive);
            rewardView_.gameObject.SetActive(isActive);

            rankingTab.gameObject.transform.FindChild("Enable").gameObject.SetActive(false);
            rankingTab.gameObject.transform.FindChild("Disable").gameObject.SetActive(true);

            if (isActive)
            {
                this.TabPosition_ = EventRewardTab.RewardView;
            }
        }

        /// <summary>
        /// Both tabs deselected and both panels hidden; since TabPosition_ and TabChangedAction_
        /// are left alone, listeners still see the previously chosen tab.
        /// </summary>
        public void OnPressRankingButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            EnableGirlAndCostume.SetActive(false);
            DisableGirlAndCostume.SetActive(true);
            EnableRewardView.SetActive(false);
            DisableRewardView.SetActive(true);
            slidePanel_.gameObject.SetActive(false);
            rewardView_.gameObject.SetActive(false);
            rankingTab.gameObject.transform.FindChild("Enable").gameObject.SetActive(true);
            rankingTab.gameObject.transform.FindChild("Disable").gameObject.SetActive(false);
            scrollviewRewardRanking_.SetActive(true);
            MainSoundManager.Instance_.StopVoice(true);
            slidePanel_.OffVoiceAndMarquee();
        }
    }
}
