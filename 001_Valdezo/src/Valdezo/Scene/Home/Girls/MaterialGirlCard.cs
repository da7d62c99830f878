/*
 * Shows a player card's texture with optional support or evolve marks, and passes taps, long taps
 * and swipes on to callbacks given in SetCard. SetCard has to run first: it stores
 * PlayerCardInfo_, which CheckSupportGirl reads, and sets isSupport_, which UpdateSupportIcon
 * checks before doing anything. Each call resets every mark before applying the new flags, so a
 * reused card never keeps the previous card's marks. On destroy it clears the texture cache under
 * a constant key shared by every instance.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI;
using System;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
    /// <summary>
    /// GirlsMaterialCard クラス
    /// </summary>
    public class MaterialGirlCard : UiTouchForSwipe
    {
        /// <summary>テクスチャキャシュのキー用定数</summary>
        private const string MaterialGirlCard_ = "MaterialGirlCard";

        /// <summary>カードのテクスチャ</summary>
        [SerializeField]
        private UITextureCacher girlTexture_ = null;

        /// <summary>サポートマーク</summary>
        [SerializeField]
        private UISprite supportSprite_ = null;

        /// <summary>進化フレーム</summary>
        [SerializeField]
        private UISprite evolveFrameSprite_ = null;

        /// <summary>進化マークのラベル</summary>
        [SerializeField]
        private UILabel evolveLabel_ = null;

        /// <summary>リボンのアニメーション親コンテナ</summary>
        [SerializeField]
        private GameObject ribbonAnimationContainer_ = null;

        /// <summary>選択時のリフレクションアニメーション</summary>
        [SerializeField]
        private UISpriteAnimationEx reflectionAnim_ = null;

        /// <summary>Whether this girl suported or not flag</summary>
        private bool isSupport_ = false;

        /// <summary> Action when when card tap </summary>
        private Action<MaterialGirlCard> tapAction_;

        /// <summary> Action when when card long tap</summary>
        private Action<MaterialGirlCard> longTapAction_;

        /// <summary> Action when when card swipe</summary>
        private Action<MaterialGirlCard> swipeAction_;

        /// <summary> Info of when girl card </summary>
        public PlayerCardInfo PlayerCardInfo_ { get; set; }

        /// <summary>カードのテクスチャ</summary>
        public UITextureCacher GirlTexture_
        {
            get
            {
                // The texture is exposed so that other displays can anchor to it;
                // LessonResultDisplay anchors its subtitle marquee here.
                return this.girlTexture_;
            }
        }

        /// <summary>
        /// Sets the card.
        /// </summary>
        /// <param name="card">PlayerCardInfo</param>
        /// <param name="isSupport">サポートフラグ</param>
        /// <param name="isEvolve">進化フレームとリボンの設定</param>
        /// <param name="tapAction">Action when when card tap </param>
        /// <param name="longTapAction">タップしたときの情報表示用</param>
        /// <param name="swipeAction">サポートキャラ移動用</param>
        /// <param name="isReflectionAnim">リフレクションアニメーションフラグ</param>
        public void SetCard(
            PlayerCardInfo card,
            bool isSupport = false,
            bool isEvolve = false,
            Action<MaterialGirlCard> tapAction = null,
            Action<MaterialGirlCard> longTapAction = null,
            Action<MaterialGirlCard> swipeAction = null,
            bool isReflectionAnim = false)
        {
            // The card is stored before the null check, so a null card leaves PlayerCardInfo_ null
            // while the callbacks and marks keep their earlier state.
            this.PlayerCardInfo_ = card;

            if (this.PlayerCardInfo_ == null)
            {
                Log.Error("ChangeGirlTexture:No PlayerCardInfo was found");
                return;
            }

            // The callbacks are replaced on every call, and passing null clears the matching
            // callback.
            this.tapAction_ = tapAction;
            this.longTapAction_ = longTapAction;
            this.swipeAction_ = swipeAction;

            // 各マークの初期化
            this.isSupport_ = false;
            // The marks are hidden again before the flags below are applied, which is what keeps a
            // reused card clean.
            this.supportSprite_.gameObject.SetActive(false);
            this.evolveFrameSprite_.gameObject.SetActive(false);
            this.evolveLabel_.gameObject.SetActive(false);

            // The texture is looked up by the card's CardId as a string.
            this.girlTexture_.LoadTexture(this.PlayerCardInfo_.CardInfo.CardId.ToString());

            this.ribbonAnimationContainer_.SetActive(false);

            // サポートアイコン表示
            if (isSupport)
            {
                // Support takes precedence over evolve when both flags are set. The support mark
                // appears only if this card is the player's lead card.
                this.isSupport_ = isSupport;
                if (this.CheckSupportGirl() == true)
                {
                    this.supportSprite_.gameObject.SetActive(true);
                }
            }
            else if (isEvolve)
            {
                this.evolveFrameSprite_.gameObject.SetActive(true);
                this.evolveLabel_.gameObject.SetActive(true);
                string evolveLabel = Localization.Get("GirlsAdvanseEvolveLabel");
                // The "%d" placeholder in the localized text is replaced with the card's
                // Evolve_level.
                evolveLabel = evolveLabel.Replace("%d", card.MasterCard.Evolve_level.ToString());
                this.evolveLabel_.text = evolveLabel;
                this.ribbonAnimationContainer_.SetActive(true);
            }

            // The reflection needs both the flag and a rarity of 5 or more, so a rarity 4 card
            // stays plain even with the flag set.
            if (isReflectionAnim && 5 <= card.MasterCard.Rarity)
            {
                this.reflectionAnim_.gameObject.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                this.reflectionAnim_.gameObject.GetComponent<UISprite>().enabled = false;
            }
        }

        /// <summary>
        /// デプスのセット
        /// </summary>
        /// <param name="baseDepth">土台の基準デプス</param>
        public void SetDepth(int baseDepth = 20)
        {
            // Each part sits one depth above the one before, so the marks draw over the texture;
            // the default of 20 gives depths 21 to 24.
            this.girlTexture_.depth = baseDepth + 1;
            this.supportSprite_.depth = baseDepth + 2;
            this.evolveFrameSprite_.depth = baseDepth + 3;
            this.evolveLabel_.depth = baseDepth + 4;
        }

        /// <summary>
        /// 対象キャラのサポート化チェックを行う
        /// </summary>
        public void UpdateSupportIcon()
        {
            // サポートマークが表示されていない時、更新しない
            if (this.isSupport_ == false)
            {
                // Cards set up without the support flag never show the mark, even when they are
                // the lead card.
                return;
            }

            // This re-runs the lead-card check, so the mark can follow a change of the lead card
            // without calling SetCard again.
            if (this.CheckSupportGirl() == true)
            {
                this.supportSprite_.gameObject.SetActive(true);
            }
            else
            {
                this.supportSprite_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 対象キャラがサポートキャラかどうかのチェック
        /// </summary>
        /// <returns>サポートキャラかどうか</returns>
        private bool CheckSupportGirl()
        {
            // A card counts as support only when its PlayerCardId equals the player's
            // LeadPlayerCardId.
            if (this.PlayerCardInfo_.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// カードタップのアクション
        /// </summary>
        public void OnClick()
        {
            // Each handler forwards the card itself to its callback and does nothing when that
            // callback is null.
            if (this.tapAction_ != null)
            {
                this.tapAction_(this);
            }
        }

        /// <summary>
        /// long Click
        /// </summary>
        public void OnLongClick()
        {
            if (this.longTapAction_ != null)
            {
                this.longTapAction_(this);
            }
        }

        /// <summary>
        /// OnSwipe
        /// </summary>
        public void OnSwipe()
        {
            if (this.swipeAction_ != null)
            {
                this.swipeAction_(this);
            }
        }

        /// <summary>
        /// 破棄時
        /// </summary>
        void OnDestroy()
        {
            // Every instance passes the same constant key to ClearByKey, so destroying any one
            // card clears the cache entries for that shared key.
            TextureCacher.ClearByKey(MaterialGirlCard_);
        }
    }
}
