/*
 * Holds helpers that keep no state of their own: number formatting, linear-scan lookups in the
 * DataManager.MasterData tables, card stat formulas, NGUI layout positions and DOTween animations.
 * Several of them feed each other. The sum from GetTotalExp is the input that
 * GetResultLevelOfPowerUp expects. The SpeechSound that GetSpeechSound picks through
 * GetRandomNumber is resolved to its lines entry by GetMasterLinesCard. CheckOfCardListMinimums
 * counts groups through GetGroupSeparatedList. Lookups read the DataManager tables on every call
 * and cache nothing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UniLinq;

using Valdezo.Data;
using Valdezo.Utility;

using DG.Tweening;

namespace Valdezo.Scene.Home.Girls
{
    public class GirlsUtility
    {
        /// <summary>
        /// Length in seconds of every tween started here, so a move and a fade started together
        /// also end together.
        /// </summary>
        readonly float Duration = 0.35f;
        /// <summary>
        /// Number of distinct card groups that CheckOfCardListMinimums requires to remain.
        /// </summary>
        public const int CardListMinimumsNumber = 7;

        /// <summary>
        /// Inserts a comma before every third digit from the right by walking the insert point
        /// leftwards; i grows by 4 because each insert lengthens the string by one. For "1234567",
        /// the first insert at index 4 gives "1234,567", and the next at 8-7=1 gives "1,234,567".
        /// The loop stops when the insert point reaches index 0, so "123" and "123456" get no
        /// leading comma.
        /// </summary>
        public string AddCommaToMessage(string message)
        {
            int i = 3;

            for (int count = message.Length / 3, j = 0; j < count; j++) {
                if (message.Length - i <= 0) {
                    break;
                }

                message = message.Insert(message.Length - i, ",");
                i += 4;
            }

            return message;
        }

        /// <summary>
        /// Returns a value from 0 to count-1, since UnityEngine.Random.Range with int arguments
        /// excludes the upper bound.
        /// </summary>
        public int GetRandomNumber(int count)
        {
            return UnityEngine.Random.Range(0, count);
        }

        /// <summary>
        /// Returns an empty string when no master character matches, where GetMasterCharacter
        /// returns null.
        /// </summary>
        public string GetCharacterName(PlayerCardInfo card)
        {
            string characterName = string.Empty;

            foreach (MasterCharacter masterCharacter in DataManager.MasterData.MasterCharacter) {
                if (card.MasterCard.Character_id == masterCharacter.Character_id) {
                    characterName = masterCharacter.Character_name;
                    break;
                }
            }

            return characterName;
        }

        /// <summary>
        /// Adds 4% of the base per friendly heart, truncated. A base of 1000 with 3 hearts adds
        /// 1000*400*3/10000 = 120, giving 1120.
        /// </summary>
        public int GetFriendlyPerformance(PlayerCardInfo card, int basePerformance)
        {
            int performance = basePerformance;
            performance += (int)((basePerformance * 400 * card.GetCurrentFriendlyHeartNum()) / 10000);
            return performance;
        }

        /// <summary>
        /// Sums each material's Material_exp and adds a 20% bonus for materials in the base card's
        /// category, truncating each bonus on its own. A 500-exp material counts as 500 +
        /// 500*2000/10000 = 600 in the same category and as 500 in another.
        /// </summary>
        public int GetTotalExp(PlayerCardInfo baseCard, List<PlayerCardInfo> materialCardList)
        {
            int addExp;
            int totalExp = 0;

            for (int i = 0; i < materialCardList.Count; i++) {
                addExp = 0;

                if (materialCardList[i].MasterCard.Category == baseCard.MasterCard.Category) {
                    addExp = (((int)materialCardList[i].MasterCard.Material_exp * 2000) / 10000);
                }

                totalExp += ((int)materialCardList[i].MasterCard.Material_exp + addExp);
            }

            return totalExp;
        }

        /// <summary>
        /// Predicts the level after gaining totalExp. It first spends what the card still needs to
        /// finish its current level (Exp_max minus Exp). If exp remains and the card is below
        /// Level_end, it advances and subtracts each later level's Exp_max. Example: level 5 with
        /// Exp_max 100 and 80 held, gaining 50, leaves 30 and reaches level 6. Then 30 minus level
        /// 6's Exp_max of 120 is negative, so the result is 6.
        /// </summary>
        public int GetResultLevelOfPowerUp(PlayerCardInfo baseCard, int totalExp)
        {
            if (baseCard == null) {
                Valdezo.Debug.Log.Error("PlayerCardInfo was not found.");
                return 0;
            }

            int resultLevel = baseCard.CardInfo.Level;
            totalExp -= (baseCard.MasterCardLevel.Exp_max - baseCard.CardInfo.Exp);

            if (0 <= totalExp && resultLevel < baseCard.MasterCard.Level_end) {
                resultLevel++;

                // The table is walked only once, so a run of several levels is counted only when
                // the entries come in ascending Card_level order.
                foreach (MasterCardLevel cardLevel in DataManager.MasterData.MasterCardLevel) {
                    if (cardLevel.Card_level == resultLevel) {
                        totalExp -= cardLevel.Exp_max;

                        // A negative remainder keeps the level just entered, whose requirement was
                        // not fully met; reaching Level_end caps the result even when exp is left
                        // over.
                        if (totalExp < 0 || resultLevel == baseCard.MasterCard.Level_end) {
                            break;
                        }
                        else {
                            resultLevel++;
                        }
                    }
                }
            }

            return resultLevel;
        }

        public MasterCharacter GetMasterCharacter(int characterId)
        {
            foreach (MasterCharacter character in DataManager.MasterData.MasterCharacter) {
                if (characterId == character.Character_id) {
                    return character;
                }
            }

            return null;
        }

        public MasterCharacterCv GetMasterCharacterCv(int characterCvId)
        {
            foreach (MasterCharacterCv characterCv in DataManager.MasterData.MasterCharacterCv) {
                if (characterCvId == characterCv.Character_cv_id) {
                    return characterCv;
                }
            }

            return null;
        }

        /// <summary>
        /// Same linear scan as the other lookups, except that a miss is logged as an error before
        /// null is returned.
        /// </summary>
        public MasterCardRarity GetMasterCardRarity(int rarity)
        {
            foreach (MasterCardRarity cardRarity in DataManager.MasterData.MasterCardRarity) {
                if (cardRarity.Rarity == rarity) {
                    return cardRarity;
                }
            }

            Valdezo.Debug.Log.Error("MasterCardRarity was not found.");
            return null;
        }

        public MasterPlayerLevel GetMasterPlayerLevel(int playerCurrntLevel)
        {
            foreach (MasterPlayerLevel level in DataManager.MasterData.MasterPlayerLevel) {
                if (level.Player_level == playerCurrntLevel) {
                    return level;
                }
            }

            Valdezo.Debug.Log.Error("MasterPlayerLevel was not found.");
            return null;
        }

        /// <summary>
        /// A row matches only when both the normal skill id and the card's current NormalSkillLevel
        /// agree; the leader skill lookup below matches on id alone.
        /// </summary>
        public MasterNormalSkill GetMasterNormalSkill(PlayerCardInfo card)
        {
            int normalSkillId = card.MasterCardSkill.Normal_skill_id;

            foreach (MasterNormalSkill masterNormalSkill in DataManager.MasterData.MasterNormalSkill) {
                if (masterNormalSkill.Normal_skill_id == normalSkillId && masterNormalSkill.Skill_level == card.CardInfo.NormalSkillLevel) {
                    return masterNormalSkill;
                }
            }

            return null;
        }

        public MasterLeaderSkill GetMasterLeaderSkill(PlayerCardInfo card)
        {
            int leaderSkillId = card.MasterCardSkill.Leader_skill_id;

            foreach (MasterLeaderSkill masterLeaderSkill in DataManager.MasterData.MasterLeaderSkill) {
                if (masterLeaderSkill.Leader_skill_id == leaderSkillId) {
                    return masterLeaderSkill;
                }
            }

            return null;
        }

        /// <summary>
        /// Picks one of the speech sounds for the group pair at random. When the manager returns no
        /// sounds, a new default SpeechSound is returned instead of null, so callers always get an
        /// object.
        /// </summary>
        public MainSoundManager.SpeechSound GetSpeechSound(int groupId, int voiceGroupId)
        {
            List<MainSoundManager.SpeechSound> speechSoundList = new List<MainSoundManager.SpeechSound>();
            List<MainSoundManager.SpeechSound> speechSounds = MainSoundManager.Instance_.GetSpeechSoundList(groupId, voiceGroupId);

            foreach (MainSoundManager.SpeechSound speechSound in speechSounds) {
                speechSoundList.Add(speechSound);
            }

            MainSoundManager.SpeechSound returnSpeechSound = new MainSoundManager.SpeechSound();

            if (speechSoundList.Count != 0) {
                returnSpeechSound = speechSoundList[GetRandomNumber(speechSoundList.Count)];
            }

            return returnSpeechSound;
        }

        /// <summary>
        /// Returns the first MasterLinesCard whose card group, lines group and group index all
        /// equal those of the speech sound. Returns null when the sound is null or nothing matches.
        /// </summary>
        public MasterLinesCard GetMasterLinesCard(MainSoundManager.SpeechSound speechSound)
        {
            if (speechSound == null) {
                return null;
            }

            var masterLinesCardList = from m in DataManager.MasterData.MasterLinesCard
                                      where speechSound.CardGroupID == m.Card_group_id
                                      where speechSound.LinesGroupID == m.Lines_group_id
                                      where speechSound.LinesGroupIdxID == m.Lines_group_idx_id
                                      select m;

            foreach (MasterLinesCard masterLinesCard in masterLinesCardList) {
                return masterLinesCard;
            }
            return null;
        }

        /// <summary>
        /// Tells whether enough variety would remain if targetList's cards were removed. Player
        /// cards whose PlayerCardId is not in targetList are collected, then reduced to one card
        /// per group. With the threshold of 7, remaining type-1 cards spread over only six groups
        /// give false.
        /// </summary>
        public bool CheckOfCardListMinimums(List<PlayerCardInfo> targetList)
        {
            bool isPlayerCard = false;
            List<PlayerCardInfo> t = new List<PlayerCardInfo>();

            for (int i = 0; i < DataManager.PlayerData.CardList.Count; i++) {
                isPlayerCard = true;

                for (int j = 0; j < targetList.Count; j++) {
                    if (DataManager.PlayerData.CardList[i].CardInfo.PlayerCardId == targetList[j].CardInfo.PlayerCardId) {
                        isPlayerCard = false;
                        break;
                    }
                }

                if (isPlayerCard) {
                    t.Add(DataManager.PlayerData.CardList[i]);
                }
            }

            if (GetGroupSeparatedList(t).Count < CardListMinimumsNumber) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps only type-1 cards, one per Group_id. Sorting by Group_id puts equal groups next to
        /// each other, so comparing against the last kept card is enough. Groups 3, 1, 3, 2 become
        /// one card each for groups 1, 2 and 3.
        /// </summary>
        public List<PlayerCardInfo> GetGroupSeparatedList(List<PlayerCardInfo> targetList)
        {
            List<PlayerCardInfo> t = new List<PlayerCardInfo>();
            List<PlayerCardInfo> sortList = new List<PlayerCardInfo>();

            var cardList = from l in targetList
                           where l.MasterCard.Type == 1
                           orderby l.MasterCard.Group_id
                           select l;

            foreach (PlayerCardInfo card in cardList) {
                t.Add(card);
            }

            for (int i = 0; i < t.Count; i++) {
                if ((sortList.Count != 0) && (sortList[sortList.Count - 1].MasterCard.Group_id == t[i].MasterCard.Group_id)) {
                    continue;
                }

                sortList.Add(t[i]);
            }

            return sortList;
        }

        /// <summary>
        /// Places label spaceSize units to the right of target's x plus its width, which is
        /// target's right edge when its pivot is on the left, and keeps label's own y and z. The
        /// three methods below do the same for other widget pairs.
        /// </summary>
        public Vector3 GetLabelPosition(UILabel label, UILabel target, int spaceSize)
        {
            float x, y, z;

            x = target.transform.localPosition.x + target.localSize.x + spaceSize;
            y = label.transform.localPosition.y;
            z = label.transform.localPosition.z;
            return new Vector3(x, y, z);
        }

        public Vector3 GetWidgetPositionFromLabel(UIWidget widget, UILabel target, int spaceSize)
        {
            float x, y, z;
            x = target.transform.localPosition.x + target.localSize.x + spaceSize;
            y = widget.transform.localPosition.y;
            z = widget.transform.localPosition.z;
            return new Vector3(x, y, z);
        }

        public Vector3 GetSpritePositionFromLabel(UISprite sprite, UILabel target, int spaceSize)
        {
            float x, y, z;
            x = target.transform.localPosition.x + target.localSize.x + spaceSize;
            y = sprite.transform.localPosition.y;
            z = sprite.transform.localPosition.z;
            return new Vector3(x, y, z);
        }

        public Vector3 GetLabelPositionFromSprite(UILabel label, UISprite target, int spaceSize)
        {
            float x, y, z;
            x = target.transform.localPosition.x + target.localSize.x + spaceSize;
            y = label.transform.localPosition.y;
            z = label.transform.localPosition.z;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Starts a move and a fade with the same duration, ease and delay, but returns only the
        /// fade tween. SetOptions(true) makes the colour tween alpha-only, so the white in the end
        /// colour does not change the widget's tint.
        /// </summary>
        public Tweener moveXAnimation(UIWidget w, float localPosX, float alpha, float delay)
        {
            w.cachedTransform.DOLocalMoveX(localPosX, Duration).SetEase(Ease.InOutQuad).SetDelay(delay);
            return DOTween.To(() => w.color, x => w.color = x, new Color(1f, 1f, 1f, alpha), Duration).SetOptions(true).SetEase(Ease.InOutQuad).SetDelay(delay);
        }

        public Tweener moveXAnimation(UILabel l, float localPosX, float alpha, float delay)
        {
            l.cachedTransform.DOLocalMoveX(localPosX, Duration).SetEase(Ease.InOutQuad).SetDelay(delay);
            return DOTween.To(() => l.color, x => l.color = x, new Color(1f, 1f, 1f, alpha), Duration).SetOptions(true).SetEase(Ease.InOutQuad).SetDelay(delay);
        }

        public Tweener moveXAnimation(UISprite s, float localPosX, float alpha, float delay)
        {
            s.cachedTransform.DOLocalMoveX(localPosX, Duration).SetEase(Ease.InOutQuad).SetDelay(delay);
            return DOTween.To(() => s.color, x => s.color = x, new Color(1f, 1f, 1f, alpha), Duration).SetOptions(true).SetEase(Ease.InOutQuad).SetDelay(delay);
        }

        /// <summary>
        /// Unlike moveXAnimation, this tweens the whole colour, so the tint also moves toward white
        /// as alpha changes. No ease is set here, and the tween is not returned.
        /// </summary>
        public void FadeContainerAnimation(UIWidget w, float alpha = 1.0f, float delay = 0.05f)
        {
            DOTween.To(() => w.color, x => w.color = x, new Color(1f, 1f, 1f, alpha), Duration).SetDelay(delay);
        }

        /// <summary>
        /// Shuffles the list in place and returns the same list. Each index is swapped with a
        /// random index drawn from itself to the end of the list.
        /// </summary>
        public List<PlayerCardInfo> ShuffleCardList(List<PlayerCardInfo> list)
        {
            for (int i = 0; i < list.Count; i++) {
                PlayerCardInfo temp = list[i];
                // The int overload excludes list.Count, so the index never runs past the last
                // element.
                int randomIndex = UnityEngine.Random.Range(i, list.Count);
                list[i] = list[randomIndex];
                list[randomIndex] = temp;
            }

            return list;
        }

        /// <summary>
        /// Builds a new PlayerCardInfo and assigns it the seven listed properties of the original;
        /// the original card is left unchanged.
        /// </summary>
        public PlayerCardInfo Clone(PlayerCardInfo originalCard)
        {
            PlayerCardInfo cloneCard = new PlayerCardInfo();

            cloneCard.CardInfo = originalCard.CardInfo;
            cloneCard.MasterCard = originalCard.MasterCard;
            cloneCard.MasterCardLevel = originalCard.MasterCardLevel;
            cloneCard.MasterCardRarity = originalCard.MasterCardRarity;
            cloneCard.MasterCardSkill = originalCard.MasterCardSkill;
            cloneCard.MasterLinesCard = originalCard.MasterLinesCard;
            cloneCard.UseDeck = originalCard.UseDeck;

            return cloneCard;
        }
    }
}
