/*
 * Shows an event logo made of a text label over a texture loaded by event id, and releases that
 * texture when destroyed. Initialize is a coroutine. It parents and positions the object, sets the
 * label text and depths, and starts the texture load. It then yields each frame until a callback
 * reports success or failure, and applies the scale afterwards. IsInitiazed_ becomes true only on
 * success, and SetAlpha does nothing until then.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.InGame.Event
{
	/// <summary>
	/// インゲームのトップ左上に表示されるイベントロゴクラス
	/// </summary>
	public class EventLogo : MonoBehaviour
	{
		#region プロパティ

		/// <summary>インスタンスが初期化済みか</summary>
		public bool IsInitiazed_
		{
			get;
			private set;
		}
		
		#endregion


		/// <summary>テキストのラベル</summary>
		[SerializeField]
		private UILabel label_;

		/// <summary>テキストラベルの背後のテクスチャ</summary>
		[SerializeField]
		private UITextureCacher texture_;

		/// <summary>
		/// テクスチャーリーク回避のために、テクスチャ生成したクラスを削除する場合は、テクスチャの削除が必要
		/// </summary>
		private void OnDestroy()
		{
			// テクスチャーの削除をしないとテクスチャがリークしているので、シーン再生成時にテクスチャの参照を削除し、強制Destroyしています。
			if(texture_ == null) return ;
			
			// The main texture is destroyed and unlinked before its material, and the component
			// goes last, so the texture, material and component are all released together with the
			// logo.
			if( texture_.material != null )
			{
				if( texture_.material.mainTexture != null )
				{
					Object.Destroy( texture_.material.mainTexture ) ;
					texture_.material.mainTexture = null;
				}
				
				Object.Destroy( texture_.material ) ;
				texture_.material = null ;
			}
			
			Object.Destroy( texture_ ) ;
			texture_ = null ;
		}


		/// <summary>テクスチャ読み取りステート</summary>
		private enum TexLoadState
		{
			None = 0,
			Loading,
			Success,
			Failed,
		}


		/// <summary>
		/// インスタンスの初期化
		/// </summary>
		/// <param name="parent">親Transform</param>
		/// <param name="pos">位置</param>
		/// <param name="scale">スケール</param>
		/// <param name="eventId">イベントID</param>
		/// <param name="message">テキスト</param>
		public IEnumerator Initialize( Transform parent, Vector2 pos, float scale, string eventId, string message )
		{
			// 親を設定する
			transform.SetParent(parent);
			// 座標を設定する
			transform.localPosition = pos;

			// Depth値を設定する
			texture_.depth = 0;
			// Depth 1 on the label and 0 on the texture keeps the text drawn above its background.
			label_.depth   = 1;

			// テキストを設定する
			label_.text    = message;
			
			// This local is shared with both load callbacks, and the wait loop below reads it to
			// know when loading has ended.
			var texLoadState = TexLoadState.Loading;
			
			// テクスチャの読み取り
			texture_.LoadTexture( eventId, (str) => {
				// Sizes the widget to the loaded texture's pixel size.
				texture_.width  = texture_.mainTexture.width ;
				texture_.height = texture_.mainTexture.height;
				texLoadState    = TexLoadState.Success;
			}
			, () => {
				texLoadState    = TexLoadState.Failed;
				Debug.Log.Error("イベントロゴの読み取りエラー");
			}) ;
			
			// テクスチャ読み取り完了までループする。
			while(texLoadState == TexLoadState.Loading)
			{
				// Yields one frame at a time until either callback moves the state away from
				// Loading.
				yield return null;
			}
			
			// スケールを設定する
			transform.localScale = new Vector3( scale, scale, 1.0f );
			
			// 初期化を完了させる
			if(texLoadState == TexLoadState.Success)
			{
				// On failure the flag stays false, so SetAlpha keeps ignoring calls even though
				// the scale was already applied.
				IsInitiazed_ = true;
			}

		}


		/// <summary>
		/// アルファ値を設定する
		/// </summary>
		/// <param name="alpha">The alpha.</param>
		public void SetAlpha( float alpha )
		{
			if( IsInitiazed_ == false )
			{
				return ;
			}

			// アルファ値を設定する
			label_.alpha   = alpha;
			texture_.alpha = alpha;
		}

	}
}
