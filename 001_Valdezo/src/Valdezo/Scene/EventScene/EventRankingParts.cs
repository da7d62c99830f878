/*
 * Fills one row of the event ranking list from a RankingPlayerInfo. SetUp writes the level, score,
 * nickname and rank, and picks the score header text from the current event type. It also loads
 * the support card's round icon and tints its frame by the matching master card's category.
 */
using UnityEngine;
using Valdezo.Network;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.EventScene
{
	public class EventRankingParts : ScrollRowBase 
	{
		[SerializeField]
		private UILabel levelNum_;
		[SerializeField]
		private UILabel eventPoint_;
		[SerializeField]
		private UILabel eventPointHeaderText_;
		[SerializeField]
		private UILabel nickname_;
		[SerializeField]
		private UISprite rankingIcon_;
		[SerializeField]
		private UISprite normalRankingIcon_;
		[SerializeField]
		private UILabel rankNum_;
		[SerializeField]
		private UILabel normalRankNum_;
		[SerializeField]
		private UITextureCacher girlRoundIcon_;

		public void SetUp (RankingPlayerInfo info)
		{
			SetLevel (info.Level);
			SetEventPoint (info.Score);
			SetEventPointHeaderText ();
			SetNickname (info.Nickname);
			SetRanking (info.Rank);
			SetGirlRoundIcon (info.SupportCardId);
			// Scans every master card; each id match recolours the frame, and no match leaves it
			// unchanged.
			foreach (var card in DataManager.MasterData.MasterCard) {
				if (card.Card_id == info.SupportCardId) {
					SetCardFrame (girlRoundIcon_, card.Category.ConvertValdezoAttributeFromInt ());
				}
			}
		}

		private void SetLevel (int level)
		{
			// For example, level 25 shows as Lv:25.
			levelNum_.text = "Lv:" + level;
		}

		private void SetEventPoint (int eventPoint)
		{
			eventPoint_.text = eventPoint.ToString ();
		}

		private void SetEventPointHeaderText()
		{
			EventUtility.EventType eventType = (EventUtility.EventType)DataManager.PlayerData.EventInfo.EventType;
			string dataKey = string.Empty; 
		
			// Marathon, Ghost and Soul each have their own localization key; any other type is
			// logged, and dataKey stays empty for the lookup.
			switch (eventType) {
			case EventUtility.EventType.Marathon:
				dataKey = "Event_RankingPartsPt";
				break;
			case EventUtility.EventType.Ghost:
				dataKey = "Ghost_Event_RankingPartsPt";
				break;
			case EventUtility.EventType.Soul:
				dataKey = "Soul_Event_RankingPartsPt";
				break;
			default:
				Debug.Log.WithStack ("evenrType is out range. setup case!("+ eventType +")", true);
				break;
			}

			eventPointHeaderText_.text = Localization.Get (dataKey);
		}

		private void SetNickname (string nickname)
		{
			nickname_.text = nickname;
		}

		private void SetRanking (int ranking)
		{
			// Ranks 1 to 3 use the rankingIcon_ sprite, 4 to 99 use normalRankingIcon_ with
			// rankNum_, and 100 upward use only the normalRankNum_ label; a rank of 0 or below
			// falls into the third-place branch.
			if (ranking <= 3) {
				if (ranking == 1) {
					rankingIcon_.gameObject.SetActive (true);
					rankingIcon_.spriteName = "RankingNumber1";

					normalRankingIcon_.gameObject.SetActive (false);
					normalRankNum_.text = string.Empty;
				} else if (ranking == 2) {
					normalRankingIcon_.gameObject.SetActive (false);
					normalRankNum_.text = string.Empty;

					rankingIcon_.gameObject.SetActive (true);
					rankingIcon_.spriteName = "RankingNumber2";
				} else {
					normalRankingIcon_.gameObject.SetActive (false);
					normalRankNum_.text = string.Empty;

					rankingIcon_.gameObject.SetActive (true);
					rankingIcon_.spriteName = "RankingNumber3";
				}
			} else if (ranking < 100) {
				// For example, rank 42 hides the top-three icon and shows 42 in rankNum_.
				rankingIcon_.gameObject.SetActive (false);

				normalRankingIcon_.gameObject.SetActive (true);
				rankNum_.text = ranking.ToString ();
				normalRankNum_.text = string.Empty;
			} else {
				rankingIcon_.gameObject.SetActive (false);
				normalRankingIcon_.gameObject.SetActive (false);

				// Only this branch activates normalRankNum_'s object; the other branches just
				// clear its text.
				normalRankNum_.gameObject.SetActive (true);
				normalRankNum_.text = ranking.ToString ();
			}
		}

		private void SetGirlRoundIcon (int i)
		{
			girlRoundIcon_.LoadTexture (i.ToString ());
		}

		private void SetCardFrame (UITextureCacher icon_, ValdezoAttribute attribute)
		{
			// Requires a child named Flame with a UISprite under the icon; its colour is set to
			// the faint colour for the card's attribute.
			icon_.gameObject.transform.FindChild ("Flame").GetComponent<UISprite> ().color = attribute.GetFaintColorByValdezoAttribute ();
		}
	}
}
