/*
 * Forms one page of the costume detail slider. It exposes its labels, progress bar, revolution
 * stars and max icon for CostumeDetailSlidePanel.SetUpRow to fill, switches between an
 * appeal-skill block and two mist objects, and loads a card texture named after the costume id.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Scene.Home.Girls;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
	public class CostumeDetailSlideBoard : SlidePanelContainer
	{
		#region class
		[SerializeField] 
		private UITextureCacher costumeCardTexture_;
		public UITextureCacher CostumeCardTexture_
		{
			get { return costumeCardTexture_; }
		}
		
		[SerializeField] 
		private UILabel tempLevelLabel_;
		public UILabel TempLevelLabel_
		{
			get { return tempLevelLabel_; }
		}
		
		[SerializeField] 
		private UILabel maxLevelLabel_;
		public UILabel MaxLevelLabel_
		{
			get { return maxLevelLabel_; }
		}
		
		[SerializeField] 
		private PowerUpProgressBar progressBar_;
		public PowerUpProgressBar ProgressBar_
		{
			get { return progressBar_; }
		}
		
		[SerializeField] 
		private UILabel performanceLabel_;
		public UILabel PerformanceLabel_
		{
			get { return performanceLabel_; }
		}
		[SerializeField] 
		private UILabel stageLpLabel_;
		public UILabel StageLpLabel_
		{
			get { return stageLpLabel_; }
		}

		/// <summary>
		/// Block that holds the appeal labels; only SetAppeal turns it on.
		/// </summary>
		[SerializeField] 
		private GameObject appealObject_;
		[SerializeField] 
		private UILabel appealNameLabel_;
		public UILabel AppealNameLabel_
		{
			get { return appealNameLabel_; }
		}
		[SerializeField] 
		private UILabel appealTempLevelLabel_;
		public UILabel AppealTempLevelLabel_
		{
			get { return appealTempLevelLabel_; }
		}
		[SerializeField] 
		private UILabel appealMaxLevelLabel_;
		public UILabel AppealMaxLevelLabel_
		{
			get { return appealMaxLevelLabel_; }
		}
		[SerializeField] 
		private UILabel appealEffectLabel_;
		public UILabel AppealEffectLabel_
		{
			get { return appealEffectLabel_; }
		}
		[SerializeField] 
		private UILabel appealConditionLabel_;
		public UILabel AppealConditionLabel_
		{
			get { return appealConditionLabel_; }
		}
		
		/// <summary>
		/// Turned on only by SetPowerMist.
		/// </summary>
		[SerializeField]
		private GameObject powerMistObject_;
		/// <summary>
		/// Turned on only by SetAppealPowerMist.
		/// </summary>
		[SerializeField]
		private GameObject appealPowerMistObject_;
		
		[SerializeField] 
		private RevolutionStar revolutionStar_;
		public RevolutionStar RevolutionStar_
		{
			get { return revolutionStar_; }
		}
		
		[SerializeField] 
		private GameObject maxIcon_;
		public GameObject MaxIcon_
		{
			get { return maxIcon_; }
		}

		
		/// <summary>
		/// Each of the four Set* methods leaves at most one of the appeal block, power mist and
		/// appeal-power mist objects active; this one turns all three off.
		/// </summary>
		public void SetNoAppeal()
		{
			appealObject_.SetActive( false );
			powerMistObject_.SetActive( false );
			appealPowerMistObject_.SetActive( false );
		}
		
		public void SetPowerMist()
		{
			appealObject_.SetActive( false );
			powerMistObject_.SetActive( true );
			appealPowerMistObject_.SetActive( false );
		}
		
		public void SetAppealPowerMist()
		{
			appealObject_.SetActive( false );
			powerMistObject_.SetActive( false );
			appealPowerMistObject_.SetActive( true );
		}
		
		public void SetAppeal()
		{
			appealObject_.SetActive( true );
			powerMistObject_.SetActive( false );
			appealPowerMistObject_.SetActive( false );
		}

		
		/// <summary>
		/// A null costume leaves the previous texture in place.
		/// </summary>
		public void ChangeCardTexture( PlayerCostumeInfo costumeInfo )
		{
			if( costumeInfo == null )
			{
				return;
			}
			// The id becomes its decimal text by string concatenation; for example, Costume_id
			// 1234 loads "1234".
			string fileName = string.Empty + costumeInfo.MasterCostume.Costume_id;
			costumeCardTexture_.LoadTexture( fileName );
		}
		#endregion

	}
	
}
