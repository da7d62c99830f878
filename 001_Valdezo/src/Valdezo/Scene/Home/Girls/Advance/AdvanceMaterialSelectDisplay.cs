/*
 * Lists the cards that can be used up to evolve the base card held in
 * GirlsScene.girlsData.GirlAdvanceData_, plus one evolve-item entry, and records the player's
 * choice before sliding to the GirlsAdvanceInfo display. On activation GetMaterialCardList builds
 * a fresh list, and the GirlsScene drag panel is filled and given tap, long-tap, cell-update and
 * panel-update callbacks. A normal tap on a card copies it into MaterialGirl_ and clears
 * MaterialItem_; the item entry opens a popup whose pick fills MaterialItem_ and clears
 * MaterialGirl_. While a long-tap detail popup is open, isTapCancel_ blocks normal taps.
 */
namespace Valdezo.Scene.Home.Girls.Advance
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Valdezo.Utility;
    using Valdezo.Scene.CommonUI;

    public class AdvanceMaterialSelectDisplay : DisplayBase
    {
        /// <summary>
        /// Found once in OnAwake by searching the parents; later methods use it and the dragPanel_
        /// taken from it without a null check, so the display relies on sitting under a GirlsScene.
        /// </summary>
        private GirlsScene displayManager_ = null;

        // シーン管理のキャッシュ
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.GirlsAdvanceMaterialSelect; } }

        // 表示切換え用クラス.
        private Valdezo.ScrollView.AllGirlIconDragPanel dragPanel_ = null;

        // キャッシュ場所は、Awake用 オブジェクト単位で一番最初に呼び出されるフレーム
        private GameObject CachedGameObject_ = null;

        // メッセージ:アタッチ必須.
        [SerializeField]
        private UILabel emptyMessage_;

        [SerializeField]
        private MaterialGirlIcon baseGirlIcon_;

        // ボタン押下拒否用
        private bool isTapCancel_ = false;

        /// <summary>
        /// ディスプレイ初回呼出初期化処理
        /// </summary>
        protected override void OnAwake()
        {
            // ゲームオブジェクトをキャッシュ
            this.CachedGameObject_ = this.gameObject;

            // 親の名前にペアレントが付いているタグを検索する
            this.displayManager_ = NGUITools.FindInParents<GirlsScene>(this.CachedGameObject_);

            // マネージャは ヒエラルキー上にいて取得できている場合のみ処理続行 
            if (this.displayManager_ != null)
            {
                // The drag panel belongs to the scene's shared scroll view, not to this display,
                // and stays null when no GirlsScene was found.
                dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;
            }
        }

        #region パネル別アクションリスト

        /// <summary>素材選択・アイコン通常押下時</summary>
        /// <param name="cell">押下されたアイコン情報</param>
        private void NormalTapAction(Valdezo.ScrollView.AllGirlIconCell cell)
        {
            // Only None and EvolveItem are handled, and any other icon type does nothing on tap.
            switch (cell.PlayerCardInfo_.GirlIconSpecialType_)
            {
                case GirlIconSpecialType.None:
                    
                    // 素材娘の情報をセットして一時情報を削除
                    this.SetMaterialGirlDataWithTransition(cell);

                    break;

                // EvolveItem is the entry that GetMaterialCardList adds itself, and the popup's
                // callback passes the chosen item on to SetEvolveItemDataWithTransition.
                case GirlIconSpecialType.EvolveItem:

                    // 汎用アイテム選択ポップアップ
                    this.displayManager_.GirlsPopup_.OpenEvolveItemSelectPopup(cell.PlayerCardInfo_,
                        item => { this.SetEvolveItemDataWithTransition(item); });
                    break;
            }
        }

        /// <summary>素材選択ディスプレイでの遷移動作(素材娘用)</summary>
        /// <param name="cell">対象アイコン情報</param>
        private void SetMaterialGirlDataWithTransition(Valdezo.ScrollView.AllGirlIconCell cell)
        {
            // 選択不可かどうかを確認
            if (this.DistinctionOfHideCell(cell) || !cell.gameObject.activeSelf
                || this.isTapCancel_)
            {
                // Protected, deck-used or lead cards, inactive cells, and taps while a long-tap
                // popup is open are dropped here with no sound. Otherwise the cost check follows:
                // with an Evolve_money of 3000 the move needs a GalCount of at least 3000, and a
                // GalCount of 0 fails even when the cost is 0, which plays the shortage animation
                // on the cell instead.
                return;
            }

            // SE再生
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // プレイヤーのgalカウント取得
            int playerGal = Valdezo.Data.DataManager.PlayerData.PlayerInfo.GalCount;

            // 現在選択中の対象の強化先のマスターカードの進化値取得
            int reqGal = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCardRarity.Evolve_money;

            // 必要gal以上かどうか
            if (reqGal <= playerGal && playerGal != 0)
            {

                //　素材をセット
                GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_ = null;

                // インスタンス生成
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_ = new PlayerCardInfo();

                // 素材となる娘をセットしてリセットする
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.CardInfo = cell.PlayerCardInfo_.CardInfo;
                // A new PlayerCardInfo is filled field by field from the cell's card instead of
                // storing the cell's own object.
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.MasterCard = cell.PlayerCardInfo_.MasterCard;
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.MasterCardLevel = cell.PlayerCardInfo_.MasterCardLevel;
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.MasterCardRarity = cell.PlayerCardInfo_.MasterCardRarity;
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.MasterCardSkill = cell.PlayerCardInfo_.MasterCardSkill;
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.MasterNormalSkill = cell.PlayerCardInfo_.MasterNormalSkill;
                // This path is reached only from the None case of NormalTapAction, so the copied
                // type is None.
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_.GirlIconSpecialType_ = cell.PlayerCardInfo_.GirlIconSpecialType_;

                // 進化実行画面に遷移する
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceInfo);

            }
            else
            {

                // galが必要数アイコン上で揺れるアニメーション再生
                cell.StartShortageMonayAnimation();
            }
        }

        /// <summary>素材選択ディスプレイでの遷移動作(アイテム用)</summary>
        /// <param name="evolveItem">アイテム情報</param>
        private void SetEvolveItemDataWithTransition(GirlAdvanceData.PlayerEvolveItemInfo evolveItem)
        {
            // SE再生
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // Here the cost check goes to IsEnoughEvolveGal with the base card. When it fails,
            // nothing else happens: the popup stays open and no animation plays, although the OK
            // sound has already played.
            PlayerCardInfo masterCard = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_;

            // プレイヤーのgalカウント取得 & 必要gal数
            bool enoughMaterialFlg = GirlsScene.girlsData.GirlAdvanceData_.IsEnoughEvolveGal(masterCard);

            // 必要gal以上かどうか
            if (enoughMaterialFlg)
            {
                //　素材娘をクリア
                GirlsScene.girlsData.GirlAdvanceData_.MaterialGirl_ = null;

                //　汎用玉をセット
                GirlsScene.girlsData.GirlAdvanceData_.MaterialItem_ = evolveItem;

                // 開いたポップアップを閉じる
                displayManager_.GirlsPopup_.ClosePopup();

                // 進化実行画面に遷移する
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceInfo);
            }
        }

        /// <summary>素材選択・アイコン長押し時</summary>
        /// <param name="cell">押下されたアイコン情報</param>
        private void LongTapAction(Valdezo.ScrollView.AllGirlIconCell cell)
        {
            // A long tap needs card data and an active cell, and the evolve-item entry is left
            // without a long-tap action.
            if (cell.PlayerCardInfo_ != null && cell.gameObject.activeSelf)
            {
                switch (cell.PlayerCardInfo_.GirlIconSpecialType_)
                {
                    case GirlIconSpecialType.None:
                        Valdezo.Scene.CommonUI.CommonUIManager.Instance_.DetailPopUp_
                            .OpenGirlDetailPopup(cell.PlayerCardInfo_ , () => 
                            {
                                isTapCancel_ = false;

                                this.dragPanel_.UpdatePanel();
                            });
                        // The flag is set after the popup opens, and OnPress(false) ends the
                        // panel's press state. The close callback clears the flag again and
                        // refreshes the panel.
                        isTapCancel_ = true;
                        this.dragPanel_.OnPress(false);

                        break;

                    case GirlIconSpecialType.EvolveItem:

                        // アイテム取得で何もしない
                        break;
                }
            }
        }

        #endregion パネル別アクションリスト

        #region DisplayBase継承メソッド
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // The select marks are cleared last because the cells belong to the scene's shared
            // scroll view and would otherwise keep this display's marks.
            displayManager_.GirlsPlayerInfo_.Deactivate();

            // ドラッグパネル非アクティブ化
            dragPanel_.PanelDeactivate();
            HideAllSelectIcon();

            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            // The list is rebuilt on every activation, so a new BaseGirl_ set by the result
            // display's continue button gets a matching material list.
            List<PlayerCardInfo> materialCardList = new List<PlayerCardInfo>(this.GetMaterialCardList());

            // The gal figure shown is the base card's Evolve_money, the same cost that
            // SetMaterialGirlDataWithTransition checks.
            displayManager_.GirlsPlayerInfo_.Activate(true, false, false, true);
            displayManager_.GirlsPlayerInfo_.SetGeneralGal(
                GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.MasterCardRarity.Evolve_money);

            // ドラッグパネルアクティブ化
            this.dragPanel_.SetActions(this.UpdateCell, this.UpdatePanel);
            // NormalTapAction and LongTapAction receive the cells built from this list; UpdateCell
            // and UpdatePanel were registered just before through SetActions.
            dragPanel_.PanelActivate(
                  400
                , materialCardList
                , NormalTapAction
                , LongTapAction
                , SortDisplay.GirlsAdvanceMaterialSelect
                , ScrollViewConst.ScrollBarShowGirlIconMinNormal
                , true
                , false
                , null
            );

            // 強化対象の娘の情報を設定
            SetBaseGirlIcon();

            // マーキー
            string[] messageArr = new string[]
            {
                Localization.Get("GirlsAdvanceMaterialSelect_Message"),
            };
            Marquee_.setMarqueeText(messageArr, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 0, 1920, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 1, 0, 34);
            Marquee_.setActivate(true);

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // The empty message uses the panel's sorted list as it stands after activation, and
            // UpdatePanel repeats the same check later with the panel's icon count.
            EmptyMessageActivate(dragPanel_.GirlSortList_.Count);
            dragPanel_.SetDragIfFits();

            yield break;
        }
        #endregion DisplayBase継承メソッド

        #region Methods
        
        /// <summary>
        /// 全体パネルのアイコン情報更新
        /// </summary>
        public void UpdateAllCell()
        {
            // Cells without card data are empty slots and are skipped, because
            // DistinctionOfHideCell reads the card data without a null check.
            foreach(List<Valdezo.ScrollView.AllGirlIconCell> cells in dragPanel_.CellGroupList_)
            {
                foreach(Valdezo.ScrollView.AllGirlIconCell cell in cells)
                {
                    if (cell.PlayerCardInfo_ == null)
                    {
                        continue;
                    }

                    // 更新
                    UpdateCell(cell);
                }
            }
        }

        /// <summary>進化の対象となる娘のアイコン情報を設定</summary>
        private void SetBaseGirlIcon()
        {
            this.baseGirlIcon_.PlayerCardInfo_ = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_;
            MaterialGirlIconBuilder.SetIconInformation(this.baseGirlIcon_,
                false, false, null, OnPartnerLongTap, null, false, true);
        }

        /// <summary>引数のアイコンが選択不可なら選択マークを出して、それ以外なら消す</summary>
        /// <param name="cell">対象アイコン</param>
        private void UpdateCell(Valdezo.ScrollView.AllGirlIconCell cell)
        {
            // Here the select sprite marks a cell that cannot be chosen, not a chosen one.
            if (DistinctionOfHideCell(cell))
            {
                ShowSelectIcon(cell);
            }
            else
            {
                HideSelectIcon(cell);
            }
        }

        /// <summary>引数のアイコンが選択不可ならtrue、選択可能ならfalse</summary>
        /// <param name="cell">対象アイコン</param>
        /// <returns>選択不可かどうか</returns>
        private bool DistinctionOfHideCell(Valdezo.ScrollView.AllGirlIconCell cell)
        {
             // The same test runs for the mark in UpdateCell and for the tap guard, so a marked
             // cell never reacts to a normal tap. The cell must hold card data.
             if (cell.PlayerCardInfo_.CardInfo.ProtectFlg == 1
                 || cell.PlayerCardInfo_.UseDeck
                 || cell.PlayerCardInfo_.CardInfo.PlayerCardId == Valdezo.Data.DataManager.PlayerData.PlayerInfo.LeadPlayerCardId)
             {
                return true;
             }

            return false;
        }

        /// <summary>選択中の娘情報を更新</summary>
        private void UpdatePanel(int iconCount)
        {
            // iconCount comes from the drag panel's update callback and drives both the player
            // info and the empty message.
            this.displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(iconCount);

            // 空メッセージ制御
            EmptyMessageActivate(iconCount);
        }

        /// <summary>引数のアイコンを表示する</summary>
        /// <param name="cell">対象アイコン</param>
        private void ShowSelectIcon(Valdezo.ScrollView.AllGirlIconCell cell)
        {
            cell.SelectSprite_.gameObject.SetActive(true);
        }

        /// <summary>引数のアイコンが非表示にする</summary>
        /// <param name="cell">対象アイコン</param>
        private void HideSelectIcon(Valdezo.ScrollView.AllGirlIconCell cell)
        {
            cell.SelectSprite_.gameObject.SetActive(false);
        }

        /// <summary>全アイコンを非表示にする</summary>
        private void HideAllSelectIcon()
        {
            foreach(List<Valdezo.ScrollView.AllGirlIconCell> cells in dragPanel_.CellGroupList_)
            {
                foreach(Valdezo.ScrollView.AllGirlIconCell cell in cells)
                {
                    if (cell.PlayerCardInfo_ == null)
                    {
                        continue;
                    }
                    else if (cell.SelectSprite_.gameObject.activeSelf)
                    {
                        HideSelectIcon(cell);
                    }
                }
            }
        }

        /// <summary>空メッセージ制御</summary>
        /// <param name="girlCount">娘数</param>
        private void EmptyMessageActivate(int girlCount)
        {
            // The label's parent object is toggled, so the whole message container appears only
            // when there are zero entries.
            if (girlCount == 0)
            {
                this.emptyMessage_.text = Localization.Get("GirlsEmptyMessage_AdvanceMaterial");
                this.emptyMessage_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.emptyMessage_.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>リスト作成</summary>
        /// <returns>素材娘のデータリスト</returns>
        private List<PlayerCardInfo> GetMaterialCardList()
        {
            List<PlayerCardInfo> materialCardList = new List<PlayerCardInfo>();

            // 参照取得
            List<PlayerCardInfo> cardList = Valdezo.Data.DataManager.PlayerData.CardList;
            PlayerCardInfo baseCard = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_;
            CardInfo baseCardInfo = GirlsScene.girlsData.GirlAdvanceData_.BaseGirl_.CardInfo;

            // グループjIDが一致、対象自身ではない、基準カードの進化値 <= データカードの進化値 => 素材 or ソートしないリストに追加
            for (int i = 0; i < cardList.Count; ++i)
            {
                // Example: with a base Evolve_level of 2, cards of the same Group_id at level 1 or
                // 2 are kept and a level-3 card is skipped; the base card itself is left out by
                // PlayerCardId.
                if (baseCard.MasterCard.Group_id != cardList[i].MasterCard.Group_id)
                {
                    continue;
                }

                if (baseCardInfo.PlayerCardId == cardList[i].CardInfo.PlayerCardId)
                {
                    continue;
                }

                if (baseCard.MasterCard.Evolve_level < cardList[i].MasterCard.Evolve_level)
                {
                    continue;
                }

                materialCardList.Add(cardList[i]);
            }

            // 進化アイテムを生成して追加
            PlayerCardInfo evolveItem = FindData.CreatePlayerCardInfoByCardId(baseCard.CardInfo.CardId, false);
            evolveItem.GirlIconSpecialType_ = GirlIconSpecialType.EvolveItem;
            materialCardList.Add(evolveItem);

            return materialCardList;
        }
        
        /// <summary>長押しの遷移先</summary>
        /// <param name="icon">対象アイコン</param>
        private void OnPartnerLongTap(MaterialGirlIcon icon)
        {
            // A long tap on the base card icon opens its detail popup and refreshes the drag panel
            // when the popup closes; this path does not touch isTapCancel_.
            if (icon == null)
            {
                return;
            }

            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.DetailPopUp_
                .OpenGirlDetailPopup(icon.PlayerCardInfo_ , () => 
                {
                    this.dragPanel_.UpdatePanel();
                });
                
        }

        /// <summary>「進化実行」に遷移</summary>
        public void OnBackButton()
        {
            // Going back leaves GirlAdvanceData_ as it is, so any earlier material choice is kept
            // on the info display.
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsAdvanceInfo);
        }

        #endregion Methods
    }
}
