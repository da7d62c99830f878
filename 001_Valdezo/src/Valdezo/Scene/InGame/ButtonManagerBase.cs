/*
 * Collects every ButtonBase under the scene root, keyed by its button type, and splits them into
 * girl buttons and costume skill buttons. InitData then binds the deck's cards and the left and
 * right costumes to them. Initialize must run before InitData and ExecAwakeEnd, because both walk
 * the lists it fills. Each frame, ExecUpdate asks the note manager which girl lanes to show and
 * fades each girl. Game events feed the DecreaseRemainTermValue overloads to count down the skill
 * triggers, and the DecreaseRemainEndValue overloads to count effects down. A triggered
 * recognize-up or blow adds an entry to every girl's per-type list, and ending it removes that
 * entry and refreshes the girl's texture. Derived classes hook the starts and ends through the
 * virtual methods.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ボタン管理: シーンのボタンを種類で引き、カードスキル(女の子)と演奏スキル(衣装)の発動条件・終了条件を数える。
    /// </summary>
    public class ButtonManagerBase : MonoBehaviour
    {
        /// <summary>演出中で割り込めないカットインの優先度</summary>
        public const int DirectionBusyPriority = -9999;

        /// <summary>
        /// The enum's integer value is appended to this path, one texture per ComboBorder value.
        /// </summary>
        private const string ComboBorderTexturePath = "Images/InGame/tex_ComboBorder";
        /// <summary>
        /// The RecognizeUpType's integer value is appended to this name to look up the atlas
        /// sprite.
        /// </summary>
        private const string RecognizeUpSpriteName = "recognize_up_icon";

        /// <summary>インゲームマネージャー</summary>
        public InGameManagerBase InGameManager_ { get; protected set; }

        /// <summary>リプレイログ</summary>
        protected GhostData ReplayLog_
        {
            get { return InGameManager_.ReplayLog_; }
        }

        /// <summary>
        /// Holds one button per type: the first one found in the hierarchy wins.
        /// </summary>
        private Dictionary<ButtonType, ButtonBase> buttonDic_ = new Dictionary<ButtonType, ButtonBase>();
        private List<GirlButton> girlButtonList_ = new List<GirlButton>();
        private List<SkillButtonBase> skillButtonList_ = new List<SkillButtonBase>();
        /// <summary>
        /// Holds only the borders whose texture loaded.
        /// </summary>
        private Dictionary<ComboBorder, Texture> comboBorderTexDic_ = new Dictionary<ComboBorder, Texture>();
        /// <summary>ボタンの種類ごとの表示状態 (ノーツが近づくと表示)</summary>
        private List<GirlButton.FadeState> fadeStateList_ = new List<GirlButton.FadeState>();

        public ButtonManagerBase()
        {
        }

        #region 派生クラスで実装

        /// <summary>
        /// Runs at the end of every ExecUpdate, after the girl fades.
        /// </summary>
        protected virtual void OnExecUpdate(float deltaTime)
        {
        }

        /// <summary>
        /// Runs after StartSkill has applied the effect and registered the cut-in direction.
        /// </summary>
        protected virtual void OnSkillStart(GirlButton girl)
        {
        }

        /// <summary>
        /// Runs only when a card skill's effect time runs out, not when its trigger fails.
        /// </summary>
        protected virtual void OnSkillEnd(GirlButton girl)
        {
        }

        /// <summary>
        /// Runs when a blow trigger reaches Enabled, before any auto blow.
        /// </summary>
        protected virtual void OnBlowStart(SkillButtonBase skill)
        {
        }

        /// <summary>
        /// Runs after the blow's entries are removed and its trigger is reset.
        /// </summary>
        protected virtual void OnBlowEnd(SkillButtonBase skill)
        {
        }

        #endregion

        #region 初期化

        /// <summary>シーン内のボタンを集めて初期化する</summary>
        public void Initialize(InGameManagerBase inGameManager)
        {
            InGameManager_ = inGameManager;
            // Cleared first, so calling Initialize again does not duplicate buttons.
            buttonDic_.Clear();
            girlButtonList_.Clear();
            skillButtonList_.Clear();

            // Passing true includes inactive objects, so buttons hidden at start are still
            // registered.
            foreach (ButtonBase button in transform.root.GetComponentsInChildren<ButtonBase>(true))
            {
                // Buttons typed None, and later buttons sharing a type already seen, are skipped
                // and never initialized.
                if (button.ButtonType_ == ButtonType.None || buttonDic_.ContainsKey(button.ButtonType_))
                {
                    continue;
                }
                buttonDic_.Add(button.ButtonType_, button);
                GirlButton girl = button as GirlButton;
                if (girl != null)
                {
                    girlButtonList_.Add(girl);
                }
                SkillButtonBase skill = button as SkillButtonBase;
                if (skill != null)
                {
                    skillButtonList_.Add(skill);
                }
            }
            // Initialized only after collection, so each registered button is initialized exactly
            // once.
            foreach (ButtonBase button in buttonDic_.Values)
            {
                button.Initialize(inGameManager);
            }
        }

        /// <summary>デッキのカードと衣装をボタンに設定する</summary>
        public void InitData()
        {
            InGamePrepareData prepareData = DataManager.InGamePrepareData;
            // A missing deck leaves every non-guest girl with empty card data.
            List<string> cardIdList = prepareData.DeckInfo_ != null ? prepareData.DeckInfo_.PlayerCardIdList : null;
            foreach (GirlButton girl in girlButtonList_)
            {
                // The guest slot takes its card from the stage guest's support card, never from
                // the deck.
                if (girl.ButtonType_ == ButtonType.GirlGuest)
                {
                    StageGuestInfo guest = prepareData.StageGuestInfo_;
                    girl.InGameCardData_ = (guest != null && guest.SupportCardInfo != null) ? new InGameCardData(guest.SupportCardInfo) : new InGameCardData();
                    continue;
                }
                int deckIndex = GetDeckIndex(girl.ButtonType_);
                // Empty data covers a missing deck, a type with no deck slot, a short deck or an
                // empty id. For example, a five-id deck leaves Girl5 (index 5) and Girl6 (index 6)
                // empty.
                if (cardIdList == null || deckIndex < 0 || deckIndex >= cardIdList.Count || string.IsNullOrEmpty(cardIdList[deckIndex]))
                {
                    girl.InGameCardData_ = new InGameCardData();
                    continue;
                }
                girl.InGameCardData_ = new InGameCardData(cardIdList[deckIndex]);
            }
            foreach (SkillButtonBase skill in skillButtonList_)
            {
                // Any skill button other than LeftSkill takes the right costume.
                string costumeId = skill.ButtonType_ == ButtonType.LeftSkill ? prepareData.LeftPlayerCostumeId_ : prepareData.RightPlayerCostumeId_;
                skill.InGameCostumeData_ = string.IsNullOrEmpty(costumeId) ? new InGameCostumeData() : new InGameCostumeData(costumeId);
                // The trigger counter is reset so each play starts counting from its full value.
                skill.InGameCostumeData_.ResetRemainTermValue();
            }
        }

        /// <summary>デッキの並び: 1枚目がリーダー、2〜4枚目が1〜3番、5〜7枚目が4〜6番</summary>
        private static int GetDeckIndex(ButtonType buttonType)
        {
            switch (buttonType)
            {
            case ButtonType.GirlLeader: return 0;
            case ButtonType.Girl1: return 1;
            case ButtonType.Girl2: return 2;
            case ButtonType.Girl3: return 3;
            case ButtonType.Girl4: return 4;
            case ButtonType.Girl5: return 5;
            case ButtonType.Girl6: return 6;
            default: return -1;
            }
        }

        /// <summary>リソース(コンボ縁テクスチャ)の読み込み</summary>
        public void ExecAwakeEnd()
        {
            comboBorderTexDic_.Clear();
            // Steps through ComboBorder1 to ComboBorder8 inclusive by enum value. A missing
            // texture is left out, so GetComboBorderTexRef returns null for it.
            for (ComboBorder border = ComboBorder.ComboBorder1; border <= ComboBorder.ComboBorder8; ++border)
            {
                Texture tex = Resources.Load(ComboBorderTexturePath + (int)border) as Texture;
                if (tex != null)
                {
                    comboBorderTexDic_.Add(border, tex);
                }
            }
            foreach (GirlButton girl in girlButtonList_)
            {
                girl.InitResources();
            }
        }

        #endregion

        #region 取得

        public static ButtonCategory GetButtonCategory(ButtonType buttonType)
        {
            switch (buttonType)
            {
            case ButtonType.Girl1:
            case ButtonType.Girl2:
            case ButtonType.Girl3:
            case ButtonType.GirlLeader:
            case ButtonType.GirlGuest:
            case ButtonType.Girl4:
            case ButtonType.Girl5:
            case ButtonType.Girl6:
                return ButtonCategory.Girl;
            case ButtonType.MirrorBall:
                return ButtonCategory.MirrorBall;
            case ButtonType.LeftSkill:
            case ButtonType.RightSkill:
                return ButtonCategory.Skill;
            case ButtonType.Pause:
                return ButtonCategory.UI;
            default:
                return ButtonCategory.None;
            }
        }

        public ButtonBase GetButton(ButtonType buttonType)
        {
            ButtonBase button;
            // Leaves button null when the type is not registered.
            buttonDic_.TryGetValue(buttonType, out button);
            return button;
        }

        public GirlButton GetGirlButton(ButtonType buttonType)
        {
            // Null when the type is unregistered or its button is not a GirlButton.
            return GetButton(buttonType) as GirlButton;
        }

        public SkillButtonBase GetSkillButton(ButtonType buttonType)
        {
            return GetButton(buttonType) as SkillButtonBase;
        }

        public MirrorBallButtonBase GetMirrorBallButton()
        {
            return GetButton(ButtonType.MirrorBall) as MirrorBallButtonBase;
        }

        public List<GirlButton> GetGirlButtonList()
        {
            // Returns the live list, so changes by the caller affect this manager.
            return girlButtonList_;
        }

        /// <summary>入力位置(ワールド座標)が半径の内にあるボタン、なければ null</summary>
        public ButtonBase FindTouchButton(Vector2 worldPos)
        {
            // Among active buttons within their own radius, picks the nearest one. Squared
            // distances are compared against Radius_ squared; for example, with radius 0.5 a
            // squared distance of 0.2 is accepted and 0.3 is rejected. On a tie, the first button
            // found is kept.
            ButtonBase nearest = null;
            float nearestDistance = 0f;
            foreach (ButtonBase button in buttonDic_.Values)
            {
                if (!button.CachedGameObject_.activeInHierarchy)
                {
                    continue;
                }
                float distance = InGameUtility.CalcDistanceSquared(worldPos, button.CachedTransform_.position);
                if (distance > button.Radius_ * button.Radius_)
                {
                    continue;
                }
                if (nearest == null || distance < nearestDistance)
                {
                    nearest = button;
                    nearestDistance = distance;
                }
            }
            return nearest;
        }

        public Texture GetComboBorderTexRef(ComboBorder border)
        {
            Texture tex;
            comboBorderTexDic_.TryGetValue(border, out tex);
            return tex;
        }

        /// <summary>認識アップのアイコン (None なら null)</summary>
        public Sprite GetRecognizeUpSpriteRef(RecognizeUpType type)
        {
            if (type == RecognizeUpType.None)
            {
                return null;
            }
            Sprite sprite;
            // For example, a type with integer value 2 looks up recognize_up_icon2; if it is not
            // in the atlas, the method returns null.
            InGameManager_.SpriteAtlasDic_.TryGetValue(RecognizeUpSpriteName + (int)type, out sprite);
            return sprite;
        }

        /// <summary>カットインの優先度: 演出中は割り込めない、衣装スキルが女の子より優先</summary>
        public int GetCutInPriority(ButtonType buttonType)
        {
            // While any cut-in plays, every button gets the busy priority, so nothing outranks it.
            if (InGameManager_.DirectionManager_.IsPlayingCutIn())
            {
                return DirectionBusyPriority;
            }
            switch (GetButtonCategory(buttonType))
            {
            // Skill (2) outranks Girl (1); every other category gets the busy priority.
            case ButtonCategory.Skill: return 2;
            case ButtonCategory.Girl: return 1;
            default: return DirectionBusyPriority;
            }
        }

        /// <summary>女の子のお霊力の合計</summary>
        public int CalcGirlTotalIPower()
        {
            int total = 0;
            foreach (GirlButton girl in girlButtonList_)
            {
                // Empty slots, and slots with no card info, add nothing to the total.
                if (girl.InGameCardData_ != null && girl.InGameCardData_.CardInfo_ != null)
                {
                    total += girl.InGameCardData_.CardInfo_.StageLp;
                }
            }
            return total;
        }

        #endregion

        #region 更新

        /// <summary>近づくノーツや画面上のノーツのある女の子だけ表示する</summary>
        public void ExecUpdate(float deltaTime)
        {
            // Padded once up to MaxGirlLine and never shrunk; new entries start as Hide.
            while (fadeStateList_.Count < InGameUtility.MaxGirlLine)
            {
                fadeStateList_.Add(GirlButton.FadeState.Hide);
            }
            // The note manager fills the list's entries for each lane.
            InGameManager_.NoteManager_.CreateFadeList(fadeStateList_);
            foreach (GirlButton girl in girlButtonList_)
            {
                // The girl's ButtonType_ integer value serves as her lane index into the fade
                // list.
                girl.FadeState_ = fadeStateList_[(int)girl.ButtonType_];
                girl.ExecFade(deltaTime);
            }
            OnExecUpdate(deltaTime);
        }

        public void UpdateGirlButtonAlpha(float alpha)
        {
            foreach (GirlButton girl in girlButtonList_)
            {
                girl.UpdateAlpha(alpha);
            }
        }

        public void ChangeSkillButtonSpriteEnabled(bool isEnabled)
        {
            foreach (SkillButtonBase skill in skillButtonList_)
            {
                skill.ChangeSpriteEnabled(isEnabled);
            }
        }

        /// <summary>女の子とミラーボールを表示(true)・非表示</summary>
        public void ChangeGirlAndMirrorBallButtonView(bool isShow = true)
        {
            // Girls are shown or hidden by alpha only, while the mirror ball is activated or
            // deactivated.
            UpdateGirlButtonAlpha(isShow ? 1f : 0f);
            MirrorBallButtonBase mirrorBall = GetMirrorBallButton();
            if (mirrorBall != null)
            {
                mirrorBall.CachedGameObject_.SetActive(isShow);
            }
        }

        public void PlayAllButtonFadeTween(float alpha)
        {
            foreach (ButtonBase button in buttonDic_.Values)
            {
                button.PlayFadeTweener(alpha);
            }
        }

        #endregion

        #region スキル

        /// <summary>カードスキルの発動条件を数え、成功したらスキル開始</summary>
        public void DecreaseRemainTermValue(CardSkillTermType termType, float count)
        {
            // Counts of zero or below are ignored.
            if (count <= 0f)
            {
                return;
            }
            foreach (GirlButton girl in girlButtonList_)
            {
                InGameCardData card = girl.InGameCardData_;
                // Only girls whose trigger type matches and whose skill is not already running are
                // counted.
                if (card == null || card.NormalSkillTermId_ != (int)termType || girl.IsRunningSkill())
                {
                    continue;
                }
                // Success starts the skill, and Failure removes this girl's recognize-up entries;
                // any other state changes nothing.
                switch (card.DecreaseRemainTermValue(count))
                {
                case InGameCardData.TermState.Success:
                    StartSkill(girl);
                    break;
                case InGameCardData.TermState.Failure:
                    EndRecognizeUp(girl);
                    break;
                }
            }
        }

        public void DecreaseRemainTermValue(CardSkillTermType termType, decimal count)
        {
            // The decimal and int overloads only convert to float and defer to this overload.
            DecreaseRemainTermValue(termType, (float)count);
        }

        public void DecreaseRemainTermValue(CardSkillTermType termType, int count)
        {
            DecreaseRemainTermValue(termType, (float)count);
        }

        /// <summary>演奏スキルの発動条件を数え、使えるようになったらボタンを有効にする</summary>
        public void DecreaseRemainTermValue(BlowTermType termType, float count)
        {
            if (count <= 0f)
            {
                return;
            }
            foreach (SkillButtonBase skill in skillButtonList_)
            {
                InGameCostumeData costume = skill.InGameCostumeData_;
                if (costume == null || costume.BlowTermId_ != (int)termType)
                {
                    continue;
                }
                // Acts only when the count reports Enabled. With auto blow on, the blow runs at
                // once; otherwise it waits for the button.
                if (costume.DecreaseRemainTermValue(count) == InGameCostumeData.TermState.Enabled)
                {
                    OnBlowStart(skill);
                    if (DataManager.InGamePrepareData.IsAutoBlow_)
                    {
                        skill.ExecBlow();
                    }
                }
            }
        }

        public void DecreaseRemainTermValue(BlowTermType termType, decimal count)
        {
            DecreaseRemainTermValue(termType, (float)count);
        }

        public void DecreaseRemainTermValue(BlowTermType termType, int count)
        {
            DecreaseRemainTermValue(termType, (float)count);
        }

        /// <summary>カードスキルの効果時間(秒)を減らす</summary>
        public void DecreaseRemainEndValue(float deltaTime)
        {
            foreach (GirlButton girl in girlButtonList_)
            {
                if (girl.InGameCardData_ == null)
                {
                    continue;
                }
                // Girls with no card data are skipped. End removes this girl's recognize-up
                // entries before the end hook runs.
                if (girl.InGameCardData_.DecreaseRemainEndValue(deltaTime) == InGameCardData.EndState.End)
                {
                    EndRecognizeUp(girl);
                    OnSkillEnd(girl);
                }
            }
        }

        /// <summary>演奏スキルの効果を減らし、切れたら効果を外す</summary>
        public void DecreaseRemainEndValue(BlowEndType endType, float count)
        {
            foreach (SkillButtonBase skill in skillButtonList_)
            {
                InGameCostumeData costume = skill.InGameCostumeData_;
                // Only costumes whose end type matches are counted down.
                if (costume == null || costume.BlowEndId_ != (int)endType)
                {
                    continue;
                }
                if (costume.DecreaseRemainEndValue(count) == InGameCostumeData.EndState.End)
                {
                    EndBlow(skill);
                }
            }
        }

        /// <summary>カードスキル開始</summary>
        private void StartSkill(GirlButton girl)
        {
            InGameCardData card = girl.InGameCardData_;
            CardSkillType type = (CardSkillType)card.NormalSkillTypeId_;
            // Clears this girl's earlier recognize-up entries first, so one girl never holds two
            // entries across the types.
            EndRecognizeUp(girl);
            switch (type)
            {
            case CardSkillType.Heal:
                InGameManager_.RegisterOneFrameGameData(new OneFrameData(InGameManager_.GetSoundSec(), 0, (int)card.NormalSkillTypeValue_, false));
                break;
            case CardSkillType.RecognizeUpSmall:
            case CardSkillType.RecognizeUpMiddle:
            case CardSkillType.RecognizeUpLarge:
                // Every girl, the caster included, gets the caster's button type added under this
                // type, and then refreshes her texture.
                foreach (GirlButton target in girlButtonList_)
                {
                    target.AddList(type, girl.ButtonType_);
                    target.ChangeRecognizeUpTexture(target.GetCurrentRecognizeUpType());
                }
                break;
            }
            // For the three recognize-up types, the skill value also becomes the effect time; a
            // heal gets no end time here.
            if ((int)CardSkillType.RecognizeUpSmall <= card.NormalSkillTypeId_ && card.NormalSkillTypeId_ <= (int)CardSkillType.RecognizeUpLarge)
            {
                card.SetRemainEndValue((float)card.NormalSkillTypeValue_);
            }
            // Registered for every skill type, heal included.
            InGameManager_.RegisterOneFrameDirectionData(girl.ButtonType_);
            OnSkillStart(girl);
        }

        /// <summary>この女の子の認識アップを外す (効果時間の終わり、次の発動判定で)</summary>
        private void EndRecognizeUp(GirlButton girl)
        {
            // Tries all three recognize-up lists for every girl and refreshes the texture only
            // where something was removed.
            foreach (GirlButton target in girlButtonList_)
            {
                bool isRemoved = false;
                for (CardSkillType type = CardSkillType.RecognizeUpSmall; type <= CardSkillType.RecognizeUpLarge; ++type)
                {
                    // The non-short-circuit |= makes sure each list is tried, even after an
                    // earlier removal.
                    isRemoved |= target.GetList(type).Remove(girl.ButtonType_);
                }
                if (isRemoved)
                {
                    target.ChangeRecognizeUpTexture(target.GetCurrentRecognizeUpType());
                }
            }
        }

        /// <summary>演奏スキルの実行: 効果を女の子に付ける</summary>
        public void StartBlow(SkillButtonBase skill)
        {
            InGameCostumeData costume = skill.InGameCostumeData_;
            BlowType type = (BlowType)costume.BlowTypeId_;
            // Heal registers its value before the per-girl entries are added.
            if (type == BlowType.Heal)
            {
                InGameManager_.RegisterOneFrameGameData(new OneFrameData(InGameManager_.GetSoundSec(), 0, (int)costume.BlowTypeValue_, false));
            }
            foreach (GirlButton girl in girlButtonList_)
            {
                // The texture is refreshed only when AddList reports true.
                if (girl.AddList(type, skill.ButtonType_))
                {
                    girl.ChangeRecognizeUpTexture(girl.GetCurrentRecognizeUpType());
                }
            }
            InGameManager_.RegisterOneFrameDirectionData(skill.ButtonType_);
        }

        /// <summary>演奏スキルの終了: 効果を外し、発動条件を巻き戻す</summary>
        private void EndBlow(SkillButtonBase skill)
        {
            BlowType type = (BlowType)skill.InGameCostumeData_.BlowTypeId_;
            foreach (GirlButton girl in girlButtonList_)
            {
                // A blow type with no list returns null and is skipped.
                List<ButtonType> list = girl.GetList(type);
                if (list != null && list.Remove(skill.ButtonType_))
                {
                    girl.ChangeRecognizeUpTexture(girl.GetCurrentRecognizeUpType());
                }
            }
            // The trigger is reset, so the blow must be earned again before it can be used.
            skill.InGameCostumeData_.ResetRemainTermValue();
            OnBlowEnd(skill);
        }

        #endregion
    }
}
