/*
 * Gathers one avatar's player record, its avatar, character and level master data, and its three
 * costume records into read-only properties for in-game use. The parameterless constructor leaves
 * every reference null and the rank at 0. The four-string constructor looks each item up through
 * FindData. If the avatar lookup returns null, it stops there and leaves all other properties
 * unset.
 */
using System;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {
	/// <summary>
	/// インゲーム内のアバターのデータクラス
	/// </summary>
	[Serializable]
	public class InGameAvatarData {

		#region プロパティー

		/// <summary>アバター情報</summary>
		public PlayerAvatarInfo PlayerAvatarInfo_ { get; private set; }

		/// <summary>アバターマスター情報</summary>
		public MasterAvatar MasterAvatar_ { get; private set; }

		/// <summary>アバターキャラマスター情報</summary>
		public MasterCharacter MasterCharacter_ { get; private set; }

		/// <summary>アバターレベルマスター情報</summary>
		public MasterAvatarLevel MasterAvatarLevel_ { get; private set; }

		/// <summary>親密度補正の対応するランク</summary>
		public int FriendlyRank_ { get; private set; }

		/// <summary>頭の衣装の情報</summary>
		public PlayerCostumeInfo HeadInfo_ { get; private set; }

		/// <summary>体の衣装の情報</summary>
		public PlayerCostumeInfo BodyInfo_ { get; private set; }

		/// <summary>足の衣装の情報</summary>
		public PlayerCostumeInfo FootInfo_ { get; private set; }

		#endregion

		#region コンストラクタ

		/// <summary>
		/// InGameAvatarDataクラスのデフォルトコンストラクタ( アバターなしフレンドの場合 )
		/// </summary>
		public InGameAvatarData() {
			MasterAvatar_ = null;
			MasterCharacter_ = null;
			MasterAvatarLevel_ = null;
			FriendlyRank_ = 0;
		}

		/// <summary>
		/// InGameAvatarDataクラスのデフォルトコンストラクタ
		/// </summary>
		/// <param name="playerAvatarId">アバターID</param>
		/// <param name="headId">頭の衣装ID</param>
		/// <param name="bodyId">体の衣装ID</param>
		/// <param name="footId">足の衣装ID</param>
		public InGameAvatarData(string playerAvatarId, string headId, string bodyId, string footId) {
			// When this lookup fails, every other property keeps its default: null references and
			// a rank of 0.
			PlayerAvatarInfo_ = Valdezo.Utility.FindData.GetPlayerAvatarInfo(playerAvatarId);
			if(PlayerAvatarInfo_ == null) {
				return ;
			}

			MasterAvatar_ = PlayerAvatarInfo_.MasterAvatar;
			MasterCharacter_ = Valdezo.Utility.FindData.GetMasterCharacter(MasterAvatar_.Character_id);
			MasterAvatarLevel_ = PlayerAvatarInfo_.MasterAvatarLevel;
			// The rank is read straight from the level master, so PlayerAvatarInfo_ must carry one
			// for this line to run.
			FriendlyRank_ = MasterAvatarLevel_.Avatar_friendly_rank;

			// Costumes are looked up only after the avatar lookup succeeded. Each id is looked up
			// on its own call, so one unknown costume id leaves only that property without a
			// record.
			HeadInfo_ = Valdezo.Utility.FindData.GetPlayerCostumeInfo(headId);
			BodyInfo_ = Valdezo.Utility.FindData.GetPlayerCostumeInfo(bodyId);
			FootInfo_ = Valdezo.Utility.FindData.GetPlayerCostumeInfo(footId);
			return ;
		}
		#endregion
	}
}
