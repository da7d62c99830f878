/*
 * Drives one message row of a scrolled list. The row holds eight display variants, four with My
 * names and four with Friend names, and each variant is a background sprite, a comment label and a
 * date label. A single SetActivateParts call picks the variant by switching all twenty-four of
 * these objects plus the texture cacher, and it turns the cacher on only for Friend variants.
 * SetRoundTexture then asks the cacher for the texture keyed by MessageStatus_.SupportGirlId_, so
 * MessageStatus_ must be set first. The cached GameObject and Transform accessors serve
 * ScrollRowBase, and Size_ reports a fixed 800 by 220.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Scene.Common.UI.ScrollView;


namespace Valdezo.Scene.Friend.Message
{
	// パーツ
	public class FriendMessageParts : ScrollRowBase
	{
		#region 列挙体
		// パーツの順序
		private enum PartsOrder
		{
			/// <summary>
			/// Values follow declaration order: background 0, comment 1, date 2 and support-girl
			/// sprite 3; inserting a member in the middle renumbers every later one.
			/// </summary>
			backGroundSpriteOrder_ = 0 ,
			commentLabelOrder_ ,
			dateLabelOrder_ ,
			supportGirlSpriteOrder_ ,
		}
		#endregion

		#region Variable
		/// <summary>
		/// Per-row data; SetRoundTexture reads SupportGirlId_ from it, so it must be non-null
		/// before that call.
		/// </summary>
		public FriendMessageStatus MessageStatus_ { get; set; }
		/// <summary>
		/// Shared by every activation method, which toggles its GameObject, and by SetRoundTexture,
		/// which loads into it.
		/// </summary>
		public UITextureCacher textureCacher_;
		/// <summary>
		/// The twenty-four GameObjects below form eight triples (background, comment, date) named
		/// Friend One to Four and My One to Four. Every SetActivateParts method writes all of them,
		/// so each must be assigned; otherwise the call throws partway and leaves a mix of old and
		/// new visibility.
		/// </summary>
		public GameObject backGroundSpriteFriendOne_;
		public GameObject commentLabelFriendOne_;
		public GameObject dateLabelFriendOne_;
		public GameObject backGroundSpriteFriendTwo_;
		public GameObject commentLabelFriendTwo_;
		public GameObject dateLabelFriendTwo_;
		public GameObject backGroundSpriteFriendThree_;
		public GameObject commentLabelFriendThree_;
		public GameObject dateLabelFriendThree_;
		public GameObject backGroundSpriteFriendFour_;
		public GameObject commentLabelFriendFour_;
		public GameObject dateLabelFriendFour_;
		public GameObject backGroundSpriteMyOne_;
		public GameObject commentLabelMyOne_;
		public GameObject dateLabelMyOne_;
		public GameObject backGroundSpriteMyTwo_;
		public GameObject commentLabelMyTwo_;
		public GameObject dateLabelMyTwo_;
		public GameObject backGroundSpriteMyThree_;
		public GameObject commentLabelMyThree_;
		public GameObject dateLabelMyThree_;
		public GameObject backGroundSpriteMyFour_;
		public GameObject commentLabelMyFour_;
		public GameObject dateLabelMyFour_;
		/// <summary>
		/// Caches filled in Awake and, if read before Awake runs, lazily by the getters below.
		/// </summary>
		private GameObject mGameObject_;
		private Transform mTransform_;
		#endregion
		
		#region プロパティ
		// この行コンポーネントのゲームオブジェクト
		public override GameObject CachedGameObject_
		{
			get
			{
				// Unity's overloaded ! is true for both a never-set and a destroyed object, so in
				// either case the cache is refilled from gameObject.
				if ( ! mGameObject_ ) mGameObject_ = gameObject;
				
				return mGameObject_;
			}
		}
		
		// この行コンポーネントのトランスフォーム
		public override Transform CachedTransform_
		{
			get
			{
				// Same lazy fill as the GameObject accessor, using Unity's null-or-destroyed test.
				if ( ! mTransform_ ) mTransform_ = transform;
				
				return mTransform_;
			}
		}
		
		// サイズ
		public override Vector2 Size_
		{
			get
			{
				// Constant for every variant, so switching between My and Friend layouts never
				// changes the size reported here.
				return new Vector2( 800 ,220 ); // サイズ
			}
		}
		#endregion
		
		// 初期化
		protected override void Awake ()
		{
			// Fills both caches eagerly so the getters normally skip their refill branch.
			mGameObject_ = gameObject;
			mTransform_  = transform;
		}
		
		#region 奥行き
		// 奥行きを変更する
		public void SetDepth( int baseDepth )
		{
		}
		#endregion
		
		#region SetActive
		// メッセージ
		// 自分
		// かきかけ(1)
		public void SetActivatePartsMyOne ()
		{
			// My variants hide the texture cacher and Friend variants show it. Because this method
			// sets every part explicitly, the result does not depend on which variant was active
			// before, and the last SetActivateParts call wins.
			textureCacher_.gameObject.SetActive ( false );
			backGroundSpriteMyOne_.SetActive( true );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( false );
			// The true lines are the only difference between the eight methods. For example,
			// SetActivatePartsMyThree sets the MyThree background, comment and date to true, and
			// the other 21 parts plus the cacher to false.
			commentLabelMyOne_.SetActive( true );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( true );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// かきかけ(2)
		public void SetActivatePartsMyTwo ()
		{
			// Same full reset as the first My method, with the Two triple as the only one enabled
			// in each group of eight.
			textureCacher_.gameObject.SetActive ( false );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( true );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( false );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( true );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( true );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// かきかけ(3)
		public void SetActivatePartsMyThree ()
		{
			// Enables only the Three triple; the cacher stays hidden, as in every My variant.
			textureCacher_.gameObject.SetActive ( false );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( true );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( false );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( true );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( true );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// かきかけ(4)
		public void SetActivatePartsMyFour ()
		{
			// Enables only the Four triple; adding a ninth variant would mean adding its three
			// objects to all eight methods.
			textureCacher_.gameObject.SetActive ( false );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( true );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( false );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( true );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( true );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// サポート
		// かきかけ(1)
		public void SetActivatePartsFriendOne ()
		{
			// Friend variants turn the texture cacher on, so the object that SetRoundTexture loads
			// into is active alongside the Friend triple.
			textureCacher_.gameObject.SetActive ( true );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( true );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( false );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( true );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( true );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// かきかけ(2)
		public void SetActivatePartsFriendTwo ()
		{
			// Mirrors SetActivatePartsMyTwo except that the cacher is shown and the enabled triple
			// is FriendTwo.
			textureCacher_.gameObject.SetActive ( true );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( true );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( false );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( true );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( true );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// かきかけ(3)
		public void SetActivatePartsFriendThree ()
		{
			// Enables the FriendThree triple and the cacher; all My parts are switched off, even
			// if they were already off.
			textureCacher_.gameObject.SetActive ( true );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( true );
			backGroundSpriteFriendFour_.SetActive( false );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( true );
			commentLabelFriendFour_.SetActive( false );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( true );
			dateLabelFriendFour_.SetActive( false );
		}
		
		// かきかけ(4)
		public void SetActivatePartsFriendFour ()
		{
			// Last Friend variant: FriendFour triple plus the cacher; every other part of the 24
			// is forced off.
			textureCacher_.gameObject.SetActive ( true );
			backGroundSpriteMyOne_.SetActive( false );
			backGroundSpriteMyTwo_.SetActive( false );
			backGroundSpriteMyThree_.SetActive( false );
			backGroundSpriteMyFour_.SetActive( false );
			backGroundSpriteFriendOne_.SetActive( false );
			backGroundSpriteFriendTwo_.SetActive( false );
			backGroundSpriteFriendThree_.SetActive( false );
			backGroundSpriteFriendFour_.SetActive( true );
			commentLabelMyOne_.SetActive( false );
			commentLabelMyTwo_.SetActive( false );
			commentLabelMyThree_.SetActive( false );
			commentLabelMyFour_.SetActive( false );
			commentLabelFriendOne_.SetActive( false );
			commentLabelFriendTwo_.SetActive( false );
			commentLabelFriendThree_.SetActive( false );
			commentLabelFriendFour_.SetActive( true );
			dateLabelMyOne_.SetActive( false );
			dateLabelMyTwo_.SetActive( false );
			dateLabelMyThree_.SetActive( false );
			dateLabelMyFour_.SetActive( false );
			dateLabelFriendOne_.SetActive( false );
			dateLabelFriendTwo_.SetActive( false );
			dateLabelFriendThree_.SetActive( false );
			dateLabelFriendFour_.SetActive( true );
		}
		#endregion
		#region アイコン
		// 丸アイコンパネル
		public void SetRoundTexture()
		{
			// StopLoad is called on the same cacher before the new request, so each call begins
			// from a stopped cacher.
			textureCacher_.StopLoad();
			// The key is the ToString form of SupportGirlId_; a null MessageStatus_ throws here.
			textureCacher_.LoadTexture(MessageStatus_.SupportGirlId_.ToString ());
		}
		#endregion
	}
}
