/*
 * Working copy of the player's deck list for the formation screens. SetUp copies every deck with
 * its own DeckInfo and card list, and targetDeckIndex and targetGirlIndex pick the deck and card
 * slot that the getters and setters act on. Most setters mark targetEdited, MoveLeft and MoveRight
 * cycle through decks with wraparound, and GetTargetDeckRequestUpdate turns the target deck into a
 * save request. Until SetUp fills the list, the null-checked accessors return null or 0 or do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.FormUnit
{
	public class FormUnitTemporaryDeckData 
	{
		#region Properties

		/// <summary>
		/// Index into temporaryDeckList; the accessors do not range-check it, while MoveLeft and
		/// MoveRight keep it within the list.
		/// </summary>
		private int targetDeckIndex = 0;
		public int TargetDeckIndex_ {
			get {
				return targetDeckIndex;
			}
			set {
				targetDeckIndex = value;
			}
		}

		/// <summary>
		/// Slot index into the target deck's card list, used by the card id getter and setter.
		/// </summary>
		private int targetGirlIndex = 0;
		public int TargetGirlIndex_ {
			get {
				return targetGirlIndex;
			}
			set {
				targetGirlIndex = value;
			}
		}

		/// <summary>
		/// Set by the card, costume and PlayerDeckInfo setters, and reset only by SetUp or through
		/// the property.
		/// </summary>
		private bool targetEdited = false;
		public bool TargetEdited_ {
			get {
				return targetEdited;
			}
			set {
				targetEdited = value;
			}
		}

		#endregion

		/// <summary>
		/// Null until SetUp runs, and holds copies that are independent of DataManager's deck list.
		/// </summary>
		public List<PlayerDeckInfo> temporaryDeckList = null;

		/// <summary>
		/// Copies each player deck through CopyDeck, then points back to the first deck and slot
		/// with nothing edited.
		/// </summary>
		public void SetUp()
		{
			// まるまるコピー
			temporaryDeckList = DataManager.PlayerData.DeckList.ConvertAll(CopyDeck);

			targetDeckIndex = 0;

			targetGirlIndex = 0;

			targetEdited = false;
		}

		public PlayerDeckInfo GetTargetDeckData()
		{
			if (temporaryDeckList != null) {
				return temporaryDeckList [targetDeckIndex];
			}
			return null;
		}

		public string GetTargetGirlId()
		{
			if (temporaryDeckList != null) {
				return temporaryDeckList [targetDeckIndex].DeckInfo.PlayerCardIdList [targetGirlIndex];
			}
			return null;
		}

		/// <summary>
		/// Works as a toggle: setting the id already in the slot empties it, and any other id
		/// replaces it. For example, a slot holding X becomes empty for X and becomes Y for Y; both
		/// cases mark the data edited.
		/// </summary>
		public void SetTargetGirlId(string playerCardId)
		{
			if (temporaryDeckList != null) {

				if (temporaryDeckList [targetDeckIndex].DeckInfo.PlayerCardIdList [targetGirlIndex] != playerCardId) {
					temporaryDeckList [targetDeckIndex].DeckInfo.PlayerCardIdList [targetGirlIndex] = playerCardId;
				}
				else {
					temporaryDeckList [targetDeckIndex].DeckInfo.PlayerCardIdList [targetGirlIndex] = string.Empty;
				}

				// 編集
				targetEdited = true;
			}
		}

		public void SetTargetHeadCostumeId(string playerCostumeId)
		{
			if (temporaryDeckList != null) {
				temporaryDeckList [targetDeckIndex].DeckInfo.HeadPlayerCostumeId = playerCostumeId;
				// 編集
				targetEdited = true;
			}
		}

		/// <summary>
		/// Resolves the stored player costume id through FindData and returns its CostumeId, or 0
		/// when nothing is found or SetUp has not run; the Body and Foot getters work the same way.
		/// </summary>
		public int GetTargetHeadCostumeId()
		{
			if (temporaryDeckList != null) {
				var playerCostumeInfo = FindData.GetPlayerCostumeInfo(temporaryDeckList[targetDeckIndex].DeckInfo.HeadPlayerCostumeId);
				if (playerCostumeInfo != null) {
					return playerCostumeInfo.CostumeInfo.CostumeId;
				}
			}
			return 0;
		}

		public void SetTargetBodyCostumeId(string playerCostumeId)
		{
			if (temporaryDeckList != null) {
				temporaryDeckList [targetDeckIndex].DeckInfo.BodyPlayerCostumeId = playerCostumeId;
				// 編集
				targetEdited = true;
			}
		}

		public int GetTargetBodyCostumeId()
		{
			if (temporaryDeckList != null) {
				var playerCostumeInfo = FindData.GetPlayerCostumeInfo(temporaryDeckList[targetDeckIndex].DeckInfo.BodyPlayerCostumeId);
				if (playerCostumeInfo != null) {
					return playerCostumeInfo.CostumeInfo.CostumeId;
				}
			}
			return 0;
		}

		public void SetTargetFootCostumeId(string playerCostumeId)
		{
			if (temporaryDeckList != null) {
				temporaryDeckList [targetDeckIndex].DeckInfo.FootPlayerCostumeId = playerCostumeId;
				// 編集
				targetEdited = true;
			}
		}

		public int GetTargetFootCostumeId()
		{
			if (temporaryDeckList != null) {
				var playerCostumeInfo = FindData.GetPlayerCostumeInfo(temporaryDeckList[targetDeckIndex].DeckInfo.FootPlayerCostumeId);
				if (playerCostumeInfo != null) {
					return playerCostumeInfo.CostumeInfo.CostumeId;
				}
			}
			return 0;
		}

		/// <summary>
		/// Replaces the slot's object with a copy of the given one, unlike the RequestDeckUpdate
		/// overload, which writes into the existing one.
		/// </summary>
		public void SetTargetDeckData(PlayerDeckInfo info)
		{
			if (temporaryDeckList != null) {
				temporaryDeckList [targetDeckIndex] = CopyDeck (info);
				// 編集
				targetEdited = true;
			}
		}

		/// <summary>
		/// Writes the request's values into the existing target deck instead of replacing it.
		/// DeckIndex is left as it is, and cards are copied up to the request array's length, so
		/// the target list must be at least that long; this overload does not set targetEdited.
		/// </summary>
		public void SetTargetDeckData(RequestDeckUpdate param)
		{
			if (temporaryDeckList != null) {
		
				temporaryDeckList [targetDeckIndex].DeckInfo.Name = param.Name;
				temporaryDeckList [targetDeckIndex].DeckInfo.PlayerAvatarId = param.PlayerAvatarId;
				temporaryDeckList [targetDeckIndex].DeckInfo.HeadPlayerCostumeId = param.HeadPlayerCostumeId;
				temporaryDeckList [targetDeckIndex].DeckInfo.BodyPlayerCostumeId = param.BodyPlayerCostumeId;
				temporaryDeckList [targetDeckIndex].DeckInfo.FootPlayerCostumeId = param.FootPlayerCostumeId;

				for (int i = 0; i < param.PlayerCardIdList.Length; i++) {
					temporaryDeckList [targetDeckIndex].DeckInfo.PlayerCardIdList [i] = param.PlayerCardIdList [i];
				}
			}
		}

		/// <summary>
		/// Always returns a new request; when SetUp has not run, its fields keep their defaults. An
		/// empty name becomes the localized default format filled with DeckIndex, as in
		/// FormUnitChangeOrderDisplay.
		/// </summary>
		public RequestDeckUpdate GetTargetDeckRequestUpdate()
		{
			RequestDeckUpdate param = new RequestDeckUpdate ();

			if (temporaryDeckList != null) {

				var info = GetTargetDeckData ().DeckInfo;
				param.DeckIndex = info.DeckIndex;
				param.PlayerAvatarId = info.PlayerAvatarId;
				param.Name = info.Name;

				if (string.IsNullOrEmpty (param.Name)) {
					param.Name = string.Format (Localization.Get ("FormUnit_Default_DeckName"), param.DeckIndex);
				}

				param.HeadPlayerCostumeId = info.HeadPlayerCostumeId;
				param.BodyPlayerCostumeId = info.BodyPlayerCostumeId;
				param.FootPlayerCostumeId = info.FootPlayerCostumeId;

				param.PlayerCardIdList = new string[info.PlayerCardIdList.Count];

				for (int i = 0; i < info.PlayerCardIdList.Count; i++) {
					param.PlayerCardIdList [i] = info.PlayerCardIdList [i];
				}
			}
			return param;
		}

		/// <summary>
		/// Steps back and wraps to the last deck, so with three decks index 0 becomes 2.
		/// </summary>
		public void MoveLeft()
		{
			targetDeckIndex--;
			if (targetDeckIndex < 0) {
				targetDeckIndex = temporaryDeckList.Count - 1;
			}
		}

		/// <summary>
		/// Steps forward and wraps to the first deck, so with three decks index 2 becomes 0.
		/// </summary>
		public void MoveRight()
		{
			targetDeckIndex++;
			if (targetDeckIndex > temporaryDeckList.Count - 1) {
				targetDeckIndex = 0;
			}
		}


		/// <summary>
		/// A copy of the deck with its own card list, so edits here leave player data as it was
		/// until a request is sent.
		/// </summary>
		private static PlayerDeckInfo CopyDeck(PlayerDeckInfo deck)
		{
			var info = deck.DeckInfo;
			var copy = new DeckInfo ();
			copy.PlayerDeckId = info.PlayerDeckId;
			copy.DeckIndex = info.DeckIndex;
			copy.Name = info.Name;
			copy.PlayerAvatarId = info.PlayerAvatarId;
			copy.HeadPlayerCostumeId = info.HeadPlayerCostumeId;
			copy.BodyPlayerCostumeId = info.BodyPlayerCostumeId;
			copy.FootPlayerCostumeId = info.FootPlayerCostumeId;
			copy.PlayerCardIdList = new List<string> (info.PlayerCardIdList);
			// Only DeckInfo is rebuilt; DeckDetail is assigned as it is.
			return new PlayerDeckInfo { DeckInfo = copy, DeckDetail = deck.DeckDetail };
		}

		/// <summary>
		/// Logs the target deck's fields, then only its non-empty card slots; count still advances
		/// for empty slots, so each logged index is the card's real slot.
		/// </summary>
		private void DumpTargetDataLog()
		{
			Log.Debug ("targetDeckIndex = " + targetDeckIndex);
			Log.Debug ("targetGirlIndex = " + targetGirlIndex);
			Log.Debug ("------------------------------------");
			Log.Debug ("targetData PlayerDeckId = " + temporaryDeckList[targetDeckIndex].DeckInfo.PlayerDeckId);
			Log.Debug ("targetData DeckIndex = " + temporaryDeckList[targetDeckIndex].DeckInfo.DeckIndex);
			Log.Debug ("targetData Name = " + temporaryDeckList[targetDeckIndex].DeckInfo.Name);
			Log.Debug ("targetData HeadPlayerCostumeId = " + temporaryDeckList[targetDeckIndex].DeckInfo.HeadPlayerCostumeId);
			Log.Debug ("targetData BodyPlayerCostumeId = " + temporaryDeckList[targetDeckIndex].DeckInfo.BodyPlayerCostumeId);
			Log.Debug ("targetData FootPlayerCostumeId = " + temporaryDeckList[targetDeckIndex].DeckInfo.FootPlayerCostumeId);

			int count = 0;
			foreach (var card in temporaryDeckList[targetDeckIndex].DeckInfo.PlayerCardIdList)
			{
				if (!string.IsNullOrEmpty(card)) {
					Log.Debug ("targetData PlayerCard Id = " + card + "index = " + count);
				}
				count++;
			}
		}

		private void DumpTargetGirlIdLog()
		{
			Log.Debug ("target GirlIndex PlayerCard Id = " +  temporaryDeckList[targetDeckIndex].DeckInfo.PlayerCardIdList[targetGirlIndex]);
		}
	}
}
