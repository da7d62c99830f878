/*
 * Shows the voice lines that a deck's cards unlock after a stage, one line at a time, when a
 * card's affection crosses a heart threshold. When activation completes, the deck's voice caches
 * are cleared. SetFavorabilityUpList then compares each of the seven deck slots' affection before
 * and after the stage against master card and line data, and fills list_. SetUpVoice shows the
 * first entry: it sets the marquee text and loads the card texture, and the load callback restarts
 * the character animation and, after a short delay, the heart effect. The voice plays only when
 * the line's open date has passed. OnButton takes entries from the front of list_ and, once it is
 * empty, stops the voice and slides to the Favorability display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Card;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventScene;
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.ResultInGameScene
{
    /// <summary>
    /// 印象UpVoiceディスプレイ.
    /// </summary>
    public class ImpressionUpVoiceDisplay : DisplayBase
    {
        #region Data Member

        /// <summary>
        /// 背景.
        /// </summary>
        [SerializeField]
        private UIPanel dialogYard_ = null;

        /// <summary>
        /// 娘アニメ.
        /// </summary>
        [SerializeField]
        private Animator girlAnime_ = null;

        /// <summary>
        /// キャラクター.
        /// </summary>
        [SerializeField]
        private GameObject character_ = null;

        /// <summary>
        /// ハートアニメーション作成オブジェクト.
        /// </summary>
        [SerializeField]
        private GameObject heartAnime_ = null;

        //演出用リスト
        [SerializeField]
        private List<FavorabilityUpInfomation> list_;

        //自分のカードの最大数
        private readonly int myCardMax_ = 7;

        //好感度をどれだけ上げるか
        private int favorabilityUpCount_ = 40;

        #endregion Data Member

        #region Behaviour

        //ボタンを押したとき
        public void OnButton()
        {
            // Each press shows one of the entries left in list_. SetUpVoice removes every entry it
            // shows, so this check is what ends the sequence.
            if (list_.Count > 0)
            {
                // Hides the current heart effect before the next entry starts.
                SecondAnimationScaleZero();
                SetUpVoice();
            }
            else
            {
                // With nothing left to show, the last voice is stopped before the screen slides to
                // the Favorability display.
                MainSoundManager.Instance_.StopVoice(true);
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.Favorability);
            }
        }

        #endregion Behaviour

        #region Method

        /// <summary>
        /// 最初の処理.
        /// </summary>
        protected override void OnAwake()
        {
            // 娘のアニメーションコンポーネントを取得.
            var animator = girlAnime_.GetComponent<Animator>();

            // The list is replaced with an empty one on awake. SetFavorabilityUpList clears and
            // refills it on each activation, so nothing set on the serialized field reaches the
            // display.
            list_ = new List<FavorabilityUpInfomation>();
        }

        /// <summary>
        /// 一時的な非アクティブ化があったときに呼び出される.
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            SecondAnimationDeactive();
            yield break;
        }

        /// <summary>
        ///  一時非アクティブ化に対して完了した場合呼び出される.
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// 有効化されたときの一時的な瞬間に呼び出される.
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            // The heart effect stays hidden until the first entry's texture has loaded and the
            // delayed SecondAnimationPlay switches it on.
            heartAnime_.SetActive(false);

            // Lays out the marquee that SetCommentLabel later fills with each entry's line, then
            // makes it visible.
            Marquee_.resetMarqueeFrame(
                new Vector4(90.0f, 820.0f, 1740, 112),
                new Vector3(0.75f, 0.2f, 0.8f),
                290,
                1450,
                Marquee.textType.Marquee,
                Marquee.textAline.Left,
                Marquee.actionType.Non,
                1, 10, 34);
            Marquee_.setActivate(true);
            yield break;
        }

        /// <summary>
        /// ボイスキャッシュを全部削除.
        /// </summary>
        private void VoiceCacheClear()
        {
            // Walks every card of the stage-close deck and resets the voice cache for each card
            // that has a master row. Cards with no matching row are skipped.
            foreach (CardInfo row in DataManager.ResponseStageClose.DeckCardList)
            {
                // Cards are matched on card id, but the reset is keyed by the card's group id, so
                // deck cards that share a group reset the same cache more than once.
                MasterCard card_ = DataManager.MasterData.MasterCard.Find(obj => obj.Card_id == row.CardId);
                if (card_ != null)
                {
                    CardVoiceLibraryManager.Instance.CacheResetBy(card_.Group_id);
                }
            }
        }

        /// <summary>
        /// 有効化の完了後に呼び出される.
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            // Runs before SetUpVoice, so the cache reset happens ahead of the first
            // PlayVoiceByCardId call.
            VoiceCacheClear();

            // 表示情報.
            SetFavorabilityUpList();
            // An empty list means no card gained a listed line this time. Only an error is logged
            // and nothing is shown; the next OnButton press then leaves for the Favorability
            // display.
            if (list_.Count > 0)
            {
                // Shows the first entry right away; the remaining entries wait for OnButton.
                SetUpVoice();
            }
            else
            {
                Log.Error("faborabilityUpCartList_が0以下@impressionVoice");
            }
            yield break;
        }

        /// <summary>
        /// ディスプレイの種類.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            // Identifies this display as FavorabilityVoice. OnApplicationPause compares the
            // current display against the same value.
            get { return GameManager.Displays.FavorabilityVoice; }
        }

        /// <summary>
        /// ハートのアニメーション開始
        /// </summary>
        private void HeartAnimationPlay()
        {
            // Runs SecondAnimationPlay 0.4 seconds later through Unity's Invoke, which finds the
            // method by its name string. Renaming SecondAnimationPlay would stop the heart effect
            // from playing.
            Invoke("SecondAnimationPlay", 0.4f);
        }

        /// <summary>
        /// ハートのアニメーション開始
        /// </summary>
        private void SecondAnimationPlay()
        {
            // ハートアニメーション開始時
            MainSoundManager.Instance_.PlaySE(SeConst.LoveLove);

            // ハートアニメ作成処理.
            heartAnime_.SetActive(true);
        }
        
        /// <summary>
        /// 2つ目のアニメーション作成物を非アクティブ化する.
        /// </summary>
        private void SecondAnimationDeactive()
        {
        }

        /// <summary>
        /// 2つ目のアニメーション作成物のスケールを0にする.
        /// </summary>
        private void SecondAnimationScaleZero()
        {
            // Deactivating the object is what lets the next SetActive(true) in SecondAnimationPlay
            // start the effect again.
            heartAnime_.SetActive(false);
        }

        /// <summary>
        /// レベルアップしたハートの数値変化を求める.
        /// </summary>
        public int GetHeartValue(int evolveLevel)
        {
            // Maps a card's evolve level to its maximum heart count: levels 0 and 1 give 1, level
            // 2 gives 2 and level 3 gives 5. Any other level logs an error and returns 0.
            int heartValue = 0;
            switch (evolveLevel)
            {
                case 0:
                    heartValue = 1;
                    break;
                case 1:
                    heartValue = 1;
                    break;
                case 2:
                    heartValue = 2;
                    break;
                case 3:
                    heartValue = 5;
                    break;
                default:
                    Log.Error("The evolve level exceeds the specified range. : " + evolveLevel);
                    break;
            }
            return heartValue;
        }


        /// <summary>
        /// ハートが増えるカードリストの作成
        /// </summary>
        private void SetFavorabilityUpList()
        {
            Log.DebugHR("--------------------SetFavorabilityUpList");
            // Cleared first so that repeated activations do not stack entries from an earlier
            // result.
            list_.Clear();

            // Visits deck slots 0 to 6 (myCardMax_ is 7) and reads DeckCardList and
            // DeckCardRoseList at the same index, so both lists need at least seven entries.
            // DeckCardRoseList's Friendly is treated as the amount gained this stage, as the
            // before-value subtraction below shows.
            for (int myCard_count = 0; myCard_count < myCardMax_; myCard_count++)
            {
                // These defaults stay in place when no master card matches the slot's card id,
                // leaving rarity 0 and maximum affection 0.
                int maxHeartCount = 0;//ハートの最大数
                int favorabilityMax = 0;//好感度の最大数
                int rarity = 0;//レアリティ
                int evolveLevel = 0;//進化レベル
                Log.DebugHR(myCard_count.ToString() + "番目のカードの情報を調べる________________");

                //カードに関する情報
                foreach(MasterCard data in DataManager.MasterData.MasterCard)
                {
                    // The first master row with the slot's card id supplies the maximum affection,
                    // rarity and evolve level.
                    if(data.Card_id == DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId)
                    {
                        Log.DebugHR(myCard_count.ToString() + "番目のカードの最大好感度値、レアリティ、進化レベル、最大ハート数、ハートが1つ増える単位を調べる");
                        favorabilityMax = data.Friendly_max;
                        rarity = data.Rarity;
                        evolveLevel = data.Evolve_level;
                        maxHeartCount = GetHeartValue(evolveLevel);
                        // favorabilityUpCount_ becomes the affection needed per heart. For
                        // example, Friendly_max 100 at evolve level 3 gives 5 hearts, so each
                        // heart takes 100 / 5 = 20. The field is shared across slots, so a slot
                        // whose card has no master row keeps the previous slot's value, or the
                        // initial 40 for the first slot.
                        favorabilityUpCount_ = favorabilityMax / maxHeartCount;
                        Log.DebugHR("favorabilityMax:" + favorabilityMax);
                        Log.DebugHR("rarity:" + rarity);
                        Log.DebugHR("evolveLevel:" + evolveLevel);
                        Log.DebugHR("maxHeartCount:" + maxHeartCount);
                        Log.DebugHR("favorabilityUpCount_:" + favorabilityUpCount_);
                        break;
                    }
                }



                // Below SSR, a card adds an entry only when it reaches full maximum affection, and
                // that entry uses the maximum heart count's line. SSR and above add one entry for
                // each heart threshold crossed.
                if (RarityConverter.ConvertRarityFromInt(rarity) < Rarity.SSR)
                {
                    //SR以下
                    bool add_check_ssr = false;
                    Log.DebugHR("SSR以下");
                    //今回評価値がMaxになったか
                    if (DataManager.ResponseStageClose.DeckCardList[myCard_count].Friendly >= favorabilityMax
                        &&
                        DataManager.ResponseStageClose.DeckCardRoseList[myCard_count].Friendly > 0)
                    {
                        // Reached when the card's affection is now at or above its maximum and it
                        // gained something this stage. The gain check keeps out cards with no
                        // gain, even when they are already at maximum.
                        Log.DebugHR("今回で好感度MAX");

                        // Looks up the card's group id and character id again from master data.
                        // groupId is kept as a string and parsed back for the line match.
                        string groupId = string.Empty;
                        int characterId = 0;
                        foreach (MasterCard name in DataManager.MasterData.MasterCard)
                        {
                            if (name.Card_id == DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId)
                            {
                                groupId = name.Group_id.ToString();
                                characterId = name.Character_id;
                                Log.DebugHR("groupID見つけた:" + groupId.ToString());
                                Log.DebugHR("charaId見つけた:" + characterId.ToString());
                                break;
                            }
                        }
                        Log.DebugHR("セリフ取得");
                        string comment = string.Empty;
                        bool isReleased = false;
                        // Takes the first line row of this card group whose line group matches the
                        // maximum heart count; for example, 5 hearts gives group 14. Without such
                        // a row, add_check_ssr stays false and the card adds no entry.
                        foreach (var comment_data in DataManager.MasterData.MasterLinesCard)
                        {
                            if (comment_data.Card_group_id == int.Parse(groupId) && comment_data.Lines_group_id == GetVoiceGroupId(maxHeartCount))
                            {
                                // A line that exists but is not yet open is still listed with
                                // isReleased false. SetUpVoice then shows its subtitle without
                                // playing the voice.
                                isReleased = IsReleasedLines(comment_data.Open_date);
                                add_check_ssr = true;
                                Log.DebugHR("セリフあった" + comment_data.Subtitle);
                                comment = comment_data.Subtitle;
                                break;
                            }
                        }
                        if (add_check_ssr)
                        {
                            // The arguments fill the entry in this order: card id, subtitle,
                            // maximum heart count as level_, voice line group, card group id
                            // (stored in evolveId_), character id and release flag.
                            list_.Add(new FavorabilityUpInfomation(DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId.ToString(), comment, maxHeartCount, GetVoiceGroupId(maxHeartCount), groupId, characterId, isReleased));
                        }
                        Log.DebugHR("add_count:" + list_.Count);

                    }



                }
                else
                {
                    Log.DebugHR("SSR以上(まだレベルアップかはわからない)");
                    //今回評価値がMaxになったか
                    //前の好感度
                    int beforeFriendlyValue = DataManager.ResponseStageClose.DeckCardList[myCard_count].Friendly - DataManager.ResponseStageClose.DeckCardRoseList[myCard_count].Friendly;
                    // Converts affection before the stage into whole hearts by integer division;
                    // values of zero or less count as 0 hearts.
                    if (beforeFriendlyValue > 0)
                    {
                        beforeFriendlyValue /= favorabilityUpCount_;
                    }
                    else
                    {
                        beforeFriendlyValue = 0;
                    }
                    //加算後好感度
                    int addedFriendlyValue = DataManager.ResponseStageClose.DeckCardList[myCard_count].Friendly;
                    // Hearts after the stage, by the same rule. Example: at 20 per heart, Friendly
                    // 65 with a gain of 30 gives before = 35 / 20 = 1 and after = 65 / 20 = 3.
                    if (addedFriendlyValue > 0)
                    {
                        addedFriendlyValue /= favorabilityUpCount_;
                    }
                    else
                    {
                        addedFriendlyValue = 0;
                    }
                    Log.DebugHR("beforeFriendly:" + beforeFriendlyValue);
                    Log.DebugHR("addedFriendly:" + addedFriendlyValue);

                    // No entry is added unless the heart count rose.
                    if (beforeFriendlyValue < addedFriendlyValue)
                    {
                        Log.DebugHR("レベルアップ");
                        //１章以上レベルアップしている場合
                        if (addedFriendlyValue - beforeFriendlyValue > 1)
                        {
                            // With the example above the gain is 2 hearts, so the loop runs j = 1
                            // and 2 and looks up the lines for hearts 2 and 3, which are groups 11
                            // and 12.
                            Log.DebugHR("増えたハートの量が複数");
                            // One entry per heart gained. Reaching the maximum heart count uses
                            // the maximum line's group. Every other step uses the group of its
                            // own heart count.
                            for (int i = addedFriendlyValue - beforeFriendlyValue, j = 1; j <= i; j++)
                            {
                                //途中のハートが
                                if (beforeFriendlyValue + j == maxHeartCount)
                                {
                                    // Same lookup as in the below-SSR case, keyed on the maximum
                                    // heart count's line group.
                                    bool add_check = false;
                                    //結婚してしまった
                                    //MaxHeart以下の状態であるから、リストに格納（フレーバーテキストには注意）
                                    string groupId = string.Empty;
                                    int characterId = 0;
                                    foreach (MasterCard name in DataManager.MasterData.MasterCard)
                                    {
                                        if (name.Card_id == DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId)
                                        {
                                            groupId = name.Group_id.ToString();
                                            characterId = name.Character_id;
                                            Log.DebugHR("groupID見つけた:" + groupId.ToString());
                                            Log.DebugHR("charaId見つけた:" + characterId.ToString());
                                            break;
                                        }
                                    }
                                    string comment = string.Empty;
                                    bool isReleased = false;
                                    foreach (var comment_data in DataManager.MasterData.MasterLinesCard)
                                    {
                                        if (comment_data.Card_group_id == int.Parse(groupId) && comment_data.Lines_group_id == GetVoiceGroupId(maxHeartCount))
                                        {
                                            isReleased = IsReleasedLines(comment_data.Open_date);
                                            comment = comment_data.Subtitle;
                                            add_check = true;
                                            Log.DebugHR("セリフあった" + comment_data.Subtitle);
                                            break;
                                        }
                                    }
                                    if (add_check)
                                    {
                                        list_.Add(new FavorabilityUpInfomation(DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId.ToString(), comment, maxHeartCount, GetVoiceGroupId(maxHeartCount), groupId, characterId, isReleased));
                                    }
                                    else
                                    {
                                        // A heart step without a matching line is skipped, so a
                                        // card can add fewer entries than the hearts it gained.
                                        Log.DebugHR("セリフないから追加しない");
                                    }

                                }
                                else
                                {//結婚してない
                                    //今のレベルを加える
                                    bool add_check = false;

                                    string groupId = string.Empty;
                                    int characterId = 0;
                                    foreach (MasterCard name in DataManager.MasterData.MasterCard)
                                    {
                                        if (name.Card_id == DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId)
                                        {
                                            groupId = name.Group_id.ToString();
                                            characterId = name.Character_id;
                                            Log.DebugHR("groupID見つけた:" + groupId.ToString());
                                            Log.DebugHR("charaId見つけた:" + characterId.ToString());
                                            break;
                                        }
                                    }
                                    string comment = string.Empty;
                                    bool isReleased = false;
                                    foreach (var comment_data in DataManager.MasterData.MasterLinesCard)
                                    {
                                        // Line group for this intermediate heart count, before +
                                        // j. Counts outside 1 to 5 map to group 0.
                                        if (comment_data.Card_group_id == int.Parse(groupId) && comment_data.Lines_group_id == GetVoiceGroupId(beforeFriendlyValue + j))
                                        {
                                            isReleased = IsReleasedLines(comment_data.Open_date);
                                            comment = comment_data.Subtitle;
                                            add_check = true;
                                            Log.DebugHR("セリフあった" + comment_data.Subtitle);
                                            break;
                                        }
                                    }
                                    if (add_check)
                                    {
                                        // level_ is still the card's maximum heart count, not this
                                        // step's count; only the voice group differs between the
                                        // entries of one card.
                                        list_.Add(new FavorabilityUpInfomation(DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId.ToString(), comment, maxHeartCount, GetVoiceGroupId(beforeFriendlyValue + j), groupId, characterId, isReleased));
                                    }
                                    else
                                    {
                                        Log.DebugHR("セリフないから追加しない");
                                    }

                                }
                            }
                        }
                        else
                        {
                            // Exactly one heart was gained. Reaching full maximum affection picks
                            // the maximum heart count's line; otherwise the line for the new heart
                            // count addedFriendlyValue is used.
                            if (favorabilityMax <= DataManager.ResponseStageClose.DeckCardList[myCard_count].Friendly)
                            {
                                bool add_check = false;
                                //結婚した
                                Log.DebugHR("好感度マックス");

                                string groupId = string.Empty;
                                int characterId = 0;
                                foreach (MasterCard name in DataManager.MasterData.MasterCard)
                                {
                                    if (name.Card_id == DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId)
                                    {
                                        groupId = name.Group_id.ToString();
                                        characterId = name.Character_id;
                                        Log.DebugHR("groupID見つけた:" + groupId.ToString());
                                        Log.DebugHR("charaId見つけた:" + characterId.ToString());
                                        break;
                                    }
                                }
                                string comment = string.Empty;
                                bool isReleased = false;
                                foreach (var comment_data in DataManager.MasterData.MasterLinesCard)
                                {
                                    if (comment_data.Card_group_id == int.Parse(groupId) && comment_data.Lines_group_id == GetVoiceGroupId(maxHeartCount))
                                    {
                                        isReleased = IsReleasedLines(comment_data.Open_date);
                                        add_check = true;
                                        Log.DebugHR("セリフあった" + comment_data.Subtitle);
                                        comment = comment_data.Subtitle;
                                        break;
                                    }
                                }
                                if (add_check)
                                {
                                    list_.Add(new FavorabilityUpInfomation(DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId.ToString(), comment, maxHeartCount, GetVoiceGroupId(maxHeartCount), groupId, characterId, isReleased));
                                }
                                else
                                {
                                    Log.DebugHR("セリフないから追加しない");
                                }

                            }
                            else
                            {
                                // The single new heart's line uses addedFriendlyValue; for
                                // example, after = 3 gives group 12.
                                bool add_check = false;
                                //マックスでないレベルアップ
                                Log.DebugHR("マックス以外のレベルアップ");

                                string groupId = string.Empty;
                                int characterId = 0;
                                foreach (MasterCard name in DataManager.MasterData.MasterCard)
                                {
                                    if (name.Card_id == DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId)
                                    {
                                        groupId = name.Group_id.ToString();
                                        characterId = name.Character_id;
                                        Log.DebugHR("groupID見つけた:" + groupId.ToString());
                                        break;
                                    }
                                }
                                string comment = string.Empty;
                                bool isReleased = false;
                                foreach (var comment_data in DataManager.MasterData.MasterLinesCard)
                                {
                                    if (comment_data.Card_group_id == int.Parse(groupId) && comment_data.Lines_group_id == GetVoiceGroupId(addedFriendlyValue))
                                    {
                                        isReleased = IsReleasedLines(comment_data.Open_date);
                                        comment = comment_data.Subtitle;
                                        add_check = true;
                                        Log.DebugHR("セリフあった" + comment_data.Subtitle);
                                        break;
                                    }
                                }
                                if (add_check)
                                {
                                    list_.Add(new FavorabilityUpInfomation(DataManager.ResponseStageClose.DeckCardList[myCard_count].CardId.ToString(), comment, maxHeartCount, GetVoiceGroupId(addedFriendlyValue), groupId, characterId, isReleased));
                                }
                                else
                                {
                                    Log.DebugHR("セリフないから追加しない");
                                }

                            }
                        }
                    }
                }
            }

            //ソート、カード順基準
            list_.Sort((a, b) => int.Parse(a.id_) - int.Parse(b.id_));
            //ソート、レベル大きい順
            list_.Sort((a, b) => a.level_ - b.level_);
            Log.DebugHR("セット終了" + list_.Count + "こ");
        }

        /// <summary>
        /// 印象UPコメントを設定する
        /// </summary>
        private void SetCommentLabel(string comment)
        {
            // Replaces the marquee text with a one-element array that holds only this entry's
            // line.
            Marquee_.resetMarqueeText(
                new string[]
                {
                comment
                });
        }

        /// <summary>
        /// 娘テクスチャを設定する.
        /// + UITextureCacher と紐々付く.
        /// @param key テクスチャキー
        /// </summary>
        private void SetGirlTexture(string key)
        {
            // Sizes the character widget and its texture to the UI root's active height and moves
            // it down by half that height; for example, an active height of 1080 gives y = -540.
            UIRoot root = GetComponentInParent<UIRoot>();

            character_.GetComponentInChildren<UITextureCacher>().height =
                root.activeHeight;

            character_.GetComponent<UIWidget>().height =
                root.activeHeight;

            character_.transform.localPosition = new Vector3
            (
                character_.transform.localPosition.x,
                -root.activeHeight / 2.0f,
                character_.transform.localPosition.z
            );

            // SetUpVoice passes the card id, so the key loaded is the card id followed by _0.
            key = key + "_0";

            // Loading finishes through SetGirlTextureCallBack, so the character animation and
            // heart effect start only after the texture is ready.
            character_.GetComponentInChildren<UITextureCacher>().LoadTexture(
                key,
                SetGirlTextureCallBack);
        }

        /// <summary>
        /// 娘テクスチャ設定終了コールバック
        /// </summary>
        private void SetGirlTextureCallBack(string id)
        {
            // The character slide-in starts right away; the heart effect follows 0.4 seconds later
            // through HeartAnimationPlay.
            GirlAnimationStart();
            HeartAnimationPlay();
        }

        /// <summary>
        /// 娘の上がりきるアニメーション.
        /// </summary>
        private void GirlAnimationStart()
        {
            // キャラフェードイン時
            MainSoundManager.Instance_.PlaySE(SeConst.Slide);

            // アニメーションの設定.
            girlAnime_.gameObject.SetActive(false);
            // Turning the Animator's object off and back on makes it play its animation from the
            // start for each entry.
            girlAnime_.gameObject.SetActive(true);
        }

        /// <summary>
        /// ハート数からのグループIDを返す
        /// グループIDは、最終進化のグループID(fix)
        /// @param heartCount ハート数
        /// </summary>
        private int GetVoiceGroupId(int heartCount)
        {
            // Heart counts 1 to 5 map to line groups 10 to 14. Any other count, including 0,
            // returns 0, so only line rows with group 0 would match.
            switch (heartCount)
            {
                case 1:
                    return 10;

                case 2:
                    return 11;

                case 3:
                    return 12;

                case 4:
                    return 13;

                case 5:
                    return 14;
            }
            return 0;
        }

        /// <summary>
        /// ボタンを押してボイスが再生し終わった時の処理.
        /// </summary>
        private void SetUpVoice()
        {
            // Always shows list_[0] and then removes it, so each call moves the sequence on by
            // one. Callers check that the list is not empty first.
            SetCommentLabel(list_[0].comment_);
            SetGirlTexture(list_[0].id_.ToString());
            Log.DebugHR(list_[0].id_);
            Log.DebugHR(list_[0].comment_);
            // A voice plays only for lines whose open date has passed, and any voice still playing
            // is stopped first. The card group id is the first argument and the line group is
            // passed as a string.
            if(list_[0].isReleased_)
            {
                MainSoundManager.Instance_.StopVoice(true);
                MainSoundManager.Instance_.PlayVoiceByCardId(list_[0].evolveId_, list_[0].groupId_.ToString());
            }

            list_.RemoveAt(0);

        }

        /// <summary>
        /// 再生可能セリフか.
        /// </summary>
        /// <returns>true:再生可能 false:再生不可</returns>
        private bool IsReleasedLines(DateTime openDate)
        {
            // A line is playable once its open date is at or before the game time returned by
            // DataManager.
            return openDate <= DataManager.Instance.GetGameTime();
        }

        #endregion Method

        #region OS ADDED

        /// <summary>
        /// Unity calls this when the app is paused or resumed. It acts only while FavorabilityVoice
        /// is the current display.
        /// </summary>
        public void OnApplicationPause(bool pauseStatus)
        {
            if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.FavorabilityVoice)
            {
                return;
            }

            // Pausing pauses the event background timer and resuming restarts it, each only when
            // EventUtility reports the timer as enabled.
            if (pauseStatus)
            {
                //このディスプレイに入ったときにアプリケーションを中断させた場合、一旦電源を切ったものとして扱う

                if (EventUtility.IsTimerEnable())
                {
                    EventUtility.BackGroundTimer.OnPause();
                }
            }
            else
            {
                if (EventUtility.IsTimerEnable())
                {
                    EventUtility.BackGroundTimer.OnRestart();
                }
            }
        }

        #endregion OS ADDED

        /// <summary>
        /// One queued voice entry. SetUpVoice reads its card id for the texture, comment_ for the
        /// marquee, evolveId_ and groupId_ for the voice, and isReleased_ to decide whether to play
        /// it.
        /// </summary>
        private class FavorabilityUpInfomation
        {
            public FavorabilityUpInfomation(string id, string comment, int level, int groupId, string evolveId, int charaId, bool isReleased)
            {
                id_ = id;
                comment_ = comment;
                level_ = level;
                groupId_ = groupId;
                evolveId_ = evolveId;
                charaId_ = charaId;
                isReleased_ = isReleased;
            }

            public string id_;
            public string evolveId_;
            public string comment_;
            public int level_;
            public int groupId_;
            public int charaId_;
            public bool isReleased_;
        }
    }
}
