/*
 * Drives one friend-list row: Awake hides the arrow and clears isTouched_, and SetArrowActive
 * toggles that arrow. SetRoundTexture loads a texture keyed by FriendStatus_.SupportCardId_, so
 * FriendStatus_ must be set first. Size_ reports a fixed 750 by 170.
 */
using UnityEngine;
using Valdezo;
using Valdezo.Common;
using Valdezo.Network;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ScrollView;


namespace Valdezo.Scene.Friend.Message
{	
	// パーツ
	public class MessageFriendListParts : ScrollRowBase
	{
		public UISprite backGroundSprite_;
		public UISprite iconFrame_;
		public UITextureCacher textureCacher_;
		public UILabel userNameLabel_;
		public UILabel userLevelLabel_;
		public UILabel readGirlLevelLabel_;
		public UILabel readGirlLevelLabelBase_;
		public GameObject arrowSprite_;
		public string userCode_;
		public bool isTouched_;
		private GameObject mGameObject_;
		private Transform mTransform_;
		public FriendStatus FriendStatus_;
#region プロパティ
		// この行コンポーネントのゲームオブジェクト
		public override GameObject CachedGameObject_ {
			get {
				if ( ! mGameObject_ )
					mGameObject_ = gameObject;
				
				return mGameObject_;
			}
		}
		
		// この行コンポーネントのトランスフォーム
		public override Transform CachedTransform_ {
			get {
				if ( ! mTransform_ )
					mTransform_ = transform;
				
				return mTransform_;
			}
		}
		
		// サイズ
		public override Vector2 Size_ {
			get {
				return new Vector2(750, 170); // サイズ
			}
		}
#endregion
		
		// 初期化
		protected override void Awake ()
		{
			// Rows start with the arrow hidden and untouched; only SetArrowActive later changes
			// the arrow.
			arrowSprite_.SetActive(false);
			isTouched_ = false;
			mGameObject_ = gameObject;
			mTransform_  = transform;
		}
		
#region 奥行き
		// 奥行きを変更する
		public void SetDepth( int baseDepth )
		{
			
		}
#endregion
#region 矢印の有効化
		// 矢印の有効化を切り替えする
		public void SetArrowActive(bool isActive)
        {
			// arrowSprite_ is already a GameObject, so .gameObject returns that same object.
			arrowSprite_.gameObject.SetActive(isActive);
        }
#endregion
#region 丸アイコンパネル
        public void SetRoundTexture() 
        {
        	// Unlike the message row, no StopLoad precedes this request; a null FriendStatus_
        	// throws.
        	textureCacher_.LoadTexture(FriendStatus_.SupportCardId_.ToString());
        }
#endregion
	}//end_MessageFriendListParts_class
}//end_namespace
