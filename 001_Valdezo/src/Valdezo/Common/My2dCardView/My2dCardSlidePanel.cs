/*
 * Drives a one-row slide panel of character cards. SetUp turns a CardInfo list into SlideData
 * rows, picks the starting column and shows the left and right buttons only for two or more cards;
 * it then hands the rows to the base layout. Each SlideData looks up its master card and keeps the
 * voiced lines that may play. A slide start stops the voice and shows every portrait. A slide end
 * hides them all, shows the current one, plays a random line with its subtitle in the marquee and
 * stores the card id in a static field that outlives the panel. Flush, also run from OnDestroy,
 * clears the texture cache and every container.
 */
using UnityEngine;
using Valdezo.Scene.Common.UI.SlidePanel;
using System;
using System.Collections.Generic;
using Valdezo.Common.StaticScripts;
using Valdezo.NGUIExtendTools;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Common.My2dCardView
{
    /// <summary>
    /// Hカードビュー
    /// </summary>
    public class My2dCardSlidePanel : SlidePanelDataLayout<My2dCardSlidePanelContainer, My2dCardSlidePanel.SlideData>
    {

        /// <summary>
        /// キャッシュキー
        /// </summary>
        private static readonly string CACHE_KEY = "Girls2dCardImage";

        /// <summary>
        /// 左右スライドボタン
        /// </summary>
        [SerializeField]
        private UIButton leftButton, rightButton;

        /// <summary>
        /// 左右スライドボタンアニメーションコンポーネント
        /// </summary>
        [SerializeField]
        private Animation leftButtonAnim, rightButtonAnim;


        /// <summary>
        /// 初期化完了
        /// </summary>
        [NonSerialized]
        public bool IsStarted = false;

        /// <summary>
        /// Set Up ?
        /// </summary>
        private bool isSetUped = false;

        /// <summary>
        /// スライド中かどうか
        /// </summary>
        private bool isChangingCharacter = false;


        /// <summary>
        /// 最後に表示していたキャラクターのCardId
        /// </summary>
        /// <value>The last show card identifier.</value>
        private static int lastCurrentCardId = 0;

        
        /// <summary>
        /// 左右ボタンアニメーションのインデックス
        /// </summary>
        /// <value>The slide button anim index.</value>
        [NonSerialized]
        public int SlideButtonAnimIndex = 0;

        /// <summary>
        /// カード情報取得のための今の時間
        /// </summary>
        internal DateTime targetTime = DateTime.Now;


        //-----------------------------------------------------
        // プロパティ
        //-----------------------------------------------------

        /// <summary>
        /// タッチ可能かどうか
        /// </summary>
        private bool IsTouchButtonEnable
        {
            get
            {
                // False from OnSlideStart until OnSlideEnd, so container touches are ignored while
                // a slide runs.
                return (isChangingCharacter == false);
            }
        }

        /// <summary>
        /// スライドボタン可能かどうか
        /// </summary>
        private bool IsSlideButtonEnable
        {
            get
            {
                // Always true, so the arrow button handlers never stop on this check.
                return true;
            }
        }



        //-----------------------------------------------------
        // コールバック
        //-----------------------------------------------------

        /// <summary>
        /// 初期化
        /// </summary>
        protected override void Start()
        {
            // Base setup runs first; IsStarted is raised only after both buttons are wired.
            base.Start();
            leftButton.onClick.Add(new EventDelegate(OnLeftButtonClick));
            rightButton.onClick.Add(new EventDelegate(OnRightButtonClick));
            IsStarted = true;
        }

        /// <summary>
        /// イベントが有効になったとき
        /// </summary>
        private void OnEnable()
        {
            // Replays the button animation chosen by SlideButtonAnimIndex each time the panel is
            // enabled.
            RefleshSlideButton();
        }

        /// <summary>
        /// スライドボタンのリフレッシュ
        /// </summary>
        public void RefleshSlideButton()
        {
            PlaySlideButtonAnim(SlideButtonAnimIndex);
        }

        /// <summary>
        /// 左右ボタンのアニメーションを再生
        /// </summary>
        /// <param name="animIndex">Animation index.</param>
        private void PlaySlideButtonAnim(int animIndex)
        {
            PlaySlideButtonAnimBy(leftButtonAnim, animIndex);
            PlaySlideButtonAnimBy(rightButtonAnim, animIndex);
        }

        /// <summary>
        /// 左右ボタンアニメーションを指定したAnimationコンポーネントで再生する
        /// </summary>
        /// <param name="animObject">Animation Component.</param>
        /// <param name="animIndex">Animation Index.</param>
        private void PlaySlideButtonAnimBy(Animation animObject, int animIndex)
        {

            // A negative index stops and disables the animation.
            if (animIndex < 0)
            {
                animObject.Stop();
                animObject.enabled = false;
                return;
            }

            string animClipName = string.Empty;
            string firstClipName = string.Empty;
            int index = 0;

            // Walks the clip states in the component's order until the count reaches animIndex,
            // and remembers the first clip along the way.
            foreach (AnimationState state in animObject.GetComponent<Animation>())
            {
                animClipName = state.clip.name;
                if (string.IsNullOrEmpty(firstClipName))
                {
                    firstClipName = animClipName;
                }
                if (index == animIndex)
                {
                    break;
                }
                index++;
            }

            // With clips A, B, C: index 1 stops the walk on B, while index 5 ends the walk with
            // the count at 3, so the first clip A plays instead.
            if (index != animIndex)
            {
                animClipName = firstClipName;
            }


            // With no clips at all, the name stays empty and the animation is stopped and
            // disabled.
            if (!string.IsNullOrEmpty(animClipName))
            {
                animObject.enabled = true;
                animObject.Stop();
                animObject.Play(animClipName);
            }
            else
            {
                animObject.Stop();
                animObject.enabled = false;
            }

        }

        protected void OnDestroy()
        {
            Flush();
        }


        //-----------------------------------------------------
        // 関数
        //-----------------------------------------------------


        /// <summary>
        /// フラッシュ
        /// </summary>
        public void Flush()
        {
            // Clearing the set-up flag makes the slide callbacks and SlideLeft or SlideRight do
            // nothing until SetUp runs again.
            isSetUped = false;
            isChangingCharacter = false;
            // Drops the textures cached under this panel's key, then each container hides its
            // portrait, clears its data and touch delegate, and flushes its loader.
            TextureCacher.ClearByKey(CACHE_KEY);
            foreach (var container in containerList)
            {
                container.Flush();
            }
        }



        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetUp(List<CardInfo> targetCardDataList)
        {
            //空だったらキャラクター非表示
            if (targetCardDataList == null || (targetCardDataList.Count <= 0))
            {
                // A null or empty list only hides the portraits; isSetUped keeps its previous
                // value and nothing else changes.
                AllContainerSetVisible(false);
                return;
            }

            // Must be set before OnSlideEnd below, which returns early while the flag is false.
            isSetUped = true;

            //セリフを自動で流す
            CommonUIManager.Instance_.Marquee_.setMarqueeScrollOutDelegate(OnMarqueeScrollOut);

            // The game time fixed here is the cutoff against which every SlideData compares line
            // open dates.
            targetTime = Singleton<DataManager>.Instance.GetGameTime();
            List<SlideData> targetList = new List<SlideData>();

            int currentPointX = 0;
            for (int i = 0; i < targetCardDataList.Count; i++)
            {
                // Each card gets column i on row 0, so the panel is a single row of Count columns.
                targetList.Add(new SlideData(i, 0, targetCardDataList[i], targetTime));


                //最後に見ていたのが見せられるならそこを初期表示に持って行く
                if (targetCardDataList[i].CardId == lastCurrentCardId)
                {
                    // lastCurrentCardId is static, so the card last shown at a slide end is chosen
                    // again when it is in the list; with duplicate ids, the last match wins.
                    currentPointX = i;
                }
            }

            //ルームに入ってきた最初は ランダムでそのカードを表示する様にしてみる

            if (lastCurrentCardId == 0 && targetList.Count > 0)
            {
                // While no card has been recorded, the start is random: Random.Range with ints
                // excludes the upper bound, so with 4 cards the start is 0 to 3.
                currentPointX = UnityEngine.Random.Range(0, targetList.Count);
            }

            SetUpBothButton(targetList);
            SetData(targetList, new Point(currentPointX, 0));
            // Called directly because no slide has happened yet; it shows the starting card, plays
            // its voice and records its id.
            OnSlideEnd();

            // The delegate is assigned rather than added, so repeated SetUp calls replace the
            // handler instead of stacking it.
            SetTouchCallbacks();
        }


        /// <summary>
        /// スライドボタンのセットアップ
        /// </summary>
        /// <param name="dataList"></param>
        private void SetUpBothButton(List<SlideData> dataList)
        {
            //表示制限を追加
            bool isSetUpButton = dataList != null && dataList.Count >= 2;
            // The arrows appear only for two or more cards; a single card gets none.
            leftButton.gameObject.SetActive(isSetUpButton);
            rightButton.gameObject.SetActive(isSetUpButton);
        }


        /// <summary>
        /// タッチコールバックをセットアップする
        /// </summary>
        private void SetTouchCallbacks()
        {
            foreach (var container in containerList)
            {
                container.onTouchButtonClickDelegate = OnTouchButtonClick;
            }
        }

        /// <summary>
        /// コンテナータッチ時のコールバック
        /// </summary>
        private void OnTouchButtonClick(SlideData data)
        {
            if (IsTouchButtonEnable == false)
            {
                return;
            }

            // Any playing voice and its subtitle stop before a new line can start.
            StopVoice();

            if (data != null)
            {
                PlayVoice(data);
            }
        }


        /// <summary>
        /// カードの音声を再生する
        /// </summary>
        private void PlayVoice(SlideData data)
        {
            // Plays nothing when the card has no playable line, e.g. when no master card was found
            // or no line passed the filters in SlideData.
            if (data != null && data.playAvaiableMasterLinesCardList != null && data.playAvaiableMasterLinesCardList.Count > 0)
            {
                //音声再生
                var targetMasterCard = data.playAvaiableMasterLinesCardList[UnityEngine.Random.Range(0, data.playAvaiableMasterLinesCardList.Count)];

                // One line is chosen at random, and its card group, line group and index ids are
                // passed as strings to select the voice.
                MainSoundManager.Instance_.PlayVoiceByCardIdAndIdx(
                    targetMasterCard.Card_group_id.ToString(),
                    targetMasterCard.Lines_group_id.ToString(),
                    targetMasterCard.Lines_group_idx_id.ToString());

                //セリフ表示
                CommonUIManager.Instance_.Marquee_.SetMarqueeAlpha(0);
                // The marquee alpha is set to 0 before the new subtitle is loaded and activated.
                CommonUIManager.Instance_.Marquee_.resetMarqueeText(new string[] { targetMasterCard.Subtitle });
                CommonUIManager.Instance_.Marquee_.setActivate(true);
            }
        }


        /// <summary>
        /// マキーツアウト終了時に呼ばれる
        /// </summary>
        private void OnMarqueeScrollOut(int count)
        {
            // Registered in SetUp; once the text has scrolled out, the marquee is asked to fade
            // out with 0.5.
            CommonUIManager.Instance_.Marquee_.fadeOutRequest(0.5f);
        }


        /// <summary>
        /// 再生されているカードの音声を停止する
        /// </summary>
        private void StopVoice()
        {
            MainSoundManager.Instance_.StopVoice(true);
            CommonUIManager.Instance_.Marquee_.setActivate(false);
        }



        /// <summary>
        /// スライド開始時
        /// </summary>
        protected override void OnSlideStart()
        {
            // Slide callbacks do nothing before SetUp or after Flush.
            if (isSetUped == false)
            {
                return;
            }

            // Marks the slide as running, which blocks touches until OnSlideEnd; every portrait is
            // shown while the panel moves.
            isChangingCharacter = true;
            StopVoice();
            AllContainerSetVisible(true);
        }

        /// <summary>
        /// スライド終了時
        /// </summary>
        protected override void OnSlideEnd()
        {
            if (isSetUped == false)
            {
                return;
            }

            isChangingCharacter = false;
            // Hides every portrait, and only the current one is turned back on below.
            AllContainerSetVisible(false);

            //画像再ヤるの状態が切り変わり、フルだーつとで短くなった場合は、テキストが残ったままになる場合がある
            //スライドしていないかつ、カードが表示できている状態

            My2dCardSlidePanelContainer currentPanel = GetPanelContainerByPoint(currentPoint);
            // Null when no container sits at currentPoint, in which case no voice plays and no id
            // is recorded.
            if (currentPanel != null)
            {
                //音声を再生する
                PlayVoice(currentPanel.nowData);
                // Kept in the static field, so the next SetUp, even on a new panel, starts from
                // this card.
                lastCurrentCardId = currentPanel.nowData.cardInfo.CardId;
                currentPanel.SetTextureVisible(true);
            }

        }

        /// <summary>
        /// キャラクター表示設定
        /// </summary>
        /// <param name="visible"></param>
        private void AllContainerSetVisible(bool visible)
        {
            foreach (My2dCardSlidePanelContainer container in containerList)
            {
                container.SetTextureVisible(visible);
            }
        }



        /// <summary>
        /// ボタンが押された時のコールバック
        /// </summary>
        private void OnLeftButtonClick()
        {
            if (IsSlideButtonEnable == false)
            {
                return;
            }
            SlideLeft();
        }



        /// <summary>
        /// ボタンが押された時のコールバック
        /// </summary>
        private void OnRightButtonClick()
        {
            if (IsSlideButtonEnable == false)
            {
                return;
            }
            SlideRight();
        }

        /// <summary>
        /// 左にスライドしたならコール
        /// </summary>
        public void SlideLeft()
        {
            if (isSetUped == false)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
            // Plays the slide sound, then asks the base Slide for the column one to the left: from
            // currentPoint (2, 0), the target is (1, 0).
            Slide(SlideType.LEFT, new Point(currentPoint.x - 1, currentPoint.y));
        }

        /// <summary>
        /// 右スライドしたならコール
        /// </summary>
        public void SlideRight()
        {
            if (isSetUped == false)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide);
            // Same as SlideLeft but one column to the right: from (2, 0), the target is (3, 0).
            Slide(SlideType.RIGHT, new Point(currentPoint.x + 1, currentPoint.y));
        }



        /// <summary>
        /// 子クラスに指定した型のデータをセットアップする際や
        /// スライド終了時にセットアップしたいとき等に使用する
        /// </summary>
        protected override void SetUpRow(My2dCardSlidePanelContainer row, SlideData data)
        {
            // Called by the base layout to fill a container with a row's data; the container then
            // starts loading that card's images by its card id.
            row.SetUp(data);
        }


        /// <summary>
        /// スライドデータ管理クラス
        /// </summary>
        [Serializable]
        public class SlideData : SlidePanelData
        {
            /// <summary>
            /// カード情報
            /// </summary>
            [SerializeField]
            internal CardInfo cardInfo;

            /// <summary>
            /// マスターのカードデータ
            /// </summary>
            [SerializeField]
            internal MasterCard masterCard;

            /// <summary>
            /// マスターのセリフデータ
            /// </summary>
            [SerializeField]
            internal List<MasterLinesCard> masterLinesCardList = new List<MasterLinesCard>();

            /// <summary>
            /// 再生可能なセリフ
            /// </summary>
            [SerializeField]
            internal List<MasterLinesCard> playAvaiableMasterLinesCardList = new List<MasterLinesCard>();

            /// <summary>
            /// Builds the row at (x, y) and resolves the card's playable lines once, at
            /// construction, against the given targetTime.
            /// </summary>
            public SlideData(int x, int y, CardInfo cardInfo, DateTime targetTime)
            {
                this.cardInfo = cardInfo;
                this.point.x = x;
                this.point.y = y;

                // Finds the master card whose Card_id equals the card's id; when none matches,
                // both line lists stay empty.
                masterCard = DataManager.MasterData.MasterCard.Find(obj => { return obj.Card_id == cardInfo.CardId; });

                if (masterCard != null)
                {
                    masterLinesCardList = DataManager.MasterData.MasterLinesCard.FindAll(obj => obj.Card_group_id == masterCard.Group_id);

                    foreach (var item in masterLinesCardList)
                    {
                        // A line qualifies only with Has_voice == 1, Book_repeat == 1, an open
                        // date strictly before targetTime, a line group id outside the ignore list
                        // and a voice library present. For example, a voiced line with group id 17
                        // is skipped.
                        if (item.Has_voice == 1 &&  item.Book_repeat == 1 && item.Open_date < targetTime)
                        {
                            if (IsPlayAvaiableVoice(item) == false)
                            {
                                continue;
                            }

                            if (Singleton<Valdezo.Card.CardVoiceLibraryManager>.Instance.HasVoiceLibrary(item))
                            {
                                playAvaiableMasterLinesCardList.Add(item);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// ボイスIDが疑似クライマックスボイスIDかどうか
            /// </summary>
            private static readonly int[] ignoreVoiceId = new int[]
            {
                   16, 17, 18
            };
            /// <summary>
            /// Returns false when the line group id is 16, 17 or 18, and true otherwise.
            /// </summary>
            private bool IsPlayAvaiableVoice(MasterLinesCard masterLinesCard)
            {
                for (int i = 0; i < ignoreVoiceId.Length; ++i)
                {
                    if (ignoreVoiceId[i] == masterLinesCard.Lines_group_id)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
