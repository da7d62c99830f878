/*
 * Runs the costume top menu. Four menu widgets slide and fade in after activation and out on
 * deactivation, staggered by 0.05 s, and each coroutine waits only on the last tween. Activation
 * first snaps each widget to MoveBeforeLocalPosX at full opacity, then after activation shows the
 * new icon, may open a first-visit popup, and animates to InitLocalPosX. Buttons play a sound and
 * fade to another display. Power-up goes straight to the info display for the last powered-up
 * costume when it can still be powered up.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog.Beginner;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
	public class CostumeTopDisplay : CostumeDisplayBase
	{
		[SerializeField] private UIWidget powerupWidget_ = null;
		[SerializeField] private UIWidget exceedLimitWidget_ = null;
		[SerializeField] private UIWidget sellWidget_ = null;
		[SerializeField] private UIWidget costumeListWidget_ = null;
		[SerializeField] private GameObject newIcon_ = null;
		/// <summary>
		/// Resting x of each widget after the slide-in; the two following values are the slide-in
		/// start and slide-out end.
		/// </summary>
		private readonly float InitLocalPosX = 495.0f;
		private readonly float MoveBeforeLocalPosX = 0.0f;
		private readonly float MoveAfterLocalPosX = 0.0f;
		private readonly float Duration = 0.35f;

		protected override GameManager.Displays Displays_ { get { return GameManager.Displays.CostumeTop; } }

		/// <summary>
		/// Starts a move tween and a colour tween with identical duration, ease and delay, and
		/// returns only the colour tween; callers can wait on it because both end together.
		/// SetOptions(true) is DOTween's alpha-only option, so RGB stays as is and only alpha
		/// fades.
		/// </summary>
		private Tweener ButtonAnimation( UIWidget w, float localPosX, float alpha, float delay )
		{
			w.cachedTransform.DOLocalMoveX( localPosX, Duration ).SetEase( Ease.OutCubic ).SetDelay( delay );
			return DOTween.To(
					() => w.color,
					x => w.color = x,
					new Color( 1.0f, 1.0f, 1.0f, alpha ),
					Duration
				)
				.SetOptions( true ).SetEase( Ease.OutCubic ).SetDelay( delay );
		}

		public override IEnumerator OnDeactivateStart()
		{
			ButtonAnimation( powerupWidget_, MoveAfterLocalPosX, 0.0f, 0.05f );
			ButtonAnimation( exceedLimitWidget_, MoveAfterLocalPosX, 0.0f, 0.10f );
			ButtonAnimation( sellWidget_, MoveAfterLocalPosX, 0.0f, 0.15f );
			// The last widget has the longest delay, so waiting on its tween covers all four: 0.20
			// + 0.35 = 0.55 s.
			yield return ButtonAnimation( costumeListWidget_, MoveAfterLocalPosX, 0.0f, 0.20f ).WaitForCompletion();
		}

		public override IEnumerator OnDeactivateComplete()
		{
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// Each widget is snapped to its start x and made fully opaque before the slide-in that
			// OnActivateComplete starts.
			Vector3 powerupPos = powerupWidget_.cachedTransform.localPosition;
			powerupPos.x = MoveBeforeLocalPosX;
			powerupWidget_.cachedTransform.localPosition = powerupPos;

			powerupWidget_.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );


			Vector3 exceedLimitPos = exceedLimitWidget_.cachedTransform.localPosition;
			exceedLimitPos.x = MoveBeforeLocalPosX;
			exceedLimitWidget_.cachedTransform.localPosition = exceedLimitPos;

			exceedLimitWidget_.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );


			Vector3 sellPos = sellWidget_.cachedTransform.localPosition;
			sellPos.x = MoveBeforeLocalPosX;
			sellWidget_.cachedTransform.localPosition = sellPos;

			sellWidget_.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );


			Vector3 costumeListPos = costumeListWidget_.cachedTransform.localPosition;
			costumeListPos.x = MoveBeforeLocalPosX;
			costumeListWidget_.cachedTransform.localPosition = costumeListPos;

			costumeListWidget_.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

			string[] marqueeStrings = new string[] { "" };

			// マーキー設定
			Marquee_.setMarqueeText( 
			marqueeStrings,
			new Vector4(0f, 969.0f, 1920.0f, 112.0f),
			 new Vector3(0.75f, 0.2f, 0.8f), 340, 1266,
			 Valdezo.Scene.CommonUI.Marquee.textType.Marquee,
			 Valdezo.Scene.CommonUI.Marquee.textAline.Left,
			 Valdezo.Scene.CommonUI.Marquee.actionType.Non,
			0, 0, 34 );

			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			// The new icon stays visible until the exceed-limit first-access flag is set.
			newIcon_.SetActive( !( DataManager.UserPreference.CostumeExceedLimitFirstAccess ) );
			CheckFirstDialog();
			ButtonAnimation( powerupWidget_, InitLocalPosX, 1.0f, 0.05f );
			ButtonAnimation( exceedLimitWidget_, InitLocalPosX, 1.0f, 0.10f );
			ButtonAnimation( sellWidget_, InitLocalPosX, 1.0f, 0.15f );
			yield return ButtonAnimation( costumeListWidget_, InitLocalPosX, 1.0f, 0.20f ).WaitForCompletion();
		}

		public void CompleteAvatarShow()
		{
			Log.DebugFJ( "Complete Avatar Show" );
		}

		public void OnBackButton()
		{
			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.MyPageTop, Color.black );
		}

		/// <summary>
		/// Looks up the saved base id in the player's costume list; if found and IsPowerUppable, it
		/// becomes the power-up base and the info display opens, otherwise base selection opens.
		/// </summary>
		public void OnPowerUpButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			string lastPowerUpCostumeId = DataManager.UserPreference.CostumeLastPowerUpBaseId;
			PlayerCostumeInfo lastPowerUpCostume = DataManager.PlayerData.CostumeList.Find( x => x.CostumeInfo.PlayerCostumeId == lastPowerUpCostumeId );

			if( lastPowerUpCostume != null )
			{
				var util = new CostumeUtility();

				if( util.IsPowerUppable( lastPowerUpCostume ) )
				{
					CostumeScene.targetCostumeData.PowerUpData_.RefreshBase( lastPowerUpCostumeId );
					GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.CostumePowerUpInfo, Color.black );
					return;
				}
			}

			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.CostumePowerUpBaseSelect, Color.black );
		}

		public void OnExceedLimitButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.CostumeExceedLimitBaseSelect, Color.black );
		}

		public void OnSellButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.CostumeSellSelect, Color.black );
		}

		public void OnCostumeListButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.CostumeCostumeList, Color.black );
		}

		public void OnMiracleSenseButton()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.CostumeMiracleSenceList, Color.black );
		}

		/// <summary>
		/// IsNew is checked first and AddHistory runs after the popup opens, so the popup appears
		/// on one activation only.
		/// </summary>
		private void CheckFirstDialog()
		{
			if( BrowseUtility.IsNew( (int)Browse.Costume, Browse.FirstPopup ) )
			{
				OpenCostumeFirstDialog();
			}
		}

		private void OpenCostumeFirstDialog()
		{
			var d = new BeginnerImagePopupManager();
			d.OpenPopup( FirstPopupPage.Appeal );
			BrowseUtility.AddHistory( (int)Browse.Costume, Browse.FirstPopup );
		}
	}
}
