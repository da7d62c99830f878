using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Common.My2dCardView
{
	/// <summary>
	/// The 2D card view of the home screen: shows the cards of the player's last selected unit on
	/// its slide panel.
	/// </summary>
	public class My2dCardViewObj : MonoBehaviour
	{
		[SerializeField]
		private My2dCardSlidePanel slidePanel_;

		/// <summary>
		/// The cards the view shows: those of the unit (deck) the player selected last.
		/// </summary>
		public static List<CardInfo> GetTargetCardList()
		{
			List<CardInfo> cardList = new List<CardInfo>();
			PlayerData playerData = DataManager.PlayerData;
			if (playerData == null || playerData.DeckList == null || playerData.CardList == null)
			{
				return cardList;
			}

			// The server counts decks from 1, the saved choice from 0 (as the unit screen sends it).
			int deckIndex = DataManager.UserPreference.LastSelectedDeckIndex + 1;
			PlayerDeckInfo deck = playerData.DeckList.Find(d => d.DeckInfo != null && d.DeckInfo.DeckIndex == deckIndex);
			if (deck == null || deck.DeckInfo.PlayerCardIdList == null)
			{
				return cardList;
			}

			foreach (string playerCardId in deck.DeckInfo.PlayerCardIdList)
			{
				PlayerCardInfo card = playerData.CardList.Find(c => c.CardInfo != null && c.CardInfo.PlayerCardId == playerCardId);
				if (card != null)
				{
					cardList.Add(card.CardInfo);
				}
			}
			return cardList;
		}

		/// <summary>
		/// Waits for the slide panel to start, fetches the voice library of the target cards' groups (the lines
		/// a touch plays), then shows the target cards on it.
		/// </summary>
		public IEnumerator SetUpTask(MonoBehaviour owner)
		{
			while (!slidePanel_.IsStarted)
			{
				yield return null;
			}
			List<CardInfo> cardList = GetTargetCardList();
			int[] groupIds = cardList.Select(c => Valdezo.Utility.FindData.GetMasterCard(c.CardId)).Where(m => m != null).Select(m => m.Group_id).Distinct().ToArray();
			yield return owner.StartCoroutine(Valdezo.Card.CardVoiceLibraryManager.Instance.GetCharacterVoiceLibrary(groupIds));
			slidePanel_.SetUp(cardList);
		}

		public void Flush()
		{
			slidePanel_.Flush();
		}
	}
}
