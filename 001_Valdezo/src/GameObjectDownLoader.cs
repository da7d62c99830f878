/*
 * Builds lists of asset names for the given cards and hands them to the shared
 * AssetDownloadManager in one batch. Callers first use an Initialize overload, which drops
 * duplicate ids and ids missing from the MasterCard table, then fills the public voice list, the
 * image list, or both. Execute later merges those lists into download_object_list and starts the
 * download. The two lists are public, so other components can read or extend them before Execute
 * runs.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using Valdezo;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Const;

/// <summary>
/// 引数で渡されたMasterCard.Card_idからアセット及びライン等をダウンロードする
/// </summary>
public class GameObjectDownLoader : MonoBehaviour
{
	/// <summary>
	/// Batch that is actually passed to the download manager; Execute appends voice names first and
	/// image names second, and nothing in this class empties it.
	/// </summary>
	List<string>	download_object_list = new List<string>();	//ダウンロードするアセットリスト

	public List<string> card_voice_list = new List<string>();	//ダウンロードするカードボイスリスト
	public List<string> card_image_list = new List<string>();	//ダウンロードするカードイメージリスト

	/// <summary>
	/// 指定したカードがMasterDataにあるか調べます <br/>
	/// なければ削除する
	/// </summary>
	void VerificationMasterData( ref List<int> card_id_list )
	{
		// Keyed by Card_id so that each membership test in RemoveAll is a dictionary lookup;
		// ToDictionary throws if the master table holds the same Card_id twice.
		var masterDictionary = DataManager.MasterData.MasterCard.ToDictionary
			(
				x => x.Card_id,
				x => x
			);
		//MasterCardにないCardを削除する
		card_id_list.RemoveAll( x => masterDictionary.ContainsKey( x ) == false );
	}

	/// <summary>
	/// ダウンロードリストの初期化
	/// </summary>
	public void Initialize( int card_id, bool dlCard, bool dlVoice )
	{
		// Wraps the single id in a list so that the list overload does all of the filtering.
		var card_id_list = new List<int>();
		card_id_list.Add( card_id );
		Initialize( card_id_list, dlCard, dlVoice );
	}

	/// <summary>
	/// ダウンロードリストの初期化
	/// </summary>
	public void Initialize( List<int> card_id_list, bool dlCard, bool dlVoice )
	{
		//nullか個数の確認
		if ( card_id_list == null || card_id_list.Count <= 0 )
		{
			// A null or empty list logs an error and leaves both download lists as they were.
			Dbg.Error( "null list was given" );
			return;
		}
		//重複している項目を削除する
		card_id_list = card_id_list.Distinct().ToList();
		//MasterDataにないカードを削除する
		VerificationMasterData( ref card_id_list );
		//カード画像のダウンロードリストを作る
		if ( dlCard )
		{
			MakeCardImageList( card_id_list );
		}
		//カードボイスのダウンロードリストを作る
		if ( dlVoice )
		{
			MakeCardVoiceList( card_id_list );
		}
	}

	/// <summary>
	/// ダウンロードを開始する
	/// </summary>
	public void Execute( System.Action callback = null, DownloadShow show_type = DownloadShow.Full )
	{
		// With nothing to fetch, the callback runs at once and synchronously, and the download
		// manager is never called.
		if ( card_voice_list.Count == 0 && card_image_list.Count == 0 )
		{
			if ( callback != null )
			{
				callback();
			}
			return;
		}
		if ( card_voice_list.Count != 0 )
		{
			download_object_list.AddRange( card_voice_list.ToArray() );	
		}
		if ( card_image_list.Count != 0 )
		{
			download_object_list.AddRange( card_image_list.ToArray() );
		}
		// The merged names go to the manager as an array; the wrapper calls the caller's callback
		// only if one was given.
		Singleton<AssetDownloadManager>.Instance.Download
		(
			() =>
			{
				if ( callback != null )
				{
					callback();
				}
			},
			show_type,
			DownloadType.Asset,
			false,
			null,
			download_object_list.ToArray()
 		);
	}

	/// <summary>
	/// カードに設定されているボイスをリストに登録する
	/// </summary>
	public void MakeCardVoiceList( List<int> card_id_list )
	{
		for( int i = 0; card_id_list.Count > i; i++ )
		{
			OrganizeCardVoiceNameToList( card_id_list[ i ] );	
		}
	}

	/// <summary>
	/// カードIDからカードボイスファイル名を登録
	/// フォルダは同じで、アセット名が異なるため一つのリストで管理する
	/// </summary>
	void OrganizeCardVoiceNameToList( int card_id = 0 )
	{ 
		string stringCardId = card_id.ToString();
		if ( stringCardId == null )
		{
			return;
		}
		MasterCard masterCard = FindData.GetMasterCard( card_id );
		if( masterCard == null )
		{
			return;
		}
		// ボイスの存在判定が非効率でアレだなぁ
		List<MasterLinesCard> listMasterCard = FindData.GetMasterLinesCard( masterCard.Group_id, true, 0 );
		// Voice names are added only when the card's group has line entries in master data; an
		// unknown card or an empty lines list adds nothing for that id.
		if( listMasterCard == null || listMasterCard.Count <= 0 )
		{
			return;
		}
		// Keeps the first seven characters of the id's decimal text, so the id must have at least
		// seven digits or Substring throws; for example, card_id 123456789 yields 1234567.acb and
		// c_igv1234567.acb.
		stringCardId = stringCardId.Substring(0, 7);
		// 通常(最初はデフォルト)
		card_voice_list.Add(stringCardId + ".acb");
		// 衣装違いv
		card_voice_list.Add("c_igv" + stringCardId + ".acb");
	}

	/// <summary>
	/// カード画像ファイルのダウンロードリストを作る
	/// </summary>
	public void MakeCardImageList( List<int> card_id_list )
	{
		for( int i = 0; card_id_list.Count > i; i++ ) 
		{
			OrganizeCardImageName( card_id_list[ i ] );	
		}
	}

	/// <summary>
	/// カードIDからカードアイコンファイル名を登録
	/// </summary>
	void OrganizeCardImageName( int card_id = 0 )
	{
		string stringCardId = card_id.ToString();
		// Names are collected locally so the path prefix can be stripped from every name before
		// any of them reaches card_image_list.
		List<string> nowImageList = new List<string>();	//ダウンロードするカードイメージリスト
		if ( stringCardId == null )
		{
			return;
		}
		// Seven names per card: five single formats plus two standing images with the suffixes _0
		// and _1.
		nowImageList.Add( FileUtility.GetImage( Format.GirlsCard, stringCardId ) );			//編成画面等のサムネイル
		nowImageList.Add( FileUtility.GetImage( Format.GirlsSmallCard, stringCardId ) );	//LIVE選択等サムネイル
		nowImageList.Add( FileUtility.GetImage( Format.GirlsRoundIcon, stringCardId ) );    //丸アイコン
		nowImageList.Add( FileUtility.GetImage( Format.GirlsSquareIcon, stringCardId ) );   //四角アイコン
		nowImageList.Add( FileUtility.GetImage( Format.GirlsStanding, stringCardId + "_0" ) );
		nowImageList.Add( FileUtility.GetImage( Format.GirlsStanding, stringCardId + "_1" ) );
		nowImageList.Add( FileUtility.GetImage( Format.GirlsHeart, stringCardId ) );
		for( int i = 0; nowImageList.Count > i; i++ ) 
		{
			// Strips the local asset-bundle folder prefix (the persistent data path, then /ast/,
			// then the bundle path for an empty name), leaving each entry relative to that folder.
			nowImageList[ i ] = nowImageList[ i ].Replace( FileUtility.GetPersistentDataPath() + "/ast/" + FileUtility.AssetBundlePath(string.Empty), string.Empty );
		}
		for( int i = 0; nowImageList.Count > i; i++ )
		{
			card_image_list.Add( nowImageList[ i ] );
		}
	}
}
