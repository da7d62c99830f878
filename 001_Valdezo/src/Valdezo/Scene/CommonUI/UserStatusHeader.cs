/*
 * Drives the top status header. It fills the level, gal, diamond and experience widgets from
 * DataManager.PlayerData, and shows or hides the header either at once (Show/Hide) or with
 * 0.25-second tweens (ShowAnimation/HideAnimation), steered by a DisplayStatus target. The first
 * of these calls to get past its early return reads the CommonUIManager panel's localCorners and
 * moves the y of both anchor positions to the third corner, which is the top-right in NGUI's
 * order; later calls reuse that cached y. Visibility is spread over the widget's GameObject, the
 * optional background object and the optional shop button. UpdateStone refreshes the diamond count
 * through ApiManager and uses isApiCall_ to stop overlapping requests.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.Home.Girls;
using Valdezo.Data;

namespace Valdezo.Scene.CommonUI
{
    [RequireComponent (typeof(UIWidget))]
    public class UserStatusHeader : MonoBehaviour, ICommonUI
    {
    	
    	private UIWidget widget_;
    	
    	private float pastSecond_;
    	
    	// 対象座標
    	private Vector2 ShowPos = new Vector2( 0f , 540f );
    	/// <summary>
    	/// HidePos sits 260 units left of ShowPos. On the first show or hide, the y of both is
    	/// overwritten from the panel corner, so 540 only holds until then.
    	/// </summary>
    	private Vector2 HidePos = new Vector2( -260f , 540f );

    	/// <summary>
    	/// Used for both the move tween and the alpha tween, so the fade that is returned and the
    	/// move that is not returned end together.
    	/// </summary>
    	readonly float Duration = 0.25f;

    	// The State of User Status Header
    	public enum State
    	{
    		Hide = 0,
    		Show,
    	}
    	
    	#region Private property
		private UIWidget CachedWidget_
		{
			get
			{
				// Fetched lazily. Unity's overloaded bool test also treats a destroyed UIWidget as
				// missing, so in that case it is fetched again.
				if( ! widget_ ) 
				{
					widget_ = GetComponent< UIWidget >();
				}
				
				return widget_;
			}
		}

		private GameObject CachedGameObject_
		{
			get { return CachedWidget_.cachedGameObject; }
		}
		
		private Transform CachedTransform_
		{
			get { return CachedWidget_.cachedTransform; }
		}
		#endregion
    	
		#region Public parameter
		[SerializeField]
		private UILabel currentLevelLabel_;
		
		[SerializeField]
		private UILabel galLabel_;
		
		[SerializeField]
		private UILabel daiamondLabel_;
		
		[SerializeField]
		private UILabel remainRecoveryTimeLabel_;
		
		[SerializeField]
		private BaseProgressBar expBar_;
		
		[SerializeField]
		private PlayerStatusBar hpBar_;
		public PlayerStatusBar HpBar_
		{
			get { return hpBar_; }
		}
		
		[SerializeField]
		private GameObject headerBackgroundObj_;

		[SerializeField]
		private UIButton shopButton_;

		private bool isApiCall_;
		#endregion
		
		// データ保存用のキャッシュコピー
		private Vector3[] cachedloaclCorners_;
		
		#region for game start
		private void Awake()
		{
		}

		#endregion
		
		#region Implement(ICommonUI)
		
		/// <summary>
		/// Refreshes only the gal and diamond labels; the level label and experience bar are left
		/// as they are.
		/// </summary>
		public void UpdateMonayStatus()
		{
			GirlsUtility util = new GirlsUtility();
			
			galLabel_.text = util.AddCommaToMessage( DataManager.PlayerData.PlayerInfo.GalCount.ToString() );
			
			daiamondLabel_.text = util.AddCommaToMessage( DataManager.PlayerData.StoneInfo.StoneCount.ToString() );
		}
		
		/// <summary>
		/// Does the same level, gal and experience refresh as SetUserStatus but leaves the diamond
		/// label alone. Level 1000 passes true as the bar's third argument. With no master row at
		/// 1000, the bar gets Exp as both value and maximum; any other level without a row leaves
		/// the bar untouched.
		/// </summary>
		public void UpdateUserStatus()
		{
			GirlsUtility util = new GirlsUtility();

			PlayerInfo playerInfo = DataManager.PlayerData.PlayerInfo;
			
			currentLevelLabel_.text = Localization.Get( "Caption_Level" ) + playerInfo.Level.ToString();
			
			galLabel_.text = util.AddCommaToMessage( playerInfo.GalCount.ToString() );
			
			MasterPlayerLevel masterLevel = util.GetMasterPlayerLevel( playerInfo.Level );

			if( masterLevel != null ) 
			{
				expBar_.SetUpProgressBar( playerInfo.Exp , masterLevel.Exp_max , playerInfo.Level == 1000 );
                
            } else if( playerInfo.Level == 1000 ) {

				expBar_.SetUpProgressBar( playerInfo.Exp , playerInfo.Exp , true );
            }
		}

		/// <summary>
		/// An inactive header or a request already in flight both invoke the callback at once
		/// without calling the API. On response the label is updated and the callback runs before
		/// isApiCall_ is cleared, so an UpdateStone made inside that callback takes the in-flight
		/// branch.
		/// </summary>
		public void UpdateStone( Action UpdateStoneComplete = null )
		{
			if( !CachedGameObject_.activeSelf )
			{
				if ( UpdateStoneComplete != null )
				{
					UpdateStoneComplete.Invoke();
				}	

				return;
			}

			if( isApiCall_ )
			{
				Log.Error( "API is being called." );
				
				if ( UpdateStoneComplete != null )
				{
					UpdateStoneComplete.Invoke();
				}

				return;
			}
			
			isApiCall_ = true;
			
			Singleton< ApiManager >.Instance.PurchaseGetstone( 
				delegate() 
				{
					GirlsUtility util = new GirlsUtility();

					daiamondLabel_.text = util.AddCommaToMessage( DataManager.PlayerData.StoneInfo.StoneCount.ToString() );
					
					if ( UpdateStoneComplete != null )
					{
						UpdateStoneComplete.Invoke();
					}
					
					isApiCall_ = false;
				} );
		}

		/// <summary>
		/// Instant hide: snaps to HidePos, sets alpha 0 and deactivates the header, its background
		/// and the shop button, leaving it positioned for ShowAnimation to slide and fade back in.
		/// </summary>
		public void Hide()
		{
			if( cachedloaclCorners_ == null ) 
			{
				cachedloaclCorners_ = CommonUIManager.Instance_.Panel_.localCorners;
				
				ShowPos.y = cachedloaclCorners_[2].y;
				HidePos.y = cachedloaclCorners_[2].y;
			}

			CachedTransform_.localPosition = HidePos;

			CachedWidget_.color = new Color(1f, 1f, 1f, 0f);

			CachedGameObject_.SetActive( false );

			if( headerBackgroundObj_ != null )
			{
				headerBackgroundObj_.SetActive( false );
			}

			if( shopButton_ != null )
			{
				shopButton_.gameObject.SetActive( false );
			}
		}
		
		/// <summary>
		/// The background follows target.headerBackVisible_ even when the header itself stays
		/// hidden. Otherwise the header is filled, snapped to ShowPos at full alpha and activated.
		/// </summary>
		public void Show( DisplayStatus target )
		{
			if( headerBackgroundObj_ != null )
			{
				headerBackgroundObj_.SetActive( target.headerBackVisible_ );
			}
			if( target.userStatusHeader_ == State.Hide )
			{
				return;
			}

			if( cachedloaclCorners_ == null ) 
			{
				cachedloaclCorners_ = CommonUIManager.Instance_.Panel_.localCorners;
				
				ShowPos.y = cachedloaclCorners_[2].y;
				HidePos.y = cachedloaclCorners_[2].y;

				// Like the later null-checked call, this one skips an unassigned shop button.
				if( shopButton_ != null )
				{
					shopButton_.gameObject.SetActive( true );
				}
			}
			
			SetUserStatus();

			CachedTransform_.localPosition = ShowPos;

			CachedWidget_.color = new Color(1f, 1f, 1f, 1f);

			CachedGameObject_.SetActive( true );

			if( shopButton_ != null )
			{
				shopButton_.gameObject.SetActive( true );
			}
		}

		/// <summary>
		/// Returns null when the target keeps the header shown. The move tween runs alongside, but
		/// only the alpha tween is returned (SetOptions(true) animates alpha only). Its completion
		/// deactivates the header, shop button and background.
		/// </summary>
		public Tweener HideAnimation( DisplayStatus current , DisplayStatus target )
		{
			if ( target.userStatusHeader_ == State.Show )
			{
				return null;
			}
			
			if( cachedloaclCorners_ == null ) 
			{
				cachedloaclCorners_ = CommonUIManager.Instance_.Panel_.localCorners;
				
				ShowPos.y = cachedloaclCorners_[2].y;
				HidePos.y = cachedloaclCorners_[2].y;
			}
			
			CachedTransform_.DOLocalMove( HidePos , Duration ).SetEase( Ease.InOutQuad );

			return DOTween.To( () => { return CachedWidget_.color; } , x => CachedWidget_.color = x , new Color( 1f , 1f , 1f , 0f ) , Duration )
				.SetOptions( true ).SetEase( Ease.InOutQuad )
				.OnComplete( delegate() { 
					CachedGameObject_.SetActive( false );
	
					if( shopButton_ != null )
					{
						shopButton_.gameObject.SetActive( false );
					}

					if( headerBackgroundObj_ != null )
					{
						headerBackgroundObj_.SetActive( false );
					}
				} );
		}

		/// <summary>
		/// Still applies the background flag before returning null for a hidden target. Labels are
		/// filled and the object activated before the tweens start, so the slide to ShowPos and the
		/// fade to alpha 1 are visible and show current values.
		/// </summary>
		public Tweener ShowAnimation( DisplayStatus current , DisplayStatus target )
		{
			if( headerBackgroundObj_ != null )
			{
				headerBackgroundObj_.SetActive( target.headerBackVisible_ );
			}
			if( target.userStatusHeader_ == State.Hide )
			{
				return null;
			}

			if( cachedloaclCorners_ == null ) 
			{
				cachedloaclCorners_ = CommonUIManager.Instance_.Panel_.localCorners;
				
				ShowPos.y = cachedloaclCorners_[2].y;
				HidePos.y = cachedloaclCorners_[2].y;
			}

			Log.Debug( "ShowPos: " + ShowPos );

			SetUserStatus();
			
			CachedGameObject_.SetActive( true );

			if( shopButton_ != null )
			{
				shopButton_.gameObject.SetActive( true );
			}

			CachedTransform_.DOLocalMove( ShowPos , Duration ).SetEase( Ease.InOutQuad );

			return DOTween.To( () => { return CachedWidget_.color; } , x => CachedWidget_.color = x , new Color( 1f , 1f , 1f , 1f ) , Duration )
				.SetOptions( true ).SetEase( Ease.InOutQuad );
		}
		
		public void SetHeaderBackground( bool isActive )
		{
			if( headerBackgroundObj_ != null )
			{
				headerBackgroundObj_.SetActive( isActive );
			}
		}

		public void SetShopButton( bool isActive )
		{
			if( shopButton_ != null )
			{
				shopButton_.gameObject.SetActive( isActive );
			}
		}

		#endregion
		
		/// <summary>
		/// Called by Show and ShowAnimation before the header is activated.
		/// </summary>
		private void SetUserStatus()
		{
			PlayerInfo playerInfo = DataManager.PlayerData.PlayerInfo;

			GirlsUtility util = new GirlsUtility();

			MasterPlayerLevel masterLevel = util.GetMasterPlayerLevel( playerInfo.Level );
			
			GirlsUtility girlsUtility = new GirlsUtility();
			
			// Labels are always refreshed; a missing level row at level 1000 still draws a full bar.
			currentLevelLabel_.text = Localization.Get( "Caption_Level" ) + playerInfo.Level.ToString();
			
			galLabel_.text = girlsUtility.AddCommaToMessage( playerInfo.GalCount.ToString() );
			
			daiamondLabel_.text = girlsUtility.AddCommaToMessage( DataManager.PlayerData.StoneInfo.StoneCount.ToString() );

			if( masterLevel != null ) 
			{
				expBar_.SetUpProgressBar( playerInfo.Exp , masterLevel.Exp_max , playerInfo.Level == 1000 );
			}
			else if( playerInfo.Level == 1000 )
			{
				expBar_.SetUpProgressBar( playerInfo.Exp , playerInfo.Exp , true );
			}
		}

		/// <summary>
		/// The sound and the black fade to ShopTop happen only inside the ShopList response
		/// callback, after the request has completed.
		/// </summary>
		public void OnShopButton()
		{
			Singleton< ApiManager >.Instance.ShopList( 
				delegate() 
				{
					MainSoundManager.Instance_.PlaySE( SeConst.Ok );

					// 画面遷移
					GameManager.Instance_.FadeTransitionDisplay( GameManager.Displays.ShopTop, Color.black , true );
				} );
		}
	}
}
