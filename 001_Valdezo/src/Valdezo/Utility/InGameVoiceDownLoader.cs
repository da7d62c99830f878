/*
 * Prepares and runs the voice download for the cards used in the current play. On Awake it adds a
 * GameObjectDownLoader to the same GameObject and fills that component's voice list once from the
 * in-game card list. DownLoadVoice is a coroutine: it starts the download, waits frame by frame
 * for the completion callback, and then registers the voice names with SoundDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Utility
{
	/// <summary>
	/// インゲームで必要なボイスのダウンロードを行います。 
	/// ダウンロードしたボイスの登録等行います。
	/// </summary>
	public class InGameVoiceDownLoader : MonoBehaviour 
	{
		#region プロパティ(公開用)
		//! 公開用の変数
		public bool	isDLCompleted_{ get; private set; }
		#endregion

		#region メンバ変数(非公開)
		GameObjectDownLoader gameObjectDownLoader_;
		List<int> masterCardGroupdList_;
		bool isEndInitialize_;
		#endregion

		void Awake()
		{
			this.gameObjectDownLoader_ = this.gameObject.AddComponent<GameObjectDownLoader>();	
			this.initialize();
		}

		/// <summary>
		/// 今回プレイで使用するデッキのボイスのダウンロード情報を作成する
		/// </summary>
		void initialize()
		{
			// Because of this guard, only the Awake call does any work; the later call in
			// DownLoadVoice does nothing.
			if ( this.isEndInitialize_ ){ return; }
			this.isEndInitialize_ = true;
			
			List<MasterCard>	masterCardList		= Utility.GetInGameUseMasterCardList();

			this.masterCardGroupdList_ = new List<int>();
			foreach ( MasterCard card in masterCardList )
			{
				//nullチェック
				if ( card == null || FindData.GetMasterLinesCard( card.Group_id, true, 1 ) == null ) { continue; }
				//既に登録済みなら登録しない
				if( this.masterCardGroupdList_.IndexOf(card.Group_id) >= 0 ) { continue; }
				// Each group id is collected once; null cards and groups whose line lookup returns
				// null are skipped.
				this.masterCardGroupdList_.Add( card.Group_id );
			}
			// Passes the collected group ids with image download off and voice download on, so
			// only card_voice_list is filled.
			this.gameObjectDownLoader_.Initialize( this.masterCardGroupdList_, false, true );
		}

		/// <summary>
		/// 今回プレイで使用するデッキのボイスのダウンロードリストを取得する
		/// </summary>
		public List<string> GetVoiceDLList()
		{
			return this.gameObjectDownLoader_.card_voice_list;
		}

		/// <summary>
		/// DLしてからSoundDictionaryへの登録を行う
		/// </summary>
		public IEnumerator DownLoadVoice()
		{
			// 初期化
			this.initialize();
			//DLリストのカウントが0の場合は終了
			if ( this.gameObjectDownLoader_.card_voice_list.Count <= 0 )
			{
				yield break;
			}
			bool isDLCompleted = false;
			Singleton<AssetDownloadManager>.Instance.Download
			(
				() =>
				{
					isDLCompleted = true;
				},
				DownloadShow.Minimal,
				DownloadType.Asset,
				false,
				null,
				this.gameObjectDownLoader_.card_voice_list.ToArray()
			);
			// The flag is checked once per frame; if the callback never fires, the coroutine never
			// ends.
			while( ! isDLCompleted )
			{
				yield return null;
			}
			//サウンドディクショナリへの登録
			SoundDictionary.SoundResourceDictionary.Instance_.AddSoundDictionary( this.gameObjectDownLoader_.card_voice_list );
		}
	}
}
