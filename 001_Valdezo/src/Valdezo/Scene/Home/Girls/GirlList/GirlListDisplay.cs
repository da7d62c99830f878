/*
 * Shows the scrollable list of all the player's girl cards and hands a tapped card to the detail
 * display. On activation it sets up the player info, registers UpdatePanel as the filter callback,
 * fills the drag panel from DataManager.PlayerData.CardList and starts the marquee; when
 * activation completes it shows the empty message if the sorted list has no entries. A normal tap
 * on an active cell copies the drag panel's sorted list into GirlDetailData_, stores the tapped
 * card's index in it and slides to the detail display, or logs an error when the index is None.
 * Long taps do nothing.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Effect;
using Valdezo.Card;
using Valdezo.Utility;
using Valdezo.ScrollView;
using DG.Tweening;


namespace Valdezo.Scene.Home.Girls.GirlList
{
    public class GirlListDisplay : DisplayBase
    {
        //-------------------------------------
        // 定数宣言
        //-------------------------------------
        private const int None = -1;

        //-------------------------------------
        // メンバ変数
        //-------------------------------------
        //ディスプレイマネージャ
        private GirlsScene displayManager_;

        //ドラッグパネル
        private AllGirlIconDragPanel dragPanel_;

        //女の子リストのメッセージ用ラベル
        [SerializeField]
        private UILabel emptyMessage_ = null;

        //キャッシュ用
        private GameObject CachedGameObject_ = null;

        //-------------------------------------
        // ゲッタ
        //-------------------------------------
        /// <summary>
        /// ディスプレイ種別取得
        /// </summary>
        /// <value>ディスプレイ種別</value>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.GirlsGirlList; }
        }


        //-------------------------------------
        // 初期化処理
        //-------------------------------------
        protected override void OnAwake()
        {
            //キャッシュ
            CachedGameObject_ = base.gameObject;

            //ディスプレイマネージャの取得
            displayManager_ = NGUITools.FindInParents<GirlsScene>(CachedGameObject_);

            // When no GirlsScene is found among the parents, dragPanel_ stays null and the
            // activation methods that use it would fail.
            if (displayManager_ != null)
            {
                dragPanel_ = displayManager_.ScrollView_.AllGirlIconDragPanel_;
            }
        }

        //-------------------------------------
        // タップ時の動作
        //-------------------------------------
        /// <summary>
        /// 通常のタップ時の動作
        /// </summary>
        /// <param name="cell"></param>
        private void NormalTapAction(AllGirlIconCell cell)
        {

            // 選択されたアイコンがアクティブ状態ならアクションを行う
            if (cell.gameObject.activeSelf)
            {
                //押したときの音変更
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);

                //ソート済み女の子一覧をGirlDetailDataに送信
                GirlsScene.girlsData.GirlDetailData_.girlSortList_ = dragPanel_.GirlSortList_;

                //詳細画面で表示する女の子を設定するためにインデックスを指定
                GirlsScene.girlsData.GirlDetailData_.characterCardNumber_ = GetCardIndex(cell.PlayerCardInfo_);

                //遷移
                if(GirlsScene.girlsData.GirlDetailData_.characterCardNumber_ != None)
                    GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsGirlDetail);
                else {Log.Error("GirlList:NormalTapAction - Index 取得失敗");}
            }
        }

        /// <summary>
        /// 長押しのタップ時の動作
        /// </summary>
        /// <param name="cell"></param>
        private void LongTapAction(AllGirlIconCell cell)
        {
        }


        //-------------------------------------
        // デアクティベート処理
        //------------------------------------- 
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }
        /// <summary>
        /// The drag panel is deactivated when the display leaves; OnActivateStart fills it again
        /// through PanelActivate each time.
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            //プレイヤー情報表示の非アクティブ化
            displayManager_.GirlsPlayerInfo_.Deactivate();

            //ドラッグパネルの非アクティブ化
            dragPanel_.PanelDeactivate();

            yield break;
        }

        //-------------------------------------
        // アクティベート処理
        //-------------------------------------
        public override IEnumerator OnActivateStart()
        {
            //ディスプレイの状態を渡す
            displayManager_.GirlsPlayerInfo_.Activate(false, true, false, false);

            //表示個数
            displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(None);

            //フィルター更新時のアクションを設定
            dragPanel_.SetActions(null, UpdatePanel);

            //カードを生成
            dragPanel_.PanelActivate(
            130f,
            DataManager.PlayerData.CardList,
            NormalTapAction,
            LongTapAction,
            SortDisplay.GirlsGirlList,
            ScrollViewConst.ScrollBarShowGirlIconMinNormal,
            true);

            //マーキー表示
            string[] messageArr = new string[1];
            // A single localized message shown as centered static text rather than a scrolling
            // marquee.
            messageArr[0] = Localization.Get("GirlsGirlList_Message");
            Marquee_.setMarqueeText(messageArr, new Vector4(0f, 969f, 1920f, 112f), new Vector3(0.75f, 0.2f, 0.8f),
                0f, 1920f, Marquee.textType.Text, Marquee.textAline.Center,Marquee.actionType.Non, 1, 0, 34);
            Marquee_.setActivate(true);

            yield break;
        }
        public override IEnumerator OnActivateComplete()
        {
            // Uses the count of the panel's sorted list after PanelActivate has built it; a count
            // of 0 shows the empty message.
            EmptyMessageActivate(dragPanel_.GirlSortList_.Count);

            //収まる場合のドラッグ設定
            dragPanel_.SetDragIfFits();

            yield break;
        }

        //-------------------------------------
        // プライベート メソッド
        //-------------------------------------
        //検索対象の女の子
        private int GetCardIndex(PlayerCardInfo card)
        {
            // プレイヤーカードリストから、指定したカードのインデックスを取得

            string cardId = card.CardInfo.PlayerCardId;

            // Searches the list that NormalTapAction has just copied from the drag panel, so the
            // index matches the position the detail display reads.
            List<PlayerCardInfo> sortList = GirlsScene.girlsData.GirlDetailData_.girlSortList_;
            for (int i = 0; i < sortList.Count; i++)
            {
                // Cards are matched by PlayerCardId, and the first match wins.
                if (sortList[i].CardInfo.PlayerCardId == cardId)
                {
                    return i;
                }
            }

            // Returns None (-1) when the id is not in the list, which makes NormalTapAction log an
            // error instead of transitioning.
            return None;
        }

        /// <summary>
        /// フィルター実装時 表示女の子の更新
        /// </summary>
        /// <param name="iconCount">アイコンの数</param>
        private void UpdatePanel(int iconCount)
        {
            // The filter callback's icon count drives both the player info count and the empty
            // message, so the two stay in step after each filter change.
            displayManager_.GirlsPlayerInfo_.UpdateGirlsPlayerInfo(iconCount);
            EmptyMessageActivate(iconCount);
        }

        /// <summary>
        /// 女の子リストが無い場合のメッセージ
        /// </summary>
        /// <param name="girlCount"></param>
        private void EmptyMessageActivate(int girlCount)
        {
            // Only a count of exactly 0 shows the message; the parent object is toggled, not the
            // label itself.
            if(girlCount == 0)
            {
                // The text is set each time the message is shown, using the filter wording.
                emptyMessage_.text = Localization.Get("GirlsEmptyMessage_Filter");
                emptyMessage_.transform.parent.gameObject.SetActive(true);
            }else{
                emptyMessage_.transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
