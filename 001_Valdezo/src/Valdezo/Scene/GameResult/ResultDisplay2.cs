/*
 * Runs the result screen shown after a stage. It reads the stage-close response and the in-game
 * start values, fills the level, experience, score, combo, clear, gal and friend-point widgets,
 * and then reveals them one after another from Update, using a state machine that counts frames.
 * OnAwake caches animators and builds one icon record per reward slot. OnActivateStart runs Init
 * to fill labels and merge rewards, and OnActivateComplete sets the state to init so that Update
 * starts the sequence. A tap or the event timer jumps to the wait state, which snaps every panel
 * to its final look; a further tap then opens any level-up and release popups before the screen
 * fades to the favorability display.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Common.ProgressBar;
using Valdezo.Scene.GameResult;
using Valdezo.Dialog.ResultInGame;
using Valdezo.Utility;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.MusicSelect;
using Valdezo.Scene.CommonUI;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.EventScript;

namespace Valdezo.Scene.GameResult
{
    public class ResultDisplay2 : DisplayBase
    {
        /// <summary>
        /// Gap in local units placed between a start-value label, its arrow and the end-value
        /// label. The bonus state also uses it as a frame count, so that state lasts 15 frames.
        /// </summary>
        private const int ResultSpaceSize = 15;

        /// <summary>
        /// One merged reward: item id, item type and the summed count. setRewardType creates one
        /// per distinct id and type pair, and the entry's index in getRewardList_ is the icon slot
        /// it is shown in.
        /// </summary>
        [System.Serializable]
        public class GetRewardInfo
        {
            public int id_;
            public int type_;
            public int count_;
            public GetRewardInfo(int id, int type, int count)
            {
                this.id_ = id;
                this.type_ = type;
                this.count_ = count;
            }
        }

        /// <summary>
        /// Merged rewards from the last setRewardType run, in slot order. setRewardIcon,
        /// openItemIcon, the item and wait states and OnDeactivateStart all index it by slot.
        /// </summary>
        [SerializeField]
        List<GetRewardInfo> getRewardList_ = new List<GetRewardInfo>();

        [SerializeField]
        private GameObject levelUpObj;
        private UISprite levelUpSprite;
        private Animator levelUpAnim;

        [SerializeField]
        private GameObject expBonusNumObj;
        private Animator expBonusNumAnim;

        [SerializeField]
        private GameObject scoreBoxObj;
        private Animator scoreBoxAnim;

        [SerializeField]
        private GameObject[] getItemIconObjs;
        /// <summary>
        /// Number of icons the item state has already revealed. The wait state reveals the
        /// remaining ones starting at this index, so no icon is opened twice by those two paths.
        /// </summary>
        private int getItemCount;

        [SerializeField]
        private GameObject getGalFriendPtObj;
        private Animator getGalFriendPtAnim;

        [SerializeField]
        private GameObject levelNumObj;
        [SerializeField]
        private GameObject expNumObj;
        [SerializeField]
        private GameObject bonusExpNumObj;
        [SerializeField]
        private GameObject specialBonusExpNumObj;

        [SerializeField]
        private GameObject scoreRankIconObj;
        [SerializeField]
        private GameObject scoreRankIconTextObj;
        [SerializeField]
        private GameObject playScoreNumObj;
        [SerializeField]
        private GameObject playScoreGirlIconObj;

        [SerializeField]
        private GameObject comboRankIconObj;
        [SerializeField]
        private GameObject comboRankIconTextObj;
        [SerializeField]
        private GameObject playComboNumObj;
        [SerializeField]
        private GameObject playComboGirlIconObj;

        [SerializeField]
        private GameObject mirrorIconObj;
        [SerializeField]
        private GameObject mirrorIconTextObj;
        [SerializeField]
        private GameObject playClearNumObj;
        [SerializeField]
        private GameObject playClearGirlIconObj;

        [SerializeField]
        private GameObject playerGalNumObj;
        [SerializeField]
        private GameObject getGalNumObj;
        [SerializeField]
        private GameObject arrowGalNumObj;

        [SerializeField]
        private GameObject playerFriendPtNumObj;
        [SerializeField]
        private GameObject getFriendPtNumObj;
        [SerializeField]
        private GameObject arrowFriendPtObj;

        [SerializeField]
        private GameObject goReplayButtonObj;

        [SerializeField]
        private GameObject ProgressBarObj;
        private LevelUpProgressBar levelUpProgressBar;

        /// <summary>
        /// Chance entries for this stage's music and difficulty, refilled by SetClearLots. A reward
        /// that matches one of them by type and id is revealed as a rare prize.
        /// </summary>
        [SerializeField]
        private List<MasterStageGetChance> lots = new List<MasterStageGetChance>();

        private List<RewardItem> rewardList = new List<RewardItem>();

        /// <summary>
        /// Card frames indexed by slot. Slots at or past frames.Length have no frame, which is why
        /// every use checks the length first.
        /// </summary>
        [SerializeField]
        private UISprite[] frames;

        /// <summary>
        /// Per-slot record of the item whose texture the slot holds, so that setRewardIcon can skip
        /// reloading the same item. que holds the key returned by LoadTexture, which is passed back
        /// to StopLoad to cancel that load.
        /// </summary>
        class rewardIconItem
        {
            public int itemType = 0;
            public int itemId;
            public UITexture texture;
            public string que = string.Empty;
        }

        /// <summary>
        /// OnAwake replaces this array with one record per entry of getItemIconObjs, so after
        /// waking its length matches the slot count.
        /// </summary>
        private rewardIconItem[] rewardIconCache = new rewardIconItem[9];

        private void loadCharaIcon( int chara_id )
        {
        }

        /// <summary>
        /// Cancels each slot's pending load by its stored key and resets that slot's type and id,
        /// so the next setRewardIcon call sees a different item and loads again. Afterwards it
        /// clears the whole music-image cache by key. It is called from OnDeactivateComplete.
        /// </summary>
        public void destroyMusicArtwork()
        {

            for (var count = 0; count < rewardIconCache.Length; count++)
            {
                rewardIconItem i = rewardIconCache[count];
                // Only slots that have started a load hold a key. A slot with an empty key keeps
                // its type and id.
                if (!string.IsNullOrEmpty(i.que))
                {
                    TextureCacher.Instance.GetContainer(MusicSelectScene.MUSIC_IMAGE_CACHE).
                        StopLoad(i.que);
                    i.itemType = 0;
                    i.itemId = 0;
                }
                if (i.texture != null)
                {
                    i.texture = null;
                }
            }

            TextureCacher.ClearByKey(MusicSelectScene.MUSIC_IMAGE_CACHE);
        }

        /// <summary>
        /// TRIGGER starts a panel's slide-in animation. In the wait state, Play with ANIM_STATE at
        /// normalized time 1 jumps straight to the end of that state, so the panel appears in its
        /// final pose with no slide.
        /// </summary>
        readonly static string TRIGGER = "New Trigger";
        readonly static string ANIM_STATE = "New State";
        readonly static string MUSIC_IMAGE_CACHE = MusicSelectScene.MUSIC_IMAGE_CACHE;

        /// <summary>
        /// Sprite names indexed by rank minus one: a rank of 1 selects the first entry. The icon
        /// table has five entries, while the combo and mirror text tables below have four.
        /// </summary>
        public readonly static string[] SPRITE_ICON_NAME =
            {
                "MusicSelect_Cl",
                "MusicSelect_Bl",
                "MusicSelect_Al",
                "MusicSelect_Sl",
                "MusicSelect_SSl",
            };
        public readonly static string[] SCORE_SPRITE_TEXT_NAME =
            {
                "MusicSelect_ScoreCl",
                "MusicSelect_ScoreBl",
                "MusicSelect_ScoreAl",
                "MusicSelect_ScoreSl",
                "MusicSelect_ScoreSSl",
            };
        public readonly static string[] COMBO_SPRITE_TEXT_NAME =
            {
                "MusicSelect_ComboCl",
                "MusicSelect_ComboBl",
                "MusicSelect_ComboAl",
                "MusicSelect_ComboSl"
            };
        public readonly static string[] MIRROR_SPRITE_TEXT_NAME =
            {
                "MusicSelect_MirrorCl",
                "MusicSelect_MirrorBl",
                "MusicSelect_MirrorAl",
                "MusicSelect_MirrorSl"
            };

        /// <summary>
        /// Starts loading the icon for one slot's reward and hides the slot's card frame. When the
        /// slot already holds the same type and id, nothing is reloaded. Card rewards load a round
        /// girl icon, get a frame tinted by card category and get tap handlers; other types load a
        /// reward-format icon.
        /// </summary>
        private void setRewardIcon(int slot, int item_type, int item_id, int count = 1)
        {

            UITexture iconTexture = getItemIconObjs[slot].GetComponent<UITexture>();

            rewardIconItem target = rewardIconCache[slot];

            // The frame is hidden on every call. openItemIcon shows it again for card rewards when
            // the slot is revealed.
            if (slot < frames.Length) frames[slot].gameObject.SetActive(false);

            // A changed item disables the texture and drops its old image. The texture stays
            // disabled until openItemIcon enables it during the reveal.
            if (target.itemId != item_id || target.itemType != item_type)
            {
                iconTexture.enabled = false;
                iconTexture.mainTexture = null;

                target.itemType = item_type;
                target.itemId = item_id;
                target.texture = iconTexture;

                if (Valdezo.Utility.GiftItemTypeConverter.ConvertGiftItemTypeFromInt(item_type) != Valdezo.Utility.GiftItemType.Card)
                {

                    Valdezo.Utility.Format iconKind = Valdezo.Utility.Format.Reward;
                    // Types 6, 7 and 26 use the square reward format, and every other non-card
                    // type uses the plain reward format.
                    if (item_type == 6
                    || item_type == 7
                    || item_type == 26)
                    {
                        iconKind = Valdezo.Utility.Format.RewardSquare;
                    }

                    // The slot's previous load is cancelled by its key before the new one starts,
                    // and the new key is stored for the next cancel or for destroyMusicArtwork.
                    TextureCacher.Instance.GetContainer(MusicSelectScene.MUSIC_IMAGE_CACHE).
                        StopLoad(target.que);
                    target.que = TextureCacher.Instance.GetContainer(MusicSelectScene.MUSIC_IMAGE_CACHE).
                        LoadTexture(target.texture, iconKind, item_type.ToString(), item_id.ToString(), this._rewardIconTextureLoadComplete, null);
                }
                //カードだった場合
                else
                {
                    // Card icons are requested by item id alone in the round girl-icon format. The
                    // previous load for the slot is cancelled first, as in the branch above.
                    TextureCacher.Instance.GetContainer(MusicSelectScene.MUSIC_IMAGE_CACHE).
                        StopLoad(target.que);
                    target.que = Singleton<TextureCacher>.Instance.GetContainer(MusicSelectScene.MUSIC_IMAGE_CACHE).
                        LoadTexture(target.texture, Format.GirlsRoundIcon, item_id.ToString(), this._rewardIconTextureLoadComplete,null);

                    //アイテム取得時のフレーム
                    if (slot < frames.Length)
                    {
                        frames[slot].gameObject.SetActive(true);
                        // Tints the frame with the faint color of the category of the master card
                        // whose id matches this slot's reward. The frame is then hidden again, so
                        // it only appears once openItemIcon reveals the slot.
                        foreach (MasterCard card in DataManager.MasterData.MasterCard)
                        {
                            if (card.Card_id == getRewardList_[slot].id_)
                            {
                                frames[slot].color = ValdezoColor.GetFaintColorByValdezoAttribute((ValdezoAttribute)card.Category);
                            }
                        }
                        frames[slot].gameObject.SetActive(false);
                    }

                    // Finds the card added at stage close whose card id equals item_id and gives
                    // that player card's info to the slot's ResultRewardIcon, which lets a long
                    // tap open the detail popup. The search stops at the first match.
                    List<CardInfo> cardList = DataManager.ResponseStageClose.AddCardList;
                    foreach (CardInfo info in cardList)
                    {
                        if (item_id == info.CardId)
                        {
                            var playItemCardInfo = Valdezo.Utility.FindData.GetPlayerCardInfo(info.PlayerCardId);
                            ResultRewardIcon RRI = getItemIconObjs[slot].GetComponent<ResultRewardIcon>();
                            RRI.SetTapAction(this.OnClickItemIcon, this.OnLongClickItemIcon,  playItemCardInfo);
							break;
                        }
                    }
                }
            }
        }

        private void _rewardIconTextureLoadComplete(string idString)
        {
        }

        /// <summary>
        /// Rebuilds lots from the master chance table, keeping only the entries whose music id and
        /// difficulty equal those of the stage-close response. Init calls it before setRewardType,
        /// so the rare-prize check in openItemIcon sees the current stage.
        /// </summary>
        private void SetClearLots()
        {
            this.lots.Clear();

            DataManager.MasterData.MasterStageGetChance.ForEach((MasterStageGetChance lot) =>
            {
                if (lot.Music_id == DataManager.ResponseStageClose.MusicId &&
                    lot.Difficulty == DataManager.ResponseStageClose.Difficulty)
                {
                    this.lots.Add(lot);
                }
            });
        }

        /// <summary>
        /// Merges the score, combo, clear and stage reward lists of the stage-close response into
        /// getRewardList_, in that order, then starts an icon load for each entry. It returns at
        /// once if StageRewardInfo or its StageRewardList is null; the other three lists are
        /// skipped when they are null.
        /// </summary>
        private void setRewardType()
        {
            ResponseStageClose stageClose = DataManager.ResponseStageClose;
            GetRewardInfo reward = null;

            rewardList.Clear();
            if (stageClose.StageRewardInfo == null) {
                Debug.Log.Debug("info.PlayerRewardInfo == null!!!");
                return;
            }
            if (stageClose.StageRewardInfo.StageRewardList == null)
            {
                Debug.Log.Debug("info.StageRewardInfo.StageRewardList == null!!!");
                return;
            }

            // Hides every icon texture so that slots appear only when openItemIcon enables them.
            for (int i = 0; i < getItemIconObjs.Length; i++)
            {
                getItemIconObjs[i].GetComponent<UITexture>().enabled = false;
            }

            getRewardList_.Clear();

            if (stageClose.StageRewardInfo.ScoreRewardList != null)
            {
                foreach (var s_reward in stageClose.StageRewardInfo.ScoreRewardList)
                {
                    // Entries are keyed on id and type together. For example, a score reward of
                    // item 5, type 1, count 2 followed by a stage reward of item 5, type 1, count
                    // 3 leaves one entry with count 5, while item 5 of type 2 gets its own entry.
                    reward = getRewardList_.Find(x => x.id_ == s_reward.ItemId && x.type_ == s_reward.Type);
                    if (reward == null)
                    {
                        getRewardList_.Add(new GetRewardInfo(s_reward.ItemId, s_reward.Type, s_reward.Count));
                    }
                    else
                    {
                        reward.count_ += s_reward.Count;
                    }
                }
            }

            if (stageClose.StageRewardInfo.ComboRewardList != null)
            {
                foreach (var c_reward in stageClose.StageRewardInfo.ComboRewardList)
                {
                    reward = getRewardList_.Find(x => x.id_ == c_reward.ItemId && x.type_ == c_reward.Type);
                    if (reward == null)
                    {
                        getRewardList_.Add(new GetRewardInfo(c_reward.ItemId, c_reward.Type, c_reward.Count));
                    }
                    else
                    {
                        reward.count_ += c_reward.Count;
                    }
                }
            }

            if (stageClose.StageRewardInfo.ClearRewardList != null)
            {
                foreach (var c_reward in stageClose.StageRewardInfo.ClearRewardList)
                {
                    reward = getRewardList_.Find(x => x.id_ == c_reward.ItemId && x.type_ == c_reward.Type);
                    if (reward == null)
                    {
                        getRewardList_.Add(new GetRewardInfo(c_reward.ItemId, c_reward.Type, c_reward.Count));
                    }
                    else
                    {
                        reward.count_ += c_reward.Count;
                    }
                }
            }

            for (int count = 0; count<stageClose.StageRewardInfo.StageRewardList.Count; count++){
                RewardItem ri = stageClose.StageRewardInfo.StageRewardList[count];
                reward = getRewardList_.Find(x => x.id_ == ri.ItemId && x.type_ == ri.Type);
                if (reward == null)
                {
                    getRewardList_.Add(new GetRewardInfo(ri.ItemId, ri.Type, ri.Count));
                }
                else
                {
                    reward.count_ += ri.Count;
                }
            }

            // Each merged entry uses the icon slot with its own index, in the order the entry was
            // first seen.
            for (int count = 0; count < getRewardList_.Count; count++)
            {
                setRewardIcon(count, getRewardList_[count].type_, getRewardList_[count].id_, getRewardList_[count].count_);
            }

        }

        /// <summary>
        /// Writes a reward count as "x" followed by the number into the slot's ItemnumberPanel and
        /// widens that panel for longer numbers.
        /// </summary>
        private void setItemNumberText(GameObject obj, int number)
        {
            GameObject panel_obj = obj.transform.FindChild("ItemnumberPanel").gameObject;

            UIWidget widget = panel_obj.GetComponent<UIWidget>();
            UISprite panel_sprite = panel_obj.GetComponent<UISprite>();
            UILabel text = panel_obj.transform.FindChild("label_ItemNumber").gameObject.GetComponent<UILabel>();

            // Widths by size: up to 999 gives 82, 1000 to 9999 gives 92, 10000 to 99999 gives 102,
            // and anything larger gives 130. For example, 12345 is over 9999, so the panel is 102
            // wide and reads "x12345".
            if (number > 99999)
            {
                widget.width = 130;
            }
            else if (number > 9999)
            {
                widget.width = 102;
            }
            else if (number > 999)
            {
                widget.width = 92;
            }
            else if (number > 99)
            {
                widget.width = 82;
            }
            else
            {
                widget.width = 82;
            }

            text.text = "x" + number.ToString();

            // A count of zero hides both the panel sprite and the label. Init uses this to hide
            // every count before the reveal starts.
            if (number == 0)
            {
                panel_sprite.enabled = false;
                text.enabled = false;
            }
            else
            {
                panel_sprite.enabled = true;
                text.enabled = true;

            }
        }

        /// <summary>
        /// Reveals one slot: it enables the icon texture, shows the card frame for card rewards and
        /// writes the count. It then plays the Shine and Circle particles and one item sound.
        /// </summary>
        private void openItemIcon(int slot)
        {
            int number = getRewardList_[slot].count_;
            GameObject obj = getItemIconObjs[slot];

            obj.GetComponent<UITexture>().enabled = true;
            if (Valdezo.Utility.GiftItemTypeConverter.ConvertGiftItemTypeFromInt(getRewardList_[slot].type_) == Valdezo.Utility.GiftItemType.Card && slot < frames.Length) frames[slot].gameObject.SetActive(true);
            setItemNumberText(obj, number);

            bool isRarePrize = false;
            // A reward whose type and id match a chance entry enlarges the particles (Shine 0.4,
            // Circle 1) and plays the rare-item sound. The non-rare sound is then skipped, so only
            // one of the two sounds plays.
            foreach (MasterStageGetChance lot in this.lots)
            {
                if (lot.Type == this.getRewardList_[slot].type_ && lot.Id == this.getRewardList_[slot].id_)
                {
                    obj.transform.FindChild("Shine").gameObject.GetComponent<ParticleSystem>().startSize = 0.4f;
                    obj.transform.FindChild("Circle").gameObject.GetComponent<ParticleSystem>().startSize = 1;
                    isRarePrize = true;
                    ResultSound.SE_RAREITEMGET();
                    break;
                }
            }

            obj.transform.FindChild("Shine").gameObject.GetComponent<ParticleSystem>().Play(true);
            obj.transform.FindChild("Circle").gameObject.GetComponent<ParticleSystem>().Play(true);

            if (!isRarePrize)
                ResultSound.SE_ITEMGET();
        }

        /// <summary>
        /// Copies the before and after values from the in-game result and the stage-close response
        /// into fields and fills every static label. It also merges the rewards, hides the animated
        /// panels and sets up the progress bar and marquee. It runs in OnActivateStart, before
        /// Update begins the reveal.
        /// </summary>
        private void Init()
        {
            ResponseStageClose stageClose = DataManager.ResponseStageClose;
            InGameResultData inGameResult = DataManager.InGameResultData;
            MasterData masterData = DataManager.MasterData;

            if (stageClose != null &&
                stageClose.PlayerInfo != null &&
                stageClose.PlayerRoseInfo != null)
            {
                // An empty active avatar id falls back to the first avatar's id. Either string
                // goes through int.Parse, so it must hold a number.
                charaId = int.Parse(string.IsNullOrEmpty(stageClose.PlayerInfo.ActivePlayerAvatarId) ? DataManager.PlayerData.AvatarList[0].AvatarInfo.PlayerAvatarId : stageClose.PlayerInfo.ActivePlayerAvatarId);

                playerLevel = inGameResult.StartLevel_;
                playerExp = inGameResult.StartExp_;
                playerGal = inGameResult.StartGalCount_;
                playerFriendPt = inGameResult.StartGachaPoint_;

                afterLevel = stageClose.PlayerInfo.Level;
                afterExp = stageClose.PlayerInfo.Exp;
                afterGal = stageClose.PlayerInfo.GalCount;
                afterFriendPt = stageClose.PlayerInfo.GachaPoint;

                levelExpMax = inGameResult.StartMaxExp_;

                // The level table is indexed by level minus one, so an afterLevel of 43 reads
                // index 42.
                afterLevelExpMax = masterData.MasterPlayerLevel[afterLevel - 1].Exp_max;

                playScore = stageClose.PlayScore;
                playCombo = stageClose.PlayCombo;
                playClear = stageClose.StageInfo.ClearCount;
                scoreRank = stageClose.ScoreRank;
                comboRank = stageClose.ComboRank;
                mirrorRank = stageClose.MirrorRank;

                getExp = stageClose.PlayerRoseInfo.Exp;
                getBonusExp = stageClose.PlayerRoseInfo.BounusExp;
            }
            else
            {
                // Without a stage-close response, player info or rose info, fixed numbers fill the
                // fields. mirrorRank is not set here.
                charaId = 1;

                playerLevel = 39;
                playerExp = 777;
                playerGal = 5600;
                playerFriendPt = 5600;


                afterLevel = 43;
                afterExp = 888;
                afterGal = playerGal + 100;
                afterFriendPt = playerFriendPt + 100;

                levelExpMax = 1000;
                afterLevelExpMax = 1200;


                playScore = 123456;
                playCombo = 55555;
                playClear = 5;
                scoreRank = 4;
                comboRank = 2;

                getExp = 1000;
                getBonusExp = 200;
            }

            // For example, 1000 experience plus a 200 bonus gives 1200, shown as "+1200". The
            // special-bonus label shows only the 200.
            totalAmountExp = getExp + getBonusExp;

            SetClearLots();

            setRewardType();

            loadCharaIcon(charaId);

            for (int count = 0; count < getItemIconObjs.Length; count++)
            {
                setItemNumberText(getItemIconObjs[count], 0);
            }

            setEnableRecursion(expBonusNumObj, false);
            setEnableRecursion(levelUpObj, false);
            setEnableRecursion(scoreBoxObj, false);
            setEnableRecursion(getGalFriendPtObj, false);

            levelNumObj.GetComponent<UILabel>().text = playerLevel.ToString();
            expNumObj.GetComponent<UILabel>().text = string.Format("{0}/{1}", playerExp, levelExpMax);
            bonusExpNumObj.GetComponent<UILabel>().text = string.Format("+{0}", totalAmountExp);
            specialBonusExpNumObj.GetComponent<UILabel>().text = string.Format("(特別ボーナス{0})", getBonusExp);

            // A rank of zero or below hides the icon and its text by setting alpha to 0 rather
            // than choosing a sprite.
            if (scoreRank > 0)
            {
                scoreRankIconObj.GetComponent<UISprite>().spriteName = SPRITE_ICON_NAME[scoreRank - 1];
                scoreRankIconTextObj.GetComponent<UISprite>().spriteName = SCORE_SPRITE_TEXT_NAME[scoreRank - 1];
            }
            else
            {
                scoreRankIconObj.GetComponent<UIWidget>().alpha = 0f;
                scoreRankIconTextObj.GetComponent<UIWidget>().alpha = 0f;
            }

            playScoreNumObj.GetComponent<UILabel>().text = playScore.ToString();


            if (comboRank > 0)
            {
                comboRankIconObj.GetComponent<UISprite>().spriteName = SPRITE_ICON_NAME[comboRank - 1];
                comboRankIconTextObj.GetComponent<UISprite>().spriteName = COMBO_SPRITE_TEXT_NAME[comboRank - 1];
            }
            else
            {
                comboRankIconObj.GetComponent<UIWidget>().alpha = 0f;
                comboRankIconTextObj.GetComponent<UIWidget>().alpha = 0f;
            }

            playComboNumObj.GetComponent<UILabel>().text = playCombo.ToString();


            if (mirrorRank > 0)
            {
                mirrorIconObj.GetComponent<UISprite>().spriteName = SPRITE_ICON_NAME[mirrorRank - 1];
                mirrorIconTextObj.GetComponent<UISprite>().spriteName = MIRROR_SPRITE_TEXT_NAME[mirrorRank - 1];
            }
            else
            {
                mirrorIconObj.GetComponent<UIWidget>().alpha = 0f;
                mirrorIconTextObj.GetComponent<UIWidget>().alpha = 0f;
            }

            playClearNumObj.GetComponent<UILabel>().text = playClear.ToString();


            playerGalNumObj.GetComponent<UILabel>().text = playerGal.ToString();
            getGalNumObj.GetComponent<UILabel>().text = afterGal.ToString();

            playerFriendPtNumObj.GetComponent<UILabel>().text = playerFriendPt.ToString();
            getFriendPtNumObj.GetComponent<UILabel>().text = afterFriendPt.ToString();

            // Each arrow is placed after its start label and each end label after its arrow. For
            // example, a start label at x 100 that is 80 wide puts the arrow at x 195; a 40-wide
            // arrow then puts the end label at x 250.
            arrowGalNumObj.transform.localPosition = GetArrowPosition(arrowGalNumObj.GetComponent<UISprite>(), playerGalNumObj.GetComponent<UILabel>(), ResultSpaceSize);
            getGalNumObj.transform.localPosition = GetResultLabelPosition(getGalNumObj.GetComponent<UILabel>(), arrowGalNumObj.GetComponent<UISprite>(), ResultSpaceSize);

            arrowFriendPtObj.transform.localPosition = GetArrowPosition(arrowFriendPtObj.GetComponent<UISprite>(), playerFriendPtNumObj.GetComponent<UILabel>(), ResultSpaceSize);
            getFriendPtNumObj.transform.localPosition = GetResultLabelPosition(getFriendPtNumObj.GetComponent<UILabel>(), arrowFriendPtObj.GetComponent<UISprite>(), ResultSpaceSize);

            // The bar starts from the pre-stage experience and maximum. It also receives the last
            // level's Exp_max from the table and a flag that is true when the start level is 1000.
            int afterMasterdataLastLevelExep = masterData.MasterPlayerLevel[masterData.MasterPlayerLevel.Count - 1].Exp_max;
            bool twelveHundredOnly = playerLevel == 1000;
            levelUpProgressBar.Initialize(playerExp, levelExpMax, afterMasterdataLastLevelExep, twelveHundredOnly);

            ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.AllBody;
            ScriptCharacter.Instance.HorizontalOffset = -800;

            // The marquee receives a single empty line, and its alpha is set to 0 so it is not
            // visible on this screen.
            string[] str = new string[] { string.Empty };
            Marquee_.setMarqueeText(str,
                new Vector4(0, 798, 490, 106),
                new Vector3(0.75f, 0.25f, 0.75f),
                64.0f,
                355.0f,
                Marquee.textType.Marquee,
                Marquee.textAline.Left,
                Marquee.actionType.Non,
                1,
                0,
                34
            );
            Marquee_.SetMarqueeAlpha(0f);
        }


        /// <summary>
        /// Returns the costume id of the player costume with this id, or -1 when no costume info is
        /// found.
        /// </summary>
        private int GetCostumeId(string id)
        {
            PlayerCostumeInfo info = Valdezo.Utility.FindData.GetPlayerCostumeInfo(id);
            return info != null ? info.CostumeInfo.CostumeId : -1;
        }


        /// <summary>
        /// Returns the arrow's new position: x sits spaceSize past the target label's right edge
        /// (left x plus width), and the arrow's own y and z are kept.
        /// </summary>
        private Vector3 GetArrowPosition(UISprite arrow, UILabel target, int spaceSize)
        {
            float px = target.transform.localPosition.x + target.localSize.x + spaceSize;
            float py = arrow.transform.localPosition.y;
            float pz = arrow.transform.localPosition.z;

            return new Vector3(px, py, pz);
        }

        /// <summary>
        /// Mirrors GetArrowPosition: the label moves to spaceSize past the arrow's right edge and
        /// keeps its own y and z.
        /// </summary>
        private Vector3 GetResultLabelPosition(UILabel label, UISprite arrow, int spaceSize)
        {
            float px = arrow.transform.localPosition.x + arrow.localSize.x + spaceSize;
            float py = label.transform.localPosition.y;
            float pz = label.transform.localPosition.z;

            return new Vector3(px, py, pz);
        }

        /// <summary>
        /// Update compares states with greater-than and less-than, so the order matters. The states
        /// from level through avater are the animated steps that a tap skips, and wait is the first
        /// state a skip can land on.
        /// </summary>
        private enum displayState
        {
            disable,
            init,
            ready,
            level,
            level_up,
            bonus,
            score,
            item,
            gal,
            friend,
            avater,

            wait,
            popup_bonus,
            popup_bonus_wait,
            next_display,
            end,

            test,
        }

        /// <summary>
        /// stateCount counts frames inside the current state. Most transitions reset it to 0, and a
        /// value of 0 marks a state's first frame, when its one-time setup runs.
        /// </summary>
        private displayState state;
        private int stateCount;

        private int charaId;

        private int playerLevel;
        private int afterLevel;

        private int playerExp;
        private int playerGal;
        private int afterGal;
        private int playerFriendPt;
        private int afterFriendPt;

        private int levelExpMax;
        private int afterExp;
        private int afterLevelExpMax;

        private int playScore;
        private int playCombo;
        private int playClear;

        private int scoreRank;
        private int comboRank;
        private int mirrorRank;

        private int getExp;
        private int getBonusExp;
        private int totalAmountExp;

        private LevelUpAndReleasePopupManager levelUpAndReleasePopUpManager_;
        private Valdezo.Dialog.BaseDialog nowOpenPopup;
        private bool displayTapFlg = false;
        /// <summary>
        /// Counts every Update call. It resets on init and when the gauge starts, so the gauge
        /// sound stays in step with the gauge.
        /// </summary>
        private int frame_count;

        /// <summary>
        /// Passed to the progress bar as its level-up callback. It stops the gauge, shows the
        /// level-up banner, raises the shown level by one, plays the level-up sound and enters
        /// level_up, which holds for 200 frames.
        /// </summary>
        private void LevelUpDemo()
        {
            this.levelUpProgressBar.StopStockAnimation();
            setEnableRecursion(levelUpObj);
            levelNumObj.GetComponent<UILabel>().text = (++playerLevel).ToString();

            levelUpAnim.SetTrigger(TRIGGER);
            ResultSound.SE_LEVELUP();
            this.stateCount = 0;
            this.state = displayState.level_up;
        }

        /// <summary>
        /// Passed to the progress bar as its end callback. It shows the final level and moves on to
        /// the bonus state.
        /// </summary>
        private void LevelUpEnd()
        {
            levelNumObj.GetComponent<UILabel>().text = this.afterLevel.ToString();
            this.stateCount = 0;
            this.state = displayState.bonus;
        }

        /// <summary>
        /// Advances the result sequence one frame at a time. Each state either waits a fixed number
        /// of frames or waits for a tap, then sets the next state, so the whole reveal depends on
        /// this method being called every frame.
        /// </summary>
        private void Update()
        {
            // A tap during any animated state (level through avater) jumps straight to wait, and
            // wait then snaps all panels to their final state.
            if (state > displayState.ready
                    && state < displayState.wait
                    && displayTapFlg)
            {
                // If levels are still being counted and the state is past level_up, the banner is
                // hidden and the gauge animation started again before the jump.
                if (playerLevel < afterLevel && state > displayState.level_up)
                {
                    ResultSound.SE_OK();
                    setEnableRecursion(levelUpObj, false);
                    this.levelUpProgressBar.StartStockAnimation();
                }

                this.stateCount = 0;
                this.state = displayState.wait;
            }

            switch (this.state)
            {
                case displayState.disable:
                    break;
                case displayState.init:
                    getItemCount = 0;
                    this.stateCount = 0;
                    frame_count = 0;
                    this.state = displayState.ready;
                    break;
                case displayState.ready:
                    // Waits 25 frames before the level gauge and runs the avatar script once at
                    // the change.
                    if (++this.stateCount >= 5 * 5)
                    {
                        this.stateCount = 0;
                        this.state = displayState.level;
                        GameManager.Instance_.ScriptEngineCall(Valdezo.Avatar.AvatarBehaviourConst.Script_256);
                    }
                    break;

                case displayState.level:
                    if (this.stateCount == 0)
                    {
                        // With no experience gained, a start level of 0, or a start level above
                        // the end level, the gauge is skipped and the sequence goes straight to
                        // the bonus state.
                        if (this.totalAmountExp == 0 || this.playerLevel == 0 || this.playerLevel > this.afterLevel)
                        {
                            this.state = displayState.bonus;
                            break;
                        }

                        List<int> sequencialTable = this.levelUpProgressBar.GetMaxExpList(this.afterLevel, this.afterLevel - this.playerLevel);
                        if (sequencialTable == null || this.playerLevel == 1000)
                        {
                            this.state = displayState.bonus;
                            break;
                        }
                        // The gauge is given the total experience, the end level and the maximum
                        // experience of each level it passes. Its callbacks move the state to
                        // level_up on each level-up and to bonus at the end.
                        this.levelUpProgressBar.SetStockExpGauge(
                                this.totalAmountExp,
                                this.afterLevel,
                                1000,
                                this.levelUpProgressBar.GetMaxExpList(this.afterLevel, this.afterLevel - this.playerLevel),
                                this.LevelUpDemo,
                                this.LevelUpEnd
                        );
                        this.levelUpProgressBar.StartStockAnimation();
                        frame_count = 0;
                    }

                    // frame_count starts again with the gauge, so the gauge sound plays every 8
                    // frames in step with it.
                    if (frame_count % 8 == 0)
                    {
                        ResultSound.SE_GAUGE();
                    }

                    // Apart from the LevelUpEnd callback, the level state also ends on its own
                    // once stateCount passes 300.
                    if (++this.stateCount >= 4)
                    {
                        if (this.stateCount > 60 * 5)//5秒
                        {
                            this.state = displayState.bonus;
                        }
                    }
                    break;
                case displayState.level_up:
                    // After 200 frames the banner hides and the gauge resumes. stateCount restarts
                    // at 1 so that the level state's first-frame setup does not run again.
                    if (++this.stateCount >= 200)
                    {
                        setEnableRecursion(levelUpObj, false);
                        this.levelUpProgressBar.StartStockAnimation();
                        this.stateCount = 1;
                        this.state = displayState.level;
                    }
                    break;

                case displayState.bonus:
                    // On the first frame the final level is shown, the bonus labels are enabled if
                    // they have values, and the bonus panel slides in only when there is
                    // experience to show.
                    if (this.stateCount == 0)
                    {
                        levelNumObj.GetComponent<UILabel>().text = this.afterLevel.ToString();

                        if (totalAmountExp > 0)
                        {
                            bonusExpNumObj.GetComponent<UILabel>().enabled = true;
                        }

                        if (getBonusExp > 0)
                        {
                            specialBonusExpNumObj.GetComponent<UILabel>().enabled = true;
                        }

                        if (totalAmountExp > 0 || getBonusExp > 0)
                        {
                            expBonusNumAnim.SetTrigger(TRIGGER);
                        }
                        ResultSound.SE_SLIDE();
                    }

                    if (++this.stateCount >= ResultSpaceSize)
                    {
                        this.stateCount = 0;
                        this.state = displayState.score;
                    }
                    break;

                case displayState.score:
                    //アイテムボックス見えてない
                    if (this.stateCount == 0)
                    {
                        // The exception list matches exact object names and skips only that
                        // object, not its children. This is why the icons, the count panel and its
                        // label are each listed, so the score box appears with all items still
                        // hidden.
                        List<string> exceptTarget = new List<string>() { "ItemIcon0", "ItemIcon1", "ItemIcon2", "ItemIcon3", "ItemIcon4", "ItemIcon5", "ItemIcon6", "ItemIcon7", "ItemIcon8", "ItemnumberPanel", "label_ItemNumber" };
                        setEnableRecursion(scoreBoxObj, true, exceptTarget);
                        scoreBoxAnim.SetTrigger(TRIGGER);
                        ResultSound.SE_SLIDE();
                    }

                    if (++this.stateCount >= 60)
                    {
                        this.stateCount = 0;
                        this.state = displayState.item;
                    }
                    break;

                case displayState.item:
                    // One icon opens every 30 frames. For example, with 3 rewards the icons open
                    // at frames 30, 60 and 90, and the state moves to gal at frame 120.
                    if (++this.stateCount >= 30)
                    {
                        this.stateCount = 0;
                        if (getRewardList_.Count == 0)
                        {
                            this.state = displayState.gal;
                            break;
                        }

                        if (getItemCount < getRewardList_.Count)
                        {
                            openItemIcon(getItemCount++);
                        }
                        else
                        {
                            this.state = displayState.gal;
                        }
                    }
                    break;

                case displayState.gal:
                    // After 10 frames the gal and friend-point panel, without count panels, is
                    // enabled and slides in.
                    if (++this.stateCount >= 10)
                    {
                        List<string> exceptTarget = new List<string>() { "ItemnumberPanel", "label_ItemNumber" };
                        setEnableRecursion(getGalFriendPtObj, true, exceptTarget);
                        getGalFriendPtAnim.SetTrigger(TRIGGER);
                        ResultSound.SE_SLIDE();
                        this.stateCount = 0;
                        this.state = displayState.friend;
                    }
                    break;

                case displayState.friend:
                    // The friend and avater states each only wait 4 frames before moving on.
                    if (++this.stateCount >= 4)
                    {
                        this.stateCount = 0;
                        this.state = displayState.avater;
                    }
                    break;

                case displayState.avater:
                    if (++this.stateCount >= 4)
                    {
                        this.stateCount = 0;
                        this.state = displayState.wait;
                    }
                    break;

                case displayState.wait:
                    // On its first frame, wait sets every panel to its final look: the bar is set
                    // to the after-stage values and each animator is jumped to the end of its
                    // state.
                    if (this.stateCount == 0)
                    {
                        levelNumObj.GetComponent<UILabel>().text = this.afterLevel.ToString();

                        levelUpProgressBar.Initialize(
                                this.afterExp,
                                this.afterLevelExpMax,
                                10000,
                                this.afterLevel == 1000
                        );
                        if (this.afterLevel == 1000)
                        {
                            setEnableRecursion(levelUpObj, false);
                        }

                        if (totalAmountExp > 0 || getBonusExp > 0)
                        {
                            setEnableRecursion(expBonusNumObj);
                            specialBonusExpNumObj.GetComponent<UILabel>().enabled = getBonusExp > 0;
                            expBonusNumAnim.Play(ANIM_STATE, 0, 1f);
                        }

                        ResponseStageClose stageClose = DataManager.ResponseStageClose;
                        InGameResultData inGameResult = DataManager.InGameResultData;

                        // The level-up banner is shown again when the player gained a level and
                        // the new level is below 1000.
                        if (stageClose.PlayerInfo != null
                            && inGameResult.StartLevel_ < stageClose.PlayerInfo.Level
                            && stageClose.PlayerInfo.Level < 1000)
                        {
                            setEnableRecursion(levelUpObj);
                            this.levelUpProgressBar.StartStockAnimation();
                        }

                        List<string> exceptTarget = new List<string>() { "ItemnumberPanel", "label_ItemNumber" };
                        setEnableRecursion(scoreBoxObj, true, exceptTarget);
                        scoreBoxObj.GetComponent<Animator>().Play(ANIM_STATE, 0, 1f);
                        ResultSound.SE_SLIDE();

                        // Opens every icon the item state did not reach, starting at getItemCount.
                        for (int count = getItemCount; count < getRewardList_.Count; count++)
                        {
                            openItemIcon(count);
                        }

                        exceptTarget = new List<string>() { "ItemnumberPanel", "label_ItemNumber" };
                        setEnableRecursion(getGalFriendPtObj, true, exceptTarget);
                        getGalFriendPtAnim.Play(ANIM_STATE, 0, 1f);
                    }

                    // After 10 frames the screen waits for a tap before it moves on to the popups.
                    if (++this.stateCount >= 10)
                    {
                        if (!displayTapFlg)
                        {
                            break;
                        }

                        ResultSound.SE_OK();
                        this.state = displayState.popup_bonus;
                    }
                    break;

                case displayState.popup_bonus:
                    // When any level-up or release popup is pending, a new manager opens them, and
                    // this state moves to popup_bonus_wait; otherwise it goes straight to
                    // next_display.
                    if (LevelUpAndReleasePopupManager.CheckSomeOpen())
                    {
                        System.Action<System.Action> onOpenNextPopup = null;
                        if (EventUtility.IsTimerEnable())
                        {
                            // With the event timer active, each next popup starts a fresh
                            // foreground timer that calls openNextPopup when it ends. The open
                            // popup is remembered so that OnDeactivateStart can close it.
                            onOpenNextPopup = delegate (System.Action openNextPopup) {
                                if (EventUtility.IsTimerEnable() == true)
                                {
                                    EventUtility.ForeGroundTimer.CloseTimer();
                                    EventUtility.ForeGroundTimer.StartTimer(this.gameObject, openNextPopup);
                                    this.nowOpenPopup = this.levelUpAndReleasePopUpManager_.NowOpenPopup;
                                }
                            };
                        }
                        this.levelUpAndReleasePopUpManager_ = new LevelUpAndReleasePopupManager();
                        // When all popups are done, the manager is cleared. In a ghost event the
                        // tap flag is also set so that popup_bonus_wait can continue without a
                        // tap.
                        this.levelUpAndReleasePopUpManager_.OpenPopups(onOpenNextPopup, delegate {
                            FinishLevelUpAndReleasePopUp();
                            this.levelUpAndReleasePopUpManager_ = null;
                            if (EventUtility.IsTimerEnable() == true)
                            {
                                this.nowOpenPopup = null;
                            }
                            if (EventUtility.IsGhostEvent())
                            {
                                this.displayTapFlg = true;
                            }
                        });
                        this.state = displayState.popup_bonus_wait;
                    }
				else
				{
					this.state = displayState.next_display;
				}
                    break;

                case displayState.popup_bonus_wait:
                    // Leaves only after the manager is cleared by its completion callback and a
                    // tap has come in.
                    if (levelUpAndReleasePopUpManager_ == null && displayTapFlg)
                    {
                        this.state = displayState.next_display;
                        ResultSound.SE_OK();
                    }
                    break;



                case displayState.next_display:
                    // Releases the bottom parts' music cache if that object exists, starts a black
                    // fade to the favorability display and stops in end.
                    GameObject parts = GameObject.Find("UI_ResultBottomParts");
                    if (parts != null)
                    {
                        parts.GetComponent<ResultMusicDisplay>().DestroyCache();
                    }

                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.Favorability, Color.black, true);
                    this.state = displayState.end;
                    break;

                case displayState.end:
                    break;
            }
            // The tap flag is cleared at the end of every frame, so a tap counts only for the
            // Update that follows OnDisplayTap.
            frame_count++;
            displayTapFlg = false;
        }

        /// <summary>
        /// Called from the popup completion callback. It sets the state to popup_bonus_wait.
        /// </summary>
        private void FinishLevelUpAndReleasePopUp()
        {
            this.state = displayState.popup_bonus_wait;
        }

        /// <summary>
        /// Turns the UITexture, UISprite and UILabel components of every descendant of obj on or
        /// off, including inactive ones, but not obj itself. Children whose names are in the
        /// exception list are skipped one by one. GameObject active states are left unchanged.
        /// </summary>
        public static void setEnableRecursion(GameObject obj, bool isEnable = true, List<string> exceptTargetName = null)
        {
            GameObject[] objs = getChildren(obj, true);

            foreach (GameObject child in objs)
            {
                bool isException = false;

                if (exceptTargetName != null)
                {
                    for (int count = 0; count < exceptTargetName.Count; count++)
                    {
                        if (exceptTargetName[count] == child.name)
                        {
                            isException = true;
                            break;
                        }
                    }
                }

                if (isException)
                {
                    continue;
                }

                UITexture tex = child.GetComponent<UITexture>();
                if (tex != null)
                {
                    tex.enabled = isEnable;
                }

                UISprite sprite = child.GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.enabled = isEnable;
                }

                UILabel label = child.GetComponent<UILabel>();
                if (label != null)
                {
                    label.enabled = isEnable;
                }
            }
        }


        /// <summary>
        /// Returns the GameObjects of all transforms below obj, leaving out obj's own transform.
        /// includeInactive decides whether inactive children are included.
        /// </summary>
        private static GameObject[] getChildren(GameObject obj, bool includeInactive = false)
        {
            var children = from c in obj.GetComponentsInChildren<Transform>(includeInactive) where c != obj.transform select c.gameObject;
            return children.ToArray();
        }

        /// <summary>
        /// Caches the animators and the progress bar, hides all icon textures and builds one icon
        /// record per slot. The state is set to disable, so Update does nothing until
        /// OnActivateComplete.
        /// </summary>
        protected override void OnAwake()
        {
            this.state = displayState.disable;
            this.levelUpAnim = levelUpObj.GetComponent<Animator>();
            this.expBonusNumAnim = expBonusNumObj.GetComponent<Animator>();
            this.scoreBoxAnim = scoreBoxObj.GetComponent<Animator>();
            this.getGalFriendPtAnim = getGalFriendPtObj.GetComponent<Animator>();

            this.rewardList = new List<RewardItem>();
            this.levelUpProgressBar = ProgressBarObj.GetComponent<LevelUpProgressBar>();

            foreach (var o in getItemIconObjs)
            {
                o.GetComponent<UITexture>().enabled = false;
            }



            rewardIconCache = new rewardIconItem[getItemIconObjs.Length];
            for (var count = 0; count < rewardIconCache.Length; count++)
            {
                this.rewardIconCache[count] = new rewardIconItem();
            }

            goReplayButtonObj.SetActive(false);
        }

        public void OnGoToReplayButton()
        {
        }

        /// <summary>
        /// Collects the ids of all card rewards and starts a download for them with minimal
        /// display. With the event timer active, it also closes the timer and any open popup and
        /// stops the sequence in end.
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            GameObjectDownLoader godl = gameObject.AddComponent<GameObjectDownLoader>();

            List<int> dlList = new List<int>();
            for (int count = 0; getRewardList_.Count > count; count++)
            {
                if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(getRewardList_[count].type_) == GiftItemType.Card)
                {
                    dlList.Add(getRewardList_[count].id_);
                }
            }

            godl.Initialize(dlList, true, true);
            godl.Execute(null, DownloadShow.Minimal);

            if (EventUtility.IsTimerEnable() == true)
            {
                EventUtility.ForeGroundTimer.CloseTimer();
                if (this.nowOpenPopup != null)
                {
                    this.nowOpenPopup.CloseDialog(null, null, false);
                }
                this.state = displayState.end;
            }

            yield break;
        }

        /// <summary>
        /// Releases the reward icon loads and the music-image cache once the screen has been
        /// deactivated.
        /// </summary>
        public override IEnumerator OnDeactivateComplete()
        {
            destroyMusicArtwork();

            yield break;
        }

        /// <summary>
        /// Fills all labels and merges rewards before the screen finishes activating.
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            Init();

            yield break;
        }

        /// <summary>
        /// Starts the sequence. With the event timer active, the timer's end forces the wait state
        /// and sets the tap flag, so the screen moves on without the player.
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            this.state = displayState.init;

            if (EventUtility.IsTimerEnable() == true)
            {
                EventUtility.ForeGroundTimer.StartTimer(this.gameObject, delegate () {
                    this.state = displayState.wait;
                    this.displayTapFlg = true;
                });
            }

            yield break;
        }

        /// <summary>
        /// Identifies this screen to the GameManager; OnApplicationPause compares it with the
        /// current display.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.GameResult2;
            }
        }

        public void OnClickItemIcon(ResultRewardIcon Icon)
        {
        }
        /// <summary>
        /// Opens the girl detail popup for the card info stored on the icon by setRewardIcon.
        /// </summary>
        public void OnLongClickItemIcon(ResultRewardIcon Icon){
            CommonUIManager.Instance_.DetailPopUp_.OpenGirlDetailPopup(Icon.cardInfo_, null, false, 0);
        }

        /// <summary>
        /// Records a tap for the next Update, which clears it again at the end of that frame.
        /// </summary>
        public void OnDisplayTap()
        {
            displayTapFlg = true;
        }

        /// <summary>
        /// Only while this screen is current, and only with the event timer active, pausing the app
        /// pauses the background timer and resuming restarts it.
        /// </summary>
        public void OnApplicationPause(bool pauseStatus)
        {
            if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.GameResult2)
                return;
            if (pauseStatus)
            {
                if (EventUtility.IsTimerEnable() == true)
                {
                    EventUtility.BackGroundTimer.OnPause();
                }
            }
            else
            {
                if (EventUtility.IsTimerEnable() == true)
                {
                    EventUtility.BackGroundTimer.OnRestart();
                }
            }
        }

    }
}
