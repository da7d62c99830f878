/*
 * Hosts one prize board inside a slide panel and shows either a girl card part or a costume part
 * on it. Awake makes one hidden copy of each part prefab as a child. SetUp shows the part that
 * matches its non-null argument and stores that part's reset method for ResetData. The flag set by
 * SelectionBoard and UnselectedBoard gates the how-to-get popup, so only a selected board opens
 * it.
 */
using System;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Dialog.EventScene;
using UnityEngine;
namespace Valdezo.Scene.EventScene
{
    public class EventPrizeSlideBoard : SlidePanelContainer
    {
        [SerializeField]
        EventPrizeSlidePanel panel_;

        [SerializeField]
        EventPrizeSlideBoardGirlParts girlParts_;

        [SerializeField]
        EventPrizeSlideBoardCostumeParts costumeParts_;

        // 選択中か
        bool isSelectionBoard_ = false;

        EventPrizeSlideBoardGirlParts girl_;

        EventPrizeSlideBoardCostumeParts costume_;

        /// <summary>
        /// Reset method of the part chosen by the last SetUp that received a non-null list.
        /// </summary>
        Action resetDataHandler_;

        public void Awake()
        {
            this.girl_ = GameObject.Instantiate(this.girlParts_) as EventPrizeSlideBoardGirlParts;
            this.girl_.transform.SetParent(this.transform);
            this.girl_.gameObject.SetActive(false);

            this.costume_ = GameObject.Instantiate(this.costumeParts_) as EventPrizeSlideBoardCostumeParts;
            this.costume_.transform.SetParent(this.transform);
            this.costume_.gameObject.SetActive(false);
        }

        public void SelectionBoard()
        {
            this.isSelectionBoard_ = true;
        }

        public void UnselectedBoard()
        {
            this.isSelectionBoard_ = false;
        }

        public void SetUp(List<PlayerCardInfo> card, List<PlayerCostumeInfo> costume)
        {
            // A non-null card list takes priority over the costume list. With both null nothing
            // changes, and the previous reset method stays.
            if (card != null)
            {
                this.girl_.ParentBorad_ = this;
                this.resetDataHandler_ = this.girl_.ResetEvolve;

                this.girl_.CachedWidget_.cachedGameObject.SetActive(true);
                this.costume_.CachedWidget_.cachedGameObject.SetActive(false);

                // Reparenting and zeroing the local position on each call centres the shown part
                // on this board.
                this.girl_.transform.SetParent(this.transform);
                this.girl_.transform.localPosition = Vector3.zero;
                
                this.girl_.InitDataWithSetUp(card);
            }
            else if (costume != null)
            {
                this.costume_.ParentBorad_ = this;
                this.resetDataHandler_ = this.costume_.ResetLimit;

                this.girl_.CachedWidget_.cachedGameObject.SetActive(false);
                this.costume_.CachedWidget_.cachedGameObject.SetActive(true);

                this.costume_.transform.SetParent(this.transform);
                this.costume_.transform.localPosition = Vector3.zero;

                this.costume_.InitDataWithSetUp(costume);
            }
        }

        // 形態を戻す
        public void ResetData()
        {
            resetDataHandler_.ExecuteAction();
        }

        // 音関係をしないようにする
        public void OffVoiceAndMarquee()
        {
            // Only the girl part is silenced, whichever part is showing.
            this.girl_.OffVoiceAndMarquee();
        }

        // どうやってGETするの？Popupを開く
        public void OpenHowToGetPopup(int type, int id, string subTitleText = "")
        {
            // 選択していませんなら終了
            if (!isSelectionBoard_)
            {
                return;
            }

            // The sound and the dialog come only after the selection check, so taps on an
            // unselected board stay silent.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            EventHowToGetPopup howToGetPopup = DialogsManager.CreateDialog<EventHowToGetPopup>("Prefab/EventScene/RankingEvent_HowToGetPop");

            // タイプと
            howToGetPopup.SetUp(type, id, subTitleText);
        }

    }
}
