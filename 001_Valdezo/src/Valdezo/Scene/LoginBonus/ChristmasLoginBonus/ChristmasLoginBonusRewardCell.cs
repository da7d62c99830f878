/*
 * Shows one reward cell of the Christmas login bonus from a master row: a day label, an "X" count,
 * the item image, and a gold frame for rare rows. SetUpData fills these values. SetStateProcess
 * maps cell states to animator parameters and clips, returning true for the five states it handles
 * and false for any other.
 */
using System;
using UnityEngine;
using Valdezo;
using Valdezo.Common;
using Valdezo.Const;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus.ChristmasLoginBonus
{
    /// <summary>
    /// クリスマスログインボーナス セルクラス
    /// </summary>
    public class ChristmasLoginBonusRewardCell : LoginBonusRewardCellBase<MasterLoginbonusCp, ChristmasLoginBonusChildDisplay>
    {
        /// <summary>日付ラベル</summary>
        [SerializeField]
        private UILabel dayLabel_ = null;

        /// <summary>日付ポップ</summary>
        [SerializeField]
        private UILabel dayPopLabel_ = null;

        /// <summary>個数</summary>
        [SerializeField]
        private UILabel itemNum_ = null;

        /// <summary>アイテム画像</summary>
        [SerializeField]
        private UITextureCacher itemImage_ = null;

        /// <summary>
        /// Shown only when the row's Rare value is 1; SetSpecialFlame sets it.
        /// </summary>
        [SerializeField]
        private UISprite goldFrame_ = null;

        //--------------------------------------------------------------------------

        public override Vector3 InitCellScale_
        {
            // The display also resets each cell's localScale to one after parenting it to the
            // grid.
            get { return Vector3.one; }
        }

        //=========================================================================

        /// <summary>
        /// マスターデータから各値をセットする
        /// </summary>
        /// <param name="cellData">データ</param>
        protected override void SetUpData(MasterLoginbonusCp cellData, ChristmasLoginBonusChildDisplay display)
        {
            // 受取日付
            SetUpDayLabel(cellData);

            // 受取個数
            SetUpItemHaveNumData(cellData);

            // 画像データ
            SetUpItemImageData(cellData, display);

            //レア区分設定
            SetSpecialFlame(cellData);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// セルのアニメーション指定
        /// </summary>
        /// <param name="state">アニメーションタイプ</param>
        protected override bool SetStateProcess(CellState state)
        {
            // The display requests GetItem, RecodeItem, HaveGotItem and NextGetItem.
            switch(state)
            {
                case CellState.Reset:
                    // Clears both the IsNext bool and the IsGet integer before playing the reset
                    // clip, so the cell starts again from neutral parameters.
                    MyAnimator_.SetBool(LoginBonusConst.Animation_Christmas_Cell_IsNext, false);
                    MyAnimator_.SetInteger(LoginBonusConst.Animation_Christmas_Cell_IsGet, 0);
                    MyAnimator_.Play(LoginBonusConst.Animation_Christmas_Cell_Reset);
                    return true;

                case CellState.GetItem:// 受取待ち＋報酬受け取り
                    // IsNext is cleared here and set to true again in RecodeItem, so it is on only
                    // after today's cell reaches the record step in Transition04.
                    MyAnimator_.SetBool(LoginBonusConst.Animation_Christmas_Cell_IsNext, false);
                    MyAnimator_.Play(LoginBonusConst.Animation_Christmas_Cell_GetItem);
                    return true;

                case CellState.RecodeItem:// 受取待ち＋ロード

                    MyAnimator_.Play(LoginBonusConst.Animation_Christmas_Cell_RecodeItem);

                    MyAnimator_.SetBool(LoginBonusConst.Animation_Christmas_Cell_IsNext, true);
                    return true;

                case CellState.HaveGotItem:// 受取待ち＋受け取り済み
                    // Used for every earlier day on activation, and for today's cell in
                    // Transition05.
                    MyAnimator_.Play(LoginBonusConst.Animation_Christmas_Cell_HaveGotItem);
                    return true;

                case CellState.NextGetItem:// 次の受取待ち＋報酬受け取り
                    MyAnimator_.Play(LoginBonusConst.Animation_Christmas_Cell_NextGetItem);
                    return true;
            }
            return false;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 受取日付
        /// </summary>
        private void SetUpDayLabel(MasterLoginbonusCp master)
        {
            // A null row leaves both day labels empty. Otherwise Day fills {0} of the localized
            // day format, and both labels get the same text.
            string total = string.Empty;
            if(master != null)
            {
                total = string.Format(Localization.Get("LoginBonus_All_DayFormat"), master.Day);
            }

            // 受取日付
            dayLabel_.text = total;

            // 受取日付
            dayPopLabel_.text = total;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 受取個数
        /// </summary>
        private void SetUpItemHaveNumData(MasterLoginbonusCp master)
        {
            string total = string.Empty;

            if(master != null)
            {
                // A count of 3 shows as "X3"; a null row leaves the label empty.
                total = "X" + master.Count.ToString();
            }

            // 受取個数
            itemNum_.text = total;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// アイテム画像
        /// </summary>
        private void SetUpItemImageData(MasterLoginbonusCp master, ChristmasLoginBonusChildDisplay parentDisplay)
        {
            if(master == null || parentDisplay == null)
            {
                // Without a row or a parent display, the image object is hidden and nothing is
                // loaded.
                itemImage_.cachedGameObject.SetActive(false);
                return;
            }

            itemImage_.cachedGameObject.SetActive(true);

            // 獲得アイテム画像のロード
            itemImage_.ContainerKey_ = parentDisplay.TextureCacherContainerKey_;

            // The decimal strings of Type and Id form the image path, cached under the display's
            // shared container key.
            itemImage_.LoadTexture(master.Type.ToString(), master.Id.ToString());
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// 特殊枠
        /// </summary>
        private void SetSpecialFlame(MasterLoginbonusCp master)
        {
            bool isActivate = false;

            if(master != null)
            {
                // Rare 1 shows the frame. Rare 0, or any other value, leaves isActivate false and
                // hides it.
                switch(master.Rare)
                {
                    case 0:
                        isActivate = false;
                        break;
                    case 1:
                        isActivate = true;
                        break;
                }
            }
            goldFrame_.cachedGameObject.SetActive(isActivate);
        }

        //-------------------------------------------------------------------------

    }//end class ChristmasLoginBonusRewardCell
}
