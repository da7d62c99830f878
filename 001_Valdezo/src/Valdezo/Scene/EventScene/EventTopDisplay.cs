/*
 * Fills the event's three special-prize textures and handles the base screen's buttons, each
 * ending in a fade to the matching display. Each handler reads the current event from
 * DataManager.PlayerData.EventInfo, so that must be set before the buttons are used. The prize and
 * story screens fade only after DownloadCardData calls back, the ranking screen only after two
 * chained server calls, and joining checks both box limits before the difficulty popup opens.
 */
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog.EventScene;
using Valdezo.Scene.EventScene.Base;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// The marathon event's top: the event's costumes as its special prizes, and the way on to the
    /// difficulty choice, the prizes, the ranking and the event's stories.
    /// </summary>
    public class EventTopDisplay : EventTopDisplayBase
    {
        #region Inspector
        /// <summary>
        /// Needs at least three entries, because SetUpSpecialItemTexture indexes slots 0, 1 and 2
        /// directly.
        /// </summary>
        [Header("目玉報酬画像群")]
        [SerializeField]
        private List<UITextureCacher> specialPrizeTextures_;
        #endregion

        #region PROPERTY
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventTop;
            }
        }
        #endregion

        protected override void SetUpSpecialItemTexture()
        {
            // Each id starts at 0 and keeps that value if FindData leaves its ref unchanged.
            int headCostumeId = 0;
            int bodyCostumeId = 0;
            int footCostumeId = 0;
            FindData.GetEventCostumeId(DataManager.PlayerData.EventInfo.EventId, ref headCostumeId, ref bodyCostumeId, ref footCostumeId);

            // Slot order is fixed: 0 head, 1 body, 2 foot, matching the ref outputs above.
            int[] costumeIds = { headCostumeId, bodyCostumeId, footCostumeId };
            for (int i = 0; i < costumeIds.Length; i++)
            {
                specialPrizeTextures_[i].ContainerKey_ = TextureContainerKey;
                // Each texture is looked up by the Costume gift type's number and the costume id,
                // both as strings.
                specialPrizeTextures_[i].LoadTexture(((int)GiftItemType.Costume).ToString(), costumeIds[i].ToString(), null, null);
            }
        }

        /// <summary>
        /// A full costume or card box opens its notice; otherwise the difficulty choice opens with
        /// each difficulty's stamina cost.
        /// </summary>
        protected override void TransitionPressJoinEvent()
        {
            // A box counts as full once its count reaches the limit, e.g. limit 100 with 100
            // costumes. The costume box is checked first, so when both boxes are full only the
            // costume notice opens.
            if (DataManager.PlayerData.PlayerInfo.CostumeLimit <= DataManager.PlayerData.PlayerInfo.CostumeCount)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
                OnCostumeLimitOver();
                return;
            }
            if (DataManager.PlayerData.PlayerInfo.CardLimit <= DataManager.PlayerData.PlayerInfo.CardCount)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
                OnGirlsLimitOver();
                return;
            }

            // The OK sound plays only on the path that opens the difficulty popup; the limit paths
            // play the popup-open sound instead.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            int easy = 0;
            int normal = 0;
            int hard = 0;
            int expert = 0;
            // Fills in the stamina cost of each difficulty for the current event, passed to the
            // popup in easy, normal, hard, expert order.
            FindData.GetEventNeedLp(DataManager.PlayerData.EventInfo.EventId, ref easy, ref normal, ref hard, ref expert);
            EventSelectDifficultyPopUp popup = Dialog.DialogsManager.CreateDialog<EventSelectDifficultyPopUp>(EventSelectDifficultyPopUp.PREFAB_PATH);
            popup.SetUp(easy, normal, hard, expert);
            popup.OpenDialog(null, null, true);
        }

        protected override void TransitionEventPrize()
        {
            // Every event reward is passed as the card list, and the fade runs only from the
            // callback, once DownloadCardData is done.
            DownloadCardData(DataManager.PlayerData.EventInfo.ValdezoEventRewardAll, true, delegate() {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventPrize, Color.black, false);
            });
        }

        /// <summary>
        /// The rival list is fetched first and the reward ranking inside its callback; the
        /// ranking screen opens after both responses.
        /// </summary>
        protected override void TransitionRanking()
        {
            var requestRival = new RequestEventrankingGeteventrival();
            // Asks for up to 100 rivals for the current event.
            requestRival.Count = 100;
            requestRival.EventId = DataManager.PlayerData.EventInfo.EventId;
            Singleton<ApiManager>.Instance.EventrankingGeteventrival(requestRival, delegate() {
                var requestReward = new RequestEventrankingGetrewardrankingall();
                requestReward.EventId = DataManager.PlayerData.EventInfo.EventId;
                Singleton<ApiManager>.Instance.EventrankingGetrewardrankingall(requestReward, delegate() {
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventMarathonRanking, Color.black, false);
                });
            });
        }

        protected override void TransitionEventStory()
        {
            MasterEvent masterEvent = FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.EventId);
            // Only the card of the event's reward girl is downloaded before the story screen
            // opens.
            DownloadCardData(new List<int> { masterEvent.Reward_girl_id }, true, delegate() {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventStory, Color.black, false);
            });
        }
    }
}
