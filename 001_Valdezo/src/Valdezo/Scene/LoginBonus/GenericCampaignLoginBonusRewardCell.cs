/*
 * Represents one reward cell. InitializeData fills its count, item image, day labels and gold
 * frame from one master row, and the parent display then drives the cell through PlayState and the
 * depth methods. Panel depths are captured in Awake, so UpDepthPanel and ResetDepthPanels work
 * from the starting values.
 */
using UnityEngine;
using System;
using Valdezo.Common;
using Valdezo.Debug;

namespace Valdezo.Scene.LoginBonus
{
    public class GenericCampaignLoginBonusRewardCell : MonoBehaviour
    {
        #region SerializeField

        [SerializeField] private UIPanel cellParentPanel_;
        [SerializeField] private UIPanel ribbonPanel_;
        [SerializeField] private UILabel  dayLabel_;
        [SerializeField] private UILabel  dayPopLabel_;
        [SerializeField] private UILabel  itemNum_;
        [SerializeField] private UITextureCacher itemImage_;
        [SerializeField] private UISprite goldFrame_;
        
        #endregion SerializeField
        
        /// <summary>
        /// The last state passed to PlayState, exposed read-only.
        /// </summary>
        private CellState currentState_;
        private Animator myAnimator_;
        
        /// <summary>
        /// Captured in Awake before any depth change, so a reset returns both panels to their
        /// starting depths.
        /// </summary>
        private int cellParentPanelInitDepth_;
        private int ribbonPanelInitDepth_;

        public CellState CurrentState_ { get { return currentState_; } }
        public Animator MyAnimator_
        {
            get
            {
                // Null参照対策。初期化が行われなかった場合はここで初期化。
                if ( myAnimator_ == null ) { myAnimator_ = GetComponent<Animator>(); }
                return myAnimator_;
            }
        }
        public MasterLoginbonusCp MasterLoginbonusCp_ { get; private set; }


        private void Awake()
        {
            cellParentPanelInitDepth_ = cellParentPanel_.depth;
            ribbonPanelInitDepth_     = ribbonPanel_.depth;
            // Only logs when no Animator is found on this object.
            if ( MyAnimator_ == null ) { Log.Debug( "rewardCell parent panel is null!" ); }
        }

        /// <summary>
        /// 報酬の贈り物に使う、画像、上部のラベルの数字などを置く。
        /// </summary>
        public void InitializeData( MasterLoginbonusCp master, string textureCacheKey )
        {
            // Stored so the parent display can compare the cell's Day against CaseParam.
            MasterLoginbonusCp_ = master;
            //報酬セルにあるラベルの数を配置
            SetItemHaveNum( master );
            // 報酬セル上に表示するアイコンを配置
            SetItemImage( master, textureCacheKey );
            // プレゼントの上部にある日付を配置
            SetDayNum( master );
            // ゴールド的なのがいっぱい付いてるやつに使うフレーム枠をセットする
            SetSpecialFlame( master );
        }

        private void SetItemHaveNum( MasterLoginbonusCp master )
        {
            // A null master shows "X0"; for example, Count 5 shows "X5".
            var num = master != null ? master.Count : 0;
            itemNum_.text = "X" + num;
        }

        private void SetItemImage( MasterLoginbonusCp master, string textureKey )
        {
            if ( master == null ) { return; }

            itemImage_.ContainerKey_ = textureKey;
            // The image is loaded by the master's Type and Id under the caller's container key.
            itemImage_.LoadTexture( master.Type.ToString(), master.Id.ToString() );
        }
        
        private void SetDayNum( MasterLoginbonusCp master )
        {
            var dayString = string.Empty;
            // Both day labels get the same text, which is empty for a null master.
            if ( master != null ) { dayString = string.Format( Localization.Get( "LoginBonus_All_DayFormat" ), master.Day ); }
            dayLabel_.text = dayString;
            dayPopLabel_.text = dayString;
        }

        private void SetSpecialFlame( MasterLoginbonusCp master )
        {
            //特別なフレームを付けたいやつか？
            bool isSpecialFlame = false;
            if ( master != null )
            {
                // Only Rare == 1 shows the gold frame; any other value, or a null master, hides
                // it.
                switch ( master.Rare )
                {
                    case 1:
                        isSpecialFlame = true;
                        break;
                    default:
                        isSpecialFlame = false;
                        break;
                }
            }
            goldFrame_.cachedGameObject.SetActive( isSpecialFlame );
        }


        public void PlayState( CellState state )
        {
            // The state is stored even for values with no case below; those change no animation.
            currentState_ = state;
            switch ( state )
            {
                case CellState.Reset:
                    MyAnimator_.SetBool( "isNext", false );
                    MyAnimator_.Play( "EventLoginBonusIconAnim_UsuallyItem" );
                    break;
                case CellState.HaveGotItem:
                    MyAnimator_.Play( "EventLoginBonusIconAnim_HaveGotItem" );
                    break;
                case CellState.GetItem:
                    MyAnimator_.SetBool( "isNext", false );
                    MyAnimator_.Play( "EventLoginBonusIconAnim_GetItem" );
                    break;
                // RecodeItem plays no clip; it only sets isNext to true, after GetItem set it to
                // false.
                case CellState.RecodeItem:
                    MyAnimator_.SetBool( "isNext", true );
                    break;
                case CellState.NextGetItem:
                    MyAnimator_.Play( "EventLoginBonusIconAnim_NextGet" );
                    break;
            }
        }

        public void UpDepthPanel( int upDepth )
        {
            // Depths are computed from the values stored in Awake, so repeated calls replace each
            // other rather than stack.
            upDepth += ribbonPanelInitDepth_;
            ribbonPanel_.depth    = ribbonPanelInitDepth_    + upDepth;
            cellParentPanel_.depth = cellParentPanelInitDepth_ + upDepth;
        }

        public void ResetDepthPanels()
        {
            // Returns both panels to the depths captured in Awake.
            ribbonPanel_.depth    = ribbonPanelInitDepth_;
            cellParentPanel_.depth = cellParentPanelInitDepth_;
        }
    }
}
