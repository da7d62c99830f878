/*
 * Renders one cell of the deck selection strip: a number sprite for the deck, the lead card's
 * square image, and frames plus a black mask that show whether this deck is the target in
 * FormUnitScene.tempDeckData. SetUp applies states in a fixed order: the empty check first, then
 * the common card display, then either the target look or the reserve look. ScrollViewDeckSelect
 * later calls SetTargetCell, SetReserverCell, RefleshBlackMask and DeleteInfo to switch states
 * without rebuilding the cell.
 */
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.FormUnit.ScrollView
{
    public class ScrollRowDeckSelect : ScrollRowBase
    {
        /// <summary>
        /// The mask is 172 wide on an empty cell and 176 wide on a card cell; both use a height of
        /// 170.
        /// </summary>
        private const int emptyMaskWidth = 172;
        private const int reserverMaskWidth = 176;
        private const int maskHeight = 170;

        /// <summary>
        /// X positions for the number sprite: deck index 9, shown as number 10, uses 48, and every
        /// other index uses 56.
        /// </summary>
        private const int NumberTenPosX = 48;
        private const int OtherNumberPosX = 56;

        [SerializeField]
        private UITextureCacher leadGirlSquareIcon_;

        [SerializeField]
        private UISprite onFrame_;

        [SerializeField]
        private UISprite offFrame_;

        [SerializeField]
        private UISprite deckIndexSprite_;

        [SerializeField]
        private UISprite blackMask_;

        [SerializeField]
        private GameObject overWrapMyUnit_;

        [SerializeField]
        private GameObject emptyFrame_;

        [SerializeField]
        private int deckIndex_;

        public int DeckIndex { get { return deckIndex_; } }

        // 編成しているカード
        [SerializeField]
        private PlayerCardInfo playerCardInfo_;

        // セットしているカードの情報、空であればnullを入れる.
        public PlayerCardInfo PlayerCardInfo_
        {
            get { return playerCardInfo_; }
        }

        /// <summary>
        /// Only logs an error when the icon reference is missing. OnValidate calls it in the editor
        /// while not playing and while the object is active.
        /// </summary>
        private bool Valid()
        {
            if (leadGirlSquareIcon_ == null)
            {
                Debug.Log.Error("ScrollRowDeckSelect, icon does not set.");
                return false;
            }

            return true;
        }

        void OnValidate()
        {
            if (! Application.isPlaying && NGUITools.GetActive(this))
                Valid();
        }

        private bool CheckCurrent()
        {
            if (FormUnitScene.tempDeckData.TargetDeckIndex_ == deckIndex_)
            {
                return true;
            }
            return false;
        }

        private void SetNumberSprite()
        {
            // Sprite names are one-based: deckIndex_ 0 selects Unit_MyUnitNum1.
            string targetSpriteName = string.Format("Unit_MyUnitNum{0}", deckIndex_+1);
            deckIndexSprite_.spriteName = targetSpriteName;

            // The sprite is resized to its pixel size before it is repositioned, and only x is
            // changed; y and z keep their current values.
            deckIndexSprite_.MakePixelPerfect();

            var pos = deckIndexSprite_.cachedTransform.localPosition;
            var fix = new Vector3( pos.x, deckIndexSprite_.cachedTransform.localPosition.y,
                deckIndexSprite_.cachedTransform.localPosition.z );

            if (deckIndex_ == 9)
            {
                deckIndexSprite_.cachedTransform.localPosition = new Vector3(NumberTenPosX, fix.y, fix.z);
            }
            else
            {
                deckIndexSprite_.cachedTransform.localPosition = new Vector3(OtherNumberPosX, fix.y, fix.z);
            }

        }

        /// <summary>
        /// When no card is set, returns true and shows the empty frame, hiding both frames, the
        /// icon and the overlay; the mask appears, at empty width, only on the target deck's cell.
        /// </summary>
        private bool SetEmpty()
        {
            if (playerCardInfo_ == null)
            {
                emptyFrame_.gameObject.SetActive(true);
                onFrame_.gameObject.SetActive(false);
                offFrame_.gameObject.SetActive(false);
                leadGirlSquareIcon_.gameObject.SetActive(false);
                overWrapMyUnit_.gameObject.SetActive(false);

                if (CheckCurrent())
                {
                    blackMask_.gameObject.SetActive(true);

                    Vector3 fix = blackMask_.cachedTransform.localPosition;

                    // SetRect also sets the widget's position, so the position saved before the
                    // call is restored afterwards.
                    blackMask_.SetRect(0, 0, emptyMaskWidth, maskHeight);
                    blackMask_.cachedTransform.localPosition = fix;
                }
                else
                {
                    blackMask_.gameObject.SetActive(false);
                }

                return true;
            }

            return false;
        }

        private void SetGirlTexture()
        {
            leadGirlSquareIcon_.gameObject.SetActive(true);
            // The master card id is turned into a string and used as the texture key.
            string idString = string.Empty + playerCardInfo_.MasterCard.Card_id;
            leadGirlSquareIcon_.LoadTexture(idString);
        }

        // 指定時、切替時にもどちらの条件でも表示する項目立ち絵フレームと顔アイコン
        private void SetCommon()
        {
            // テクスチャ表示
            SetGirlTexture();

            emptyFrame_.gameObject.SetActive(false);
            overWrapMyUnit_.gameObject.SetActive(true);
        }

        private void SetOnFrame()
        {
            onFrame_.gameObject.SetActive(true);
            // The tint comes from the card's Category through ValdezoColor.
            onFrame_.color = ValdezoColor.GetThinColorByValdezoAttribute(playerCardInfo_.MasterCard.Category);
        }

        private void SetOffFrame()
        {
            offFrame_.gameObject.SetActive(true);

            string spriteTypeName = "Unit_MyUnitOffFrame";

            // A color name is appended for each attribute; a Category outside the five listed
            // values leaves the base name Unit_MyUnitOffFrame.
            switch ((ValdezoAttribute)playerCardInfo_.MasterCard.Category)
            {
                case ValdezoAttribute.Pink:
                    spriteTypeName += "Pink";
                    break;
                case ValdezoAttribute.Orange:
                    spriteTypeName += "Orange";
                    break;
                case ValdezoAttribute.Yellow:
                    spriteTypeName += "Yellow";
                    break;
                case ValdezoAttribute.Green:
                    spriteTypeName += "Green";
                    break;
                case ValdezoAttribute.Blue:
                    spriteTypeName += "Blue";
                    break;
            }

            offFrame_.spriteName = spriteTypeName;
        }

        /// <summary>
        /// When this cell is the target, shows the on frame and the card-width mask and returns
        /// true; otherwise it changes nothing and returns false.
        /// </summary>
        private bool SetTarget()
        {
            if (CheckCurrent())
            {
                SetOnFrame();
                blackMask_.gameObject.SetActive(true);

                Vector3 fix = blackMask_.cachedTransform.localPosition;

                blackMask_.SetRect(0, 0, reserverMaskWidth, maskHeight);
                blackMask_.cachedTransform.localPosition = fix;

                return true;
            }
            return false;
        }

        private void SetReserver()
        {
            blackMask_.gameObject.SetActive(false);
            SetOffFrame();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">PlayerCardInfo. もしカールの位置にカードがなければ、Null</param>
        public void SetUp(int deckIndex, PlayerCardInfo info)
        {
            // Both fields are set before any display step, because CheckCurrent reads deckIndex_
            // and SetEmpty reads playerCardInfo_.
            playerCardInfo_ = info;
            deckIndex_ = deckIndex;
            SetNumberSprite();

            // 空かどうかみる
            if (SetEmpty())
            {
                return;
            }

            // 共通表示を行う
            SetCommon();

            // 選択中のセルの表示を行う
            if (SetTarget())
            {
                return;
            }

            // 予備セルの表示を行う
            SetReserver();
        }

        /// <summary>
        /// 右のセルに移動して、ターゲット状態へ移行する
        /// </summary>
        public void RefleshBlackMask()
        {
            if (CheckCurrent())
            {
                blackMask_.gameObject.SetActive(true);

                Vector3 fix = blackMask_.cachedTransform.localPosition;

                // The mask width follows the cell's contents: 172 when empty, 176 when a card is
                // set.
                blackMask_.SetRect(0, 0, playerCardInfo_ == null ? emptyMaskWidth : reserverMaskWidth, maskHeight);
                blackMask_.cachedTransform.localPosition = fix;
            }
            else
            {
                blackMask_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// リザーブからターゲット状態へ移行する
        /// </summary>
        public void SetTargetCell()
        {
            if (SetEmpty())
            {
                return;
            }

            SetCommon();
            SetTarget();
            // SetTarget does not hide the off frame, so it is hidden here when a cell moves from
            // reserve to target.
            offFrame_.gameObject.SetActive(false);
        }

        public void SetReserverCell()
        {
            blackMask_.gameObject.SetActive(false);

            // An empty cell keeps its empty frame; only cells holding a card switch from the on
            // frame to the off frame.
            if(PlayerCardInfo_ != null)
            {
                SetOffFrame();
                onFrame_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 情報を削除する
        /// </summary>
        public void DeleteInfo()
        {
            playerCardInfo_ = null;
            SetEmpty();
        }
    }
}
