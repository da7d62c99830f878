/*
 * Pages through the costumes in CostumeScene.targetCostumeData.DetailData_, one board per page.
 * SetUp copies the sorted list into dataList as a single row with one entry per costume, opens at
 * TargetCellIdx_ and sets the arrow buttons; the base layout then calls SetUpRow to fill each
 * board. OnSlide writes the new column back to TargetCellIdx_, updates the arrows and calls the
 * row action registered by CostumeDetailDisplay, so that display's controls follow the new page.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
	public class CostumeDetailSlidePanel : SlidePanelDataLayout< CostumeDetailSlideBoard, CostumeDetailSlidePanel.CostumeSlideData >
	{
		#region class
		/// <summary>
		/// Column x is the costume's index in the sorted list; row y is always 0 here.
		/// </summary>
		public class CostumeSlideData : SlidePanelData
		{
			public PlayerCostumeInfo costumeInfo;
			public CostumeSlideData( PlayerCostumeInfo costumeInfo, int x, int y )
			{
				this.costumeInfo = costumeInfo;
				point.x = x;
				point.y = y;
			}
		}

		[SerializeField] 
		private UIButton leftArrowButton_;

		[SerializeField] 
		private UIButton rightArrowButton_;


		/// <summary>
		/// Set by CostumeDetailDisplay; receives true when the slide type is LEFT.
		/// </summary>
		private Action< bool > setUpRowAction_;
		#endregion

		#region method

		private void Awake()
		{
		}
		
		protected override void Start()
		{
			base.Start();

			SetUp();
		}

		#region public
		
		/// <summary>
		/// For example, 5 costumes with TargetCellIdx_ 2 give points (0,0) to (4,0), open at (2,0)
		/// and show both arrows. dataList is cleared first so a repeated call does not append
		/// duplicates.
		/// </summary>
		public void SetUp()
		{
			List< PlayerCostumeInfo > valueList = new List< PlayerCostumeInfo >( CostumeScene.targetCostumeData.DetailData_.SortedList_ );
			// ===========Base Data==================

			dataList.Clear();

			for(int i = 0; i < valueList.Count; i++ )
			{
				dataList.Add(
					new CostumeSlideData(
						valueList[ i ],
						i,
						0
					)
				);
			}
			
			int targetIdx = CostumeScene.targetCostumeData.DetailData_.TargetCellIdx_;
			
			SetData( dataList , new Point( targetIdx, 0 ) );

			UpdateArrowButton( targetIdx );
		}
		
		public void CheckAndUpdate()
		{
			if( containerList.Count > 0 )
			{
				// リセットかけた時はなんか調整があうまで戻る、データがついてきてない
				// 削除された時とセールで入れ替わった時だけがここでキャッチされている
				SetUp();
			}
		}
		
		public void SetRowAction( Action< bool > action )
		{
			setUpRowAction_ = action;
		}
		#endregion
		
		/// <summary>
		/// A null board is skipped. With no containers yet, SetUp runs first.
		/// </summary>
		protected override void SetUpRow(CostumeDetailSlideBoard board, CostumeSlideData data)
		{
			if( board == null )
			{
				return;
			}

			if( containerList.Count == 0 )
			{
				SetUp();
			}
			
			var util = new CostumeUtility();
			
			PlayerCostumeInfo costumeInfo = data.costumeInfo;
			
			MasterCostume masterCostume = costumeInfo.MasterCostume;
			
			MasterCostumeSkill masterSkill = FindData.GetMasterCostumeSkill( costumeInfo.CostumeInfo.CostumeId );
			
			MasterBlowSkill blowSkill = null;
			
			if( masterSkill != null ){
				blowSkill = FindData.GetMasterBlowSkill( masterSkill.Blow_skill_id, costumeInfo.CostumeInfo.BlowSkillLevel );
			}
			
			MasterCostumeLevel masterLevel = costumeInfo.MasterCostumeLevel;

			board.ChangeCardTexture( costumeInfo );

// ============Base Data==============
			
			board.TempLevelLabel_.text = "Lv:" + costumeInfo.CostumeInfo.Level.ToString();
			board.MaxLevelLabel_.text = "/" + util.GetMaxLevelTemporary( costumeInfo, -1 ).ToString();
			
			board.PerformanceLabel_.text = costumeInfo.CostumeInfo.Attack.ToString();
			board.StageLpLabel_.text = costumeInfo.CostumeInfo.StageLp.ToString();

			
			// The appeal labels need both a costume skill row and a blow-skill row for the current
			// skill level. Otherwise Type 2 shows the power mist, Type 3 the appeal-power mist,
			// and any other type neither.
			if( blowSkill != null )
			{
// =========Appeal Skill==============
				board.SetAppeal();
				
				board.AppealNameLabel_.text = masterSkill.Blow_name + "Lv:";
				// Made pixel-perfect first so localSize matches the new text before the positions
				// below are computed.
				board.AppealNameLabel_.MakePixelPerfect();
				board.AppealTempLevelLabel_.text = costumeInfo.CostumeInfo.BlowSkillLevel.ToString();
				// The labels are chained left to right: the level label's x is the name's x plus
				// its width plus 2, and the max label's x is the level's x plus its width plus 5,
				// set 9 lower. For example, a name at x 10 with width 100 puts the level at 112; a
				// level width of 20 then puts the max at 137.
				Vector3 pos1 = board.AppealNameLabel_.transform.localPosition;
				Vector3 appealTempLevelLabelNewPosition = new Vector3(
					pos1.x + board.AppealNameLabel_.localSize.x + 2f,
					board.AppealNameLabel_.transform.localPosition.y,
					board.AppealNameLabel_.transform.localPosition.z
				);
				board.AppealTempLevelLabel_.transform.localPosition = appealTempLevelLabelNewPosition;
				board.AppealMaxLevelLabel_.text = "/" + masterSkill.Blow_level_max.ToString();
				Vector3 pos2 = board.AppealTempLevelLabel_.transform.localPosition;
				Vector3 appealMaxLevelLabelNewPosition = new Vector3(
					pos2.x + board.AppealTempLevelLabel_.localSize.x + 5f,
					board.AppealTempLevelLabel_.transform.localPosition.y - 9f,
					board.AppealTempLevelLabel_.transform.localPosition.z
				);
				board.AppealMaxLevelLabel_.transform.localPosition = appealMaxLevelLabelNewPosition;
				board.AppealEffectLabel_.text = "効果:" + blowSkill.GetEffectText( false, false );
				board.AppealConditionLabel_.text = "条件:" + blowSkill.GetTermText( false );

			}
			else if( masterCostume.Type == 2 )
			{
				board.SetPowerMist();
			}
			else if( masterCostume.Type == 3 )
			{
				board.SetAppealPowerMist();
			}
			else
			{
				board.SetNoAppeal();
			}
			
// ============Progress Bar===============
			var limitFlag = false;
			var beforeLevelMaxExp = 0;
			var temporaryMaxLevel = util.GetMaxLevelTemporary( costumeInfo, -1 );
			if( costumeInfo.CostumeInfo.Level == temporaryMaxLevel )
			{
				limitFlag = true;
				beforeLevelMaxExp = board.ProgressBar_.GetBeforeLevelMaxExp( temporaryMaxLevel, true );
			}

			board.ProgressBar_.Initialize( 
				costumeInfo.CostumeInfo.Exp, 
				masterLevel.Exp_max,
				beforeLevelMaxExp,
				limitFlag
			);
				
// ============Revolution==============
			
			board.RevolutionStar_.SetUp( costumeInfo.CostumeInfo.LimitLevel, costumeInfo.MasterCostume.Category );

// ============Not Revolution==============

			if( costumeInfo.CostumeInfo.LimitLevel == costumeInfo.MasterCostume.Limit_max )
			{
				board.MaxIcon_.SetActive( true );
			}
			else
			{
				board.MaxIcon_.SetActive( false );
			}
			
			// limit gage
			if( masterCostume.Type != 2 && masterCostume.Type != 3 && masterCostume.Limit_max != 0 ) 
			{
				// The star row's parent is shown only for types other than 2 and 3 with a nonzero
				// Limit_max. The max icon above depends only on LimitLevel equalling Limit_max.
				board.RevolutionStar_.transform.parent.gameObject.SetActive( true );
			}
			else 
			{
				board.RevolutionStar_.transform.parent.gameObject.SetActive( false );
			}
		}
		
		/// <summary>
		/// An empty list changes nothing. With a single costume, index 0 is also the last, so both
		/// arrows are hidden.
		/// </summary>
		private void UpdateArrowButton( int currentIndex )
		{
			if( dataList.Count <= 0 ){ return; }
			
			var lastIndex = dataList.Count - 1;
			
			if ( currentIndex == 0 )
			{
				leftArrowButton_.gameObject.SetActive( false );
			}
			else
			{
				leftArrowButton_.gameObject.SetActive( true );
			}
			
			if ( currentIndex == lastIndex )
			{
				rightArrowButton_.gameObject.SetActive( false );
			}
			else
			{
				rightArrowButton_.gameObject.SetActive( true );
			}		
		}


		/// <summary>
		/// TargetCellIdx_ is written before the row action runs, so CostumeDetailDisplay reads the
		/// new target. The incoming movePoint is returned as given rather than base's result.
		/// </summary>
		protected override Point OnSlide( SlideType type , Point movePoint )
		{
			MainSoundManager.Instance_.PlaySE( SeConst.SimpleSlide );
			
			base.OnSlide( type , movePoint );

			CostumeScene.targetCostumeData.DetailData_.TargetCellIdx_ = movePoint.x;
			
			UpdateArrowButton( movePoint.x );
			
			if( setUpRowAction_ != null )
			{
				setUpRowAction_( type == Valdezo.Scene.Common.UI.SlidePanel.SlideType.LEFT );	
			}

			return movePoint;
		}


// ============For Arrow Icon==============
		
		public void OnLeftArrowButton()
		{
			// The left arrow requests a RIGHT slide, and OnRightArrowButton below requests a LEFT
			// one.
			IfPossibleSlide( SlideType.RIGHT );
		}
		
		public void OnRightArrowButton()
		{
			IfPossibleSlide( SlideType.LEFT );
		}
		
		/// <summary>
		/// Only the panel's entry at currentPoint receives the new info. DetailData_.SortedList_ is
		/// not touched here, and SetUp rebuilds from that list.
		/// </summary>
		public void UpdateCurrentPanelData( PlayerCostumeInfo playerCostumeInfo )
		{
			getDataByPointFitData( currentPoint ).costumeInfo = playerCostumeInfo;
			ReRender();
		}
		
		public void JustReRender()
		{
			ReRender();
		}
	}
	#endregion

}
