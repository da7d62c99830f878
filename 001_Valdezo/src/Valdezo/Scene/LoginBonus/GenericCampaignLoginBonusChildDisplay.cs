/*
 * Drives a campaign login bonus screen. InitializeData lays out one reward cell per master row for
 * the case id, sorted by day and placed from a position table keyed by the row count, and picks
 * today's and tomorrow's cells from CaseParam. OnActivateStart waits for background 4;
 * OnActivateComplete then marks earlier days as collected and arms Transition01. The steps run
 * Transition01 (which starts the avatar script), then Transition02 when the avatar motion starts,
 * then Transition03, Transition04, an optional Transition05 and finally TransitionEnd. Each step
 * is handed on through InvokeAction and/or Modal_.Activate, and from Transition01 on each is
 * guarded by a flag so it runs once. Finished is reached from TransitionEnd once the avatar script
 * has ended, or from the close button.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.CharacterInfo;
using Valdezo.Common;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.EventScript.Command;
using Valdezo.AvatarRenderTexture;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{
    public class GenericCampaignLoginBonusChildDisplay : LoginBonusChildDisplayBase
    {
        #region SerializeField

        [SerializeField] private UITextureCacher titleImage_;
        [SerializeField] private UITextureCacher onePointIcon_;
        [SerializeField] private UILabel avatarCatchCopyLabel_;
        [SerializeField] private UILabel avatarNameLabel_;
        [SerializeField] private UILabel avatarNameRubyLabel_;
        [SerializeField] private LoginBonusController.LabelOnSpriteObject rewardGotLabel_;
        [SerializeField] private GenericCampaignLoginBonusRewardCell cellPrefab_;
        [SerializeField] private Transform cellsParent_;
        [SerializeField] private UIButton closeButton_;

        #endregion SerializeField
        
        /// <summary>
        /// Filled by InitializeData in day order; OnActivateComplete walks it to mark past days.
        /// </summary>
        private List<GenericCampaignLoginBonusRewardCell> mainCellList_ = new List<GenericCampaignLoginBonusRewardCell>();
        private Animator parentAnimator_;

        /// <summary>
        /// The master row whose Day equals CaseParam. It stays null if no row matches, and the
        /// title, icon, avatar labels and avatar script then do nothing with it.
        /// </summary>
        private MasterLoginbonusCp currentMasterData_;
        /// <summary>
        /// Set together with currentMasterData_. tomorrowRewardCell_ is the cell whose Day equals
        /// CaseParam + 1; it stays null on the last day or when that day has no row.
        /// </summary>
        private GenericCampaignLoginBonusRewardCell todayRewardCell_;
        private GenericCampaignLoginBonusRewardCell tomorrowRewardCell_;
        
        //不正な二重処理防止フラグ
        private bool isExecCloseButtonDelegateMethod_;
        /// <summary>
        /// Set by the avatar script's start notification; the close button is ignored from
        /// Transition01 until this becomes true.
        /// </summary>
        private bool isAvatarMotionStarted_;
        /// <summary>
        /// Set when the avatar script finishes; TransitionEnd only calls Finished once this is
        /// true.
        /// </summary>
        private bool isAvatarMotionEnded_;
        /// <summary>
        /// Transition03 and Transition04 can each be triggered by both InvokeAction and
        /// Modal_.Activate. These flags turn the second trigger into a no-op.
        /// </summary>
        private bool isExecTransition01_;
	    private bool isExecTransition03_;
	    private bool isExecTransition04_;
	    private bool isExecTransition05_;

	    private Animator ParentAnimator_
        {
            get
            {
                // Null参照対策。初期化が行われなかった場合はここで初期化。
                if ( parentAnimator_ == null )
                {
                    // Looked up lazily so the Animator is available even if this getter runs
                    // before any other initialisation.
                    parentAnimator_ = GetComponent<Animator>();
                }
                return parentAnimator_;
            }
        }

        protected override string TextureCacherContainerKey_
        {
            // The container key shared by the title, the one-point icon and every cell's item
            // image.
            get { return "Cp3rdAnnivLoginBonus"; }
        }
        
        
        #region BaseClass Methods

        protected override void OnAwake()
        {
        }


        public override void AddButtonDelagete()
        {
            // EventDelegate.Set replaces any earlier handlers on the button rather than adding
            // another.
            EventDelegate.Set( closeButton_.onClick, CloseButtonDelegateMethod );
        }

        public override void InitializeData( LoginBonusController loginBonusController, LoginBonusInfo loginBonusInfo )
        {
            base.InitializeData( loginBonusController, loginBonusInfo );
            
            //とりあえず全部隠しておく
	        SetActiveGotItemLabel( null );

            // The label is hidden before this null check, so it starts hidden even when setup
            // stops early.
            if ( loginBonusInfo == null )
            {
                Log.Error( "loginBonusInfo is null." );
                return;
            }

            //マスターの取得。
            var masterLoginBonusList = FindData.GetMasterLoginbonusCpList( loginBonusInfo.CaseId );
            // A missing or empty master list stops setup with no cells, so today's and tomorrow's
            // cells stay null for the later steps.
            if ( masterLoginBonusList == null || masterLoginBonusList.Count <= 0 )
            {
                Log.Error( "Not MasterData" );
                return;
            }

            //日付順に並び変え
            masterLoginBonusList.Sort( ( a, b ) => a.Day - b.Day );
            
            //全部報酬セルのポジション保管配列
            var posArrayDictionary = LoginBonusRewardCellPositionConst.GenericCampaignRewardCellDic_;
            // The layout table is keyed by the row count; for example, 7 rows need a 7-position
            // entry, otherwise no cells are built.
            if ( !posArrayDictionary.ContainsKey( masterLoginBonusList.Count ) )
            {
                Log.Error( "報酬セル数で位置保管配列を検索したが、見つからない" );
                return;
            }
            // Positions are sorted by Count_ so that the i-th position pairs with the i-th day
            // after the day sort.
            var cellPosArray = Utility.Utility.CloneList( posArrayDictionary[ masterLoginBonusList.Count ] );
            //日付順に並び変え
            cellPosArray.Sort( ( a, b ) => a.Count_ - b.Count_ );
            
            mainCellList_ = new List<GenericCampaignLoginBonusRewardCell>();
            // The bounds check means rows beyond the available positions get no cell.
            for ( int i = 0; i < masterLoginBonusList.Count; i++ )
            {
                //セルプレハブを配置していく
                if ( i >= 0 && i < cellPosArray.Count )
                {
                    var transData = cellPosArray[ i ];
                    // Each cell is parented under cellsParent_ before its scale and position are
                    // set, so those values are relative to that parent.
                    var cell = Instantiate( cellPrefab_, Vector3.zero, Quaternion.identity ) as GenericCampaignLoginBonusRewardCell;
                    cell.transform.parent = cellsParent_;
                    cell.transform.localScale = transData.Scale_;
                    cell.transform.localPosition = transData.Position_;
                    cell.InitializeData( masterLoginBonusList[ i ], TextureCacherContainerKey_ );
                    mainCellList_.Add( cell );

                    //今日のやつか、または明日のやつか、検索
                    if ( loginBonusInfo.CaseParam == masterLoginBonusList[ i ].Day )
                    {
                        // For example, CaseParam 3 makes the Day 3 cell today's cell and, below,
                        // the Day 4 cell tomorrow's cell.
                        todayRewardCell_ = cell;
                        currentMasterData_ = masterLoginBonusList[ i ];
                    }
                    if ( loginBonusInfo.CaseParam + 1 == masterLoginBonusList[ i ].Day )
                    {
                        tomorrowRewardCell_ = cell;
                    }
                }
            }

            //タイトルやワンポインの画像を、今日のマスター情報から探して配置
            SetTitle( currentMasterData_ );
            SetOnePointIcon( currentMasterData_ );
            SetAvatarInfoLabels( currentMasterData_ );
        }

        /// <summary>
        /// タイトルテクスチャをセットする。
        /// </summary>
        /// <param name="master"></param>
        private void SetTitle( MasterLoginbonusCp master )
        {
            // A null master leaves the texture untouched. The title and the one-point icon both
            // load by Campaign_id under the shared container key.
            if ( master == null ) { return; }
            titleImage_.ContainerKey_ = TextureCacherContainerKey_;
            titleImage_.LoadTexture( master.Campaign_id.ToString() );
        }

        /// <summary>
        /// ワンポイント画像をセットする
        /// </summary>
        /// <param name="master"></param>
        private void SetOnePointIcon( MasterLoginbonusCp master )
        {
            if ( master == null ) { return; }
            onePointIcon_.ContainerKey_ = TextureCacherContainerKey_;
            onePointIcon_.LoadTexture( master.Campaign_id.ToString() );
        }

        /// <summary>
        /// アバターの情報ラベルをセットする。マスターから検索したものをセットする。
        /// </summary>
        /// <param name="master"></param>
        private void SetAvatarInfoLabels( MasterLoginbonusCp master )
        {
            if ( master == null ) { return; }
            var avatarData = FindData.GetMasterCharacter( master.Character_id );
            if ( avatarData == null ) { return; }
            var charInfoDic = new CharacterInfoDictionary();
            // The catch-copy label is the grade text, a space, then the short catch copy; the ruby
            // label is always cleared.
            avatarCatchCopyLabel_.text  = charInfoDic.GetCharacterGrade( avatarData.Character_grade_id ) + " " + avatarData.Catch_copy_short;
            avatarNameLabel_.text       = avatarData.Character_name;
            avatarNameRubyLabel_.text   = string.Empty;
        }

        private void CloseButtonDelegateMethod()
        {
            // Closing is refused after Transition01 starts and before the avatar motion begins,
            // after Finished, or on a second press. On success, pending invokes are cancelled
            // before Finished runs.
            if ( isExecTransition01_ && !isAvatarMotionStarted_ ) { return; }
            if ( IsFinished_ ) { return; }
	        if ( isExecCloseButtonDelegateMethod_ ) { return; }
            isExecCloseButtonDelegateMethod_ = true;

            Modal_.Activate( null, 0f );
            CancelInvokeAction();
            Finished();
        }

        public override IEnumerator OnActivateStart()
        {
            bool backGroundLoaded = false;
            // Yields one frame at a time until the load callback for background 4 fires, so this
            // coroutine only ends once the background is ready.
            CommonUIManager.Instance_.Background_.SetById( 4, () => { backGroundLoaded = true; }, true );
            while ( !backGroundLoaded ) { yield return null; }

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            if ( IsFinished_ ) { yield break; }

            foreach ( var cell in mainCellList_ )
            {
                // Days before CaseParam are shown as already collected; for example, CaseParam 3
                // marks days 1 and 2 and leaves today's cell for Transition02.
                if ( LoginBonusInfo_.CaseParam > cell.MasterLoginbonusCp_.Day )
                {
                    cell.PlayState( CellState.HaveGotItem );
                }
            }

            ParentAnimator_.Play( "EventLoginBonus_Pouse" );
            // isNext is set to 1 here and to 2 in Transition01.
            ParentAnimator_.SetInteger( "isNext", 1 );
            Modal_.Activate( Transition01, 0.5f );

            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Releases the avatar shown by the login-bonus script and stops any playing voice.
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject();
            MainSoundManager.Instance_.StopVoice();
            yield break;
        }

        /// <summary>
        /// ログインボーナス用のスクリプトを使用して、アバターを表示する。
        /// </summary>
        private void StartAvatarScript( MasterLoginbonusCp master, Action motionStart, Action motionEnd )
        {
            if ( IsFinished_ ) { return; }

            // With a master row, the marquee and bust-up camera are set up, motionStart is
            // registered as the avatar display start notification, and the script's completion
            // runs motionEnd. Without one, both callbacks run at once so the transition chain
            // still moves on.
            if ( master != null )
            {
                //メッセージウィンドウを、アバター立ち絵画面の方に重ねて表示するのに使う。
                CommonUIManager.Instance_.Marquee_.setMarqueeText(
                    new[] { string.Empty },
                    new Vector4( 1056, 886, 864, 106 ),
                    new Vector3( 0.75f, 0.4f, 1f ),
                    188, 656,
                    Marquee.textType.Marquee,
                    Marquee.textAline.Left,
                    Marquee.actionType.FadeIn,
                    10,
                    10,
                    34
                );

                //アバターの立ち絵を表示するのに使う設定
                ScriptCharacter.Instance.SetAvatarTextureHorizontalOffset( 520 );
                ScriptCharacter.Instance.CmrType = ScriptCharacter.CameraType.BustUp;
                // 立ち絵モーション開始の通知をセット。
                AvatarDisplayOn.SetStartNotification( motionStart );

                EventManager2.Instance.StartScript( EventManager2.EventType.LoginBonus, -1, master.Script_id, () => { Utility.Utility.ExecuteAction( motionEnd ); } );
            }
            else
            {
                //返して貰える条件がおかしいので、強制的に返す。
                Utility.Utility.ExecuteAction( motionStart );
                Utility.Utility.ExecuteAction( motionEnd );
            }
        }


        #endregion BaseClass Methods

        
        //--------------------------------------------------
        private void Transition01()
        {
            if ( IsFinished_ ) { return; }

	        if ( isExecTransition01_ ) { return; }
            isExecTransition01_ = true;
            // Transition02 is not scheduled here; it runs from the avatar script's motion-start
            // callback.
            CancelInvokeAction();

            Modal_.Activate( null, 0f );
            ParentAnimator_.SetInteger( "isNext", 2 );

            //アバター引き始まるぜ
            StartAvatarScript( currentMasterData_, () =>
            {
                isAvatarMotionStarted_ = true;
                Transition02();
            }, () =>
            {
                isAvatarMotionEnded_ = true;
            } );
        }

        private void Transition02()
        {
            if ( IsFinished_ ) { return; }
            
            // todayRewardCell_ is null when no master row matches CaseParam; the screen then
            // goes straight to the end step.
            if ( todayRewardCell_ == null )
            {
                // A 0.1f hand-off straight to TransitionEnd, which still waits for
                // isAvatarMotionEnded_.
                Modal_.Activate( TransitionEnd, 0.1f );
                return;
            }
            todayRewardCell_.UpDepthPanel( 1 );
            todayRewardCell_.PlayState( CellState.GetItem );
            // Transition03 is armed two ways: a 2-second InvokeAction and Modal_.Activate with
            // 0.5f. Whichever comes first runs it, and its flag blocks the other.
            InvokeAction( Transition03, 2f );
            Modal_.Activate( Transition03, 0.5f );
        }

        private void Transition03()
        {
            if ( IsFinished_ ) { return; }
	        if ( isExecTransition03_ ) { return; }
            isExecTransition03_ = true;
            CancelInvokeAction();

            Modal_.Activate( null, 0f );
            // todayRewardCell_ is not null here, because Transition02 only arms this step after
            // its null check.
            todayRewardCell_.PlayState( CellState.RecodeItem );

            //報酬の獲得済みラベルを表示する
            SetActiveGotItemLabel( currentMasterData_ );
            // Same two-way arming as Transition02, but with a 3-second InvokeAction.
            InvokeAction( Transition04, 3f );
            Modal_.Activate( Transition04, 0.5f );
        }

        private void Transition04()
        {
            if ( IsFinished_ ) { return; }
	        if ( isExecTransition04_ ) { return; }
            isExecTransition04_ = true;
            CancelInvokeAction();

            Modal_.Activate( null, 0f );
            // Today's cell moves to the collected state before tomorrow's cell is highlighted.
            todayRewardCell_.PlayState( CellState.HaveGotItem );

            //明日のセルが実装されていない場合は、ここで終わる
            if ( tomorrowRewardCell_ == null )
            {
                Modal_.Activate( TransitionEnd, 0.1f );
            }
            //明日のセルがあったら、それを「次引けるもの」にして、強調して終了
            else
            {
                // Tomorrow's cell is raised by 3, against 1 for today's cell in Transition02.
                tomorrowRewardCell_.UpDepthPanel( 3 );
                tomorrowRewardCell_.PlayState( CellState.NextGetItem );
                InvokeAction( Transition05, 3f );
                Modal_.Activate( Transition05, 0.5f );
            }
        }

        private void Transition05()
        {
            if ( IsFinished_ ) { return; }
	        if ( isExecTransition05_ ) { return; }
            isExecTransition05_ = true;
            CancelInvokeAction();

            Modal_.Activate( null, 0f );
            // Only hands on to TransitionEnd after 0.5f.
            Modal_.Activate( TransitionEnd, 0.5f );
        }

        private void TransitionEnd()
        {
            if ( IsFinished_ ) { return; }

            //アバタースクリプトが終了していれば終了
            if ( isAvatarMotionEnded_ )
            {
                // If the avatar script is still running, nothing happens here; motionEnd only sets
                // the flag and does not call this method again.
                Finished();
            }
        }


        /// <summary>
        /// 報酬の獲得済みラベルの表示を切り替える
        /// </summary>
        /// <param name="master"></param>
        private void SetActiveGotItemLabel( MasterLoginbonusCp master )
        {
            if ( IsFinished_ ) { return; }

            // A null master hides every part of the got-reward label. Otherwise the localized
            // LoginBonus_All_GotReward format gets the gift type name as {0} and the count as {1}.
            if ( master == null )
            {
                rewardGotLabel_.SetActiveAll( false );
            }
            else
            {
                var giftType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt( master.Type );
                var giftTypeString = GiftItemTypeConverter.ConvertNameFromGiftItemType( giftType );
                rewardGotLabel_.Label_.text = string.Format( Localization.Get( "LoginBonus_All_GotReward" ), giftTypeString, master.Count );
                rewardGotLabel_.SetActiveAll( true );
            }
        }
    }
}
