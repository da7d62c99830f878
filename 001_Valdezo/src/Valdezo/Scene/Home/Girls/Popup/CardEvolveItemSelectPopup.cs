/*
 * Shows every master evolve item for one card and marks each one as selectable or not.
 * InitWithSetUp looks up the card's item terms and stores them with the selection callback. It
 * then classifies each item, writes the subtitle and money labels, and lets the base class sort
 * and fill the cells. Classification runs in two steps: the draw state compares the owned count
 * with the needed count, and the possible state also takes money and release time into account.
 * All checks go through the scene's shared GirlAdvanceData_.
 */
using Valdezo.Dialog;
using Valdezo.Scene.Home.Girls.Advance;
using Valdezo.Utility;
using System;
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

namespace Valdezo.Scene.Home.Girls.Popup
{
	/// <summary>
	/// カードの進化パーツの選択ポップアップ
	/// </summary>
	public class CardEvolveItemSelectPopup : BaseCardEvolveItemPopup<CardEvolveItemSelectPopup.InData>
	{
		/// <summary>
		/// One row per master item: the draw state records the count comparison, and the possible
		/// state records whether the item can be chosen.
		/// </summary>
		public class InData
		{
			public EvolvePossibleState evolvePossibleState;
			public EvolveCellDrawState evolveCellDrawState;
			public MasterCardEvolveItem masterCardEvolveItem;
		}

		/// <summary>
		/// NGUI color tags placed at the start of label text.
		/// </summary>
		private const string ColorCodeUnavailableEvolveItem = "[ff0000]";
		private const string ColorCodeGalShortage = "[ff0000]";
		private const string ColorCodeItemNotPublicTime = "[ffff00]";

		#region serializ field
		[SerializeField]
		private UILabel subTitleLabel_;

		[SerializeField]
		private UILabel possessGalLabel_;
		[SerializeField]
		private UILabel needGalLabel_;
		#endregion

		private MasterCardEvolveItemTerms masterCardEvolveItemTerms_ = null;
		private Action<GirlAdvanceData.PlayerEvolveItemInfo> selectItemAction_ = null;

		protected override void OnAwake()
		{
			base.OnAwake();

		}

		protected override string GetTitleText()
		{
			return Localization.Get("GirlsEvolveItem_SelectPopup_Header");
		}

		protected override List<InData> SortInData(List<InData> sortData)
		{
			List<InData> ret = new List<InData>();

			var orderedList = sortData.OrderByDescending(data_ => data_.masterCardEvolveItem.Rarity);
			foreach (var sorted_ in orderedList)
			{
				ret.Add(sorted_);
			}

			return ret;
		}

		protected override void SetUpCells(CardEvolveItemCell cell, InData inData)
		{
			cell.SetUpItemEvolveCell(inData.evolvePossibleState, inData.evolveCellDrawState, inData.masterCardEvolveItem, masterCardEvolveItemTerms_, selectItemAction_);
		}

		/// <summary>
		/// Order matters: SetUpCells reads masterCardEvolveItemTerms_ and selectItemAction_, so
		/// both are assigned before SetUpAllCellData runs.
		/// </summary>
		public void InitWithSetUp(PlayerCardInfo cardInfo, Action<GirlAdvanceData.PlayerEvolveItemInfo> selectItemAction)
		{
			masterCardEvolveItemTerms_ = FindData.GetMasterCardEvolveItemTerms(cardInfo.CardInfo.CardId);
			selectItemAction_ = selectItemAction;
			List<InData> evolveItemData = CreateInData(cardInfo, Data.DataManager.MasterData.MasterCardEvolveItem, masterCardEvolveItemTerms_);


			SetSubTitle(cardInfo, masterCardEvolveItemTerms_);
			SetGalLabel(cardInfo);
			SetUpAllCellData(evolveItemData);

		}

		private List<InData> CreateInData(PlayerCardInfo cardInfo, List<MasterCardEvolveItem> masterList,MasterCardEvolveItemTerms masterTerms)
		{
			List<InData> ret = new List<InData>();

			for (int i = 0; i < masterList.Count; i++)
			{
				MasterCardEvolveItem masterItem = masterList[i];
				InData inData = new InData();
				// May be null; GetEvolveCellDrawState treats a null value as a shortage.
				CardEvolveItemInfo itemInfo = FindData.GetCardEvolveItemInfo(masterItem.Card_evolve_item_id);


				EvolveCellDrawState evolveCellDrawState = GetEvolveCellDrawState(itemInfo, masterItem, masterTerms);
				// The possible state depends on the draw state, so it is computed second.
				EvolvePossibleState evolvePossibleState = GetEvolvePossibleState(cardInfo, masterTerms, evolveCellDrawState);

				inData.masterCardEvolveItem = masterItem;
				inData.evolveCellDrawState = evolveCellDrawState;
				inData.evolvePossibleState = evolvePossibleState;

				ret.Add(inData);
			}

			return ret;
		}

		


		
		/// <summary>
		/// ギャルの減少硬貨を設定
		/// </summary>
		private void SetGalLabel(PlayerCardInfo playerCardInfo)
		{
			// Stays empty when money suffices, so the required amount shows in the label's default
			// color.
			string colorCode = string.Empty;
			if (!GirlsScene.girlsData.GirlAdvanceData_.IsEnoughEvolveGal(playerCardInfo))
			{
				colorCode = ColorCodeGalShortage;
			}

			// The required amount is the rarity's evolve cost and the possessed amount is the
			// player's current count; only the required amount is ever tinted.
			needGalLabel_.text = colorCode + girlUtil_.AddCommaToMessage(playerCardInfo.MasterCardRarity.Evolve_money.ToString());
			possessGalLabel_.text = girlUtil_.AddCommaToMessage(Data.DataManager.PlayerData.PlayerInfo.GalCount.ToString());
		}

		/// <summary>
		/// サブタイトルをセット
		/// </summary>
		private void SetSubTitle(PlayerCardInfo cardInfo, MasterCardEvolveItemTerms masterTerms)
		{
			// Checks run in priority order and only the first failure is shown: unavailable terms,
			// then not yet released, then a money shortage; otherwise the normal text appears.
			string text = string.Empty;
			if (!GirlsScene.girlsData.GirlAdvanceData_.IsAvailableEvolveItem(masterTerms))
			{
				//利用できない
				text += ColorCodeUnavailableEvolveItem;
				text += Localization.Get("GirlsEvolveItem_SelectPopup_SubTitle_Unavailable");			
			}
			else if (!GirlsScene.girlsData.GirlAdvanceData_.IsEvolveItemPublicTime(masterTerms))
			{
				//公開時刻前
				text += ColorCodeItemNotPublicTime;
				 // The start date's year, month and day fill the localized format in that order.
				 text+= string.Format(Localization.Get("GirlsEvolveItem_SelectPopup_SubTitle_PublicTime"),masterTerms.Start_date.Year,masterTerms.Start_date.Month,masterTerms.Start_date.Day);
				
			}
			else if (!GirlsScene.girlsData.GirlAdvanceData_.IsEnoughEvolveGal(cardInfo))
			{
				text += ColorCodeGalShortage;
				text += Localization.Get("GirlsEvolveItem_SelectPopup_SubTitle_GalShortage");
			}
			else
			{
				text = Localization.Get("GirlsEvolveItem_SelectPopup_SubTitle_Normal");
			}

			subTitleLabel_.text = text;
		}

		/// <summary>
		/// With a need of 3, owning 2 gives ItemShortage and owning 3 gives Normal. A need of 0 or
		/// less gives Incompatible for this card's terms and this item's rarity.
		/// </summary>
		private EvolveCellDrawState GetEvolveCellDrawState(CardEvolveItemInfo itemInfo, MasterCardEvolveItem masterItem, MasterCardEvolveItemTerms masterTerms)
		{
			int need = GirlsScene.girlsData.GirlAdvanceData_.GetNeedEvolveItemCount(masterTerms, (Rarity)masterItem.Rarity);
			if (need <= 0)
			{
				//必要な進化素材なし
				return EvolveCellDrawState.Incompatible;
			}
			else if (itemInfo == null || need > itemInfo.Count)
			{
				//足りてない
				return EvolveCellDrawState.ItemShortage;
			}

			return EvolveCellDrawState.Normal;
		}

		/// <summary>
		/// Starts as Available, and any single failing check downgrades it. Later checks never
		/// restore it, so the result is Available only when money, release time and draw state all
		/// pass.
		/// </summary>
		private EvolvePossibleState GetEvolvePossibleState(PlayerCardInfo playerCardInfo, MasterCardEvolveItemTerms masterTerms, EvolveCellDrawState evolveState)
		{
			EvolvePossibleState retState = EvolvePossibleState.Available;
			if (!GirlsScene.girlsData.GirlAdvanceData_.IsEnoughEvolveGal(playerCardInfo))
			{
				//ギャルが足りない
				retState = EvolvePossibleState.Unavailable;
			}

			if (!GirlsScene.girlsData.GirlAdvanceData_.IsEvolveItemPublicTime(masterTerms))
			{
				retState = EvolvePossibleState.Unavailable;
			}

			switch (evolveState)
			{
				case EvolveCellDrawState.ItemShortage:
				case EvolveCellDrawState.Incompatible:
					//進化素材が足りない、または対応していないため利用不可能
					retState = EvolvePossibleState.Unavailable;
					break;
				default:
					break;
			}

			return retState;
		}
	}


}
