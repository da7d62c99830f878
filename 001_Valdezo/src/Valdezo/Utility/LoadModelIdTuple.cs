/*
 * Gathers the master-data ids that a character model needs: the head, body and shoe costume ids
 * plus a master avatar id, with -1 marking a value that could not be resolved. Four static
 * factories fill it from different inputs: a player avatar id; three player costume ids plus a
 * given avatar id; the prepare data of a play; or a deck plus an avatar id. Costume ids are
 * resolved through DataManager.PlayerData.CostumeList, and avatar ids through FindMasterAvatarId.
 * Because this is a struct, each factory returns a copy the caller owns.
 */
using System;
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Utility
{
	/// <summary>
	/// モデル読み込みに必要なIDのタプル
	/// </summary>
	public struct LoadModelIdTuple
	{
		/// <summary>
		/// マスター用の頭装備ID
		/// </summary>
		public int headCostumeMasterId_{ get; set; }
		/// <summary>
		/// マスター用のボディ装備ID
		/// </summary>
		public int bodyCostumeMasterId_{ get; set; }
		/// <summary>
		/// マスター用の足装備ID
		/// </summary>
		public int shoeCostumeMasterId_{ get; set; }
		/// <summary>
		/// マスター用のAvatarId
		/// </summary>
		public int masterAvatarId_{ get; set; }

		/// <summary>
		/// ポジションで指定した装備IDを取得する
		/// </summary>
		/// <returns>The target position identifier.</returns>
		/// <param name="position">Position.</param>
		public int GetTargetPositionId( CostumePosition position )
		{
			// Maps HEAD, BODY and LEG to their ids; any other position logs an error and returns
			// -1, the same value used for a missing costume, so the result alone cannot tell the
			// two cases apart.
			if( position == CostumePosition.HEAD )
			{
				return this.headCostumeMasterId_;
			}
			else if( position == CostumePosition.BODY )
			{
				return this.bodyCostumeMasterId_;
			}
			else if( position == CostumePosition.LEG )
			{
				return this.shoeCostumeMasterId_;
			}
			Log.Error( "Error positon: " + position );
			return -1;
		}

		/// <summary>
		/// PlayerのAvatarIdを元にロード用の装備タプルを生成する
		/// </summary>
		/// <returns>The model identifier information tuple.</returns>
		/// <param name="userAvatarId">User avatar identifier.</param>
		public static LoadModelIdTuple CreateLoadModelInfoTuple( string userAvatarId, Action errorAction = null )
		{
			LoadModelIdTuple	loadModelInfo = new LoadModelIdTuple();
			PlayerAvatarInfo	mPlayerAvatarInfo;

			// Finds the player's avatar by its PlayerAvatarId string; the first match wins.
			mPlayerAvatarInfo = DataManager.PlayerData.AvatarList.Find( x => x.AvatarInfo.PlayerAvatarId == userAvatarId );
			if( mPlayerAvatarInfo == null )
			{
				Log.Error( "AvatarInfo not Found: " + userAvatarId );
				// Without an avatar, every id is -1, and errorAction runs once before returning.
				loadModelInfo.headCostumeMasterId_ = -1;
				loadModelInfo.bodyCostumeMasterId_ = -1;
				loadModelInfo.shoeCostumeMasterId_ = -1;
				loadModelInfo.masterAvatarId_      = -1;
				if( errorAction != null )
				{
					errorAction();	
				}
				return loadModelInfo;	
			}

			// Each slot without costume info gets -1 on its own; the other slots are still filled.
			if( mPlayerAvatarInfo.HeadCostumeInfo != null )
			{
				loadModelInfo.headCostumeMasterId_ = mPlayerAvatarInfo.HeadCostumeInfo.CostumeId;
			}
			else
			{
				loadModelInfo.headCostumeMasterId_ = -1;
			}
			if( mPlayerAvatarInfo.BodyCostumeInfo != null )
			{
				loadModelInfo.bodyCostumeMasterId_ = mPlayerAvatarInfo.BodyCostumeInfo.CostumeId;
			}
			else
			{
				loadModelInfo.bodyCostumeMasterId_ = -1;
			}
			if( mPlayerAvatarInfo.FootCostumeInfo != null )
			{
				loadModelInfo.shoeCostumeMasterId_ = mPlayerAvatarInfo.FootCostumeInfo.CostumeId;
			}
			else
			{
				loadModelInfo.shoeCostumeMasterId_ = -1;
			}
			// This call may also run errorAction, in which case it falls back to the player's
			// current AvatarId.
			loadModelInfo.masterAvatarId_ = FindMasterAvatarId( mPlayerAvatarInfo, userAvatarId, errorAction );
			return loadModelInfo;
		}

		/// <summary>
		/// ユーザーの装備IDとマスター用のAvatarIdを指定して、ロード用の装備タプルを生成する
		/// </summary>
		/// <returns>The model identifier information tuple.</returns>
		/// <param name="userHeadCostumeId">User head costume identifier.</param>
		/// <param name="userBodyCostumeId">User body costume identifier.</param>
		/// <param name="userShoeCostumeId">User shoe costume identifier.</param>
		/// <param name="masterAvatarId">Master avatar identifier.</param>
		public static LoadModelIdTuple CreateLoadModelInfoTuple
		( 
			string userHeadCostumeId,
			string userBodyCostumeId,
			string userShoeCostumeId,
			int masterAvatarId
		)
		{
			LoadModelIdTuple loadModelInfo = new LoadModelIdTuple();

			// Each id is looked up separately, so a missing one gives -1 without affecting the
			// others.
			loadModelInfo.headCostumeMasterId_	= FindMasterCostumeId( userHeadCostumeId );
			loadModelInfo.bodyCostumeMasterId_	= FindMasterCostumeId( userBodyCostumeId );
			loadModelInfo.shoeCostumeMasterId_	= FindMasterCostumeId( userShoeCostumeId );
			loadModelInfo.masterAvatarId_		= masterAvatarId;

			return loadModelInfo;
		}

		/// <summary>
		/// InGamePrepareDataを参照して、LoadModelIdTupleを生成する
		/// </summary>
		public static LoadModelIdTuple CreateLoadModelInfoTuple( InGamePrepareData prepareData, Action errorAction = null )
		{
			// prepareData is dereferenced here, so it must not be null.
			return CreateLoadModelInfoTuple( prepareData.DeckInfo_, prepareData.PlayerAvatarId_, errorAction );
		}

		/// <summary>
		/// デッキ情報とプレイヤーのアバターIDを指定して、ロード用の装備タプルを生成する
		/// </summary>
		public static LoadModelIdTuple CreateLoadModelInfoTuple( DeckInfo deckInfo, string playerAvatarId, Action errorAction = null )
		{
			// Fields start at 0 from the struct default, so a costume slot whose id never matches
			// in the list stays 0 rather than -1.
			LoadModelIdTuple result = new LoadModelIdTuple();

			var costumeList = DataManager.PlayerData.CostumeList;
			int length = costumeList.Count;
			string headCostumeId = deckInfo.HeadPlayerCostumeId;
			string bodyCostumeId = deckInfo.BodyPlayerCostumeId;
			string footCostumeId = deckInfo.FootPlayerCostumeId;
			bool isHeadFound = false;
			bool isBodyFound = false;
			bool isFootFound = false;

			// Makes one pass over the owned costumes. The else-if chain lets each entry fill at
			// most one slot, testing head first, and the loop stops early once all three slots are
			// found.
			for ( int i = 0; i < length; i++ )
			{
				var playerCostume = costumeList[i].CostumeInfo.PlayerCostumeId;
				if ( isHeadFound == false && headCostumeId == playerCostume )
				{
					result.headCostumeMasterId_ = costumeList[i].MasterCostume.Costume_id;
					isHeadFound = true;
				}
				else if ( isBodyFound == false && bodyCostumeId == playerCostume )
				{
					result.bodyCostumeMasterId_ = costumeList[i].MasterCostume.Costume_id;
					isBodyFound = true;
				}
				else if ( isFootFound == false && footCostumeId == playerCostume )
				{
					result.shoeCostumeMasterId_ = costumeList[i].MasterCostume.Costume_id;
					isFootFound = true;
				}

				if ( isHeadFound && isBodyFound && isFootFound )
				{
					break;
				}
			}
			// The avatar is looked up after the costume scan, so a missing avatar still returns
			// whatever costume ids were found.
			var playerAvatarInfo = FindData.GetPlayerAvatarInfo( playerAvatarId );
			if ( playerAvatarInfo == null )
			{
				Log.Error( "AvatarInfo not Found: " + playerAvatarId );
				result.masterAvatarId_ = -1;
				if ( errorAction != null )
				{
					errorAction();
				}
				return result;
			}
			result.masterAvatarId_ = FindMasterAvatarId( playerAvatarInfo, playerAvatarId, errorAction );

			return result;
		}

		/// <summary>
		/// Returns the master avatar's Avatar_id; if the player avatar has no master avatar, it
		/// logs, runs errorAction, and returns DataManager.PlayerData.AvatarId instead.
		/// </summary>
		static int FindMasterAvatarId( PlayerAvatarInfo playerAvatarInfo, string playerAvatarId, Action errorAction )
		{
			if( playerAvatarInfo.MasterAvatar != null )
			{
				return playerAvatarInfo.MasterAvatar.Avatar_id;
			}
			Log.Error( "Avatar not Found: " + playerAvatarId );
			if( errorAction != null )
			{
				errorAction();
			}
			return DataManager.PlayerData.AvatarId;
		}

		/// <summary>
		/// Searches linearly by player costume id; no matching entry, or an entry without a master
		/// costume, gives -1 and logs a warning.
		/// </summary>
		static int FindMasterCostumeId( string userCostumeId )
		{
			var item = DataManager.PlayerData.CostumeList.Find
			(
				x =>
				{
					return ( x.CostumeInfo.PlayerCostumeId == userCostumeId );
				}
			);
			if ( item == null || item.MasterCostume == null )
			{
				Log.Warning( "PlayerCostumeInfo is not Found. is it Uniform? " + userCostumeId );
				return -1;
			}
			return item.MasterCostume.Costume_id;
		}

		public override string ToString ()
		{
			return string.Format ("[LoadModelIdTuple: headCostumeMasterId_={0}, bodyCostumeMasterId_={1}, shoeCostumeMasterId_={2}, masterAvatarId_={3}]", headCostumeMasterId_, bodyCostumeMasterId_, shoeCostumeMasterId_, masterAvatarId_);
		}
	}
}
