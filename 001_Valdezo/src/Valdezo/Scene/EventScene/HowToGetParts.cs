/*
 * A reward-list row that explains how a reward is earned. Each SetUp overload fills the same three
 * labels: one from a point threshold with the event's point name, the other from a ranking range.
 */
using Valdezo.Data;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
	public class HowToGetParts : ScrollRowBase
	{
		[SerializeField] private UILabel pointNameLabel_;
		[SerializeField] private UILabel needPointNumLabel_;
		[SerializeField] private UILabel howToPtLabel_;

        public void SetUp(ValdezoEventRewardAll eventPtReward)
		{
			var eventType = (EventUtility.EventType)DataManager.PlayerData.EventInfo.EventType;
			SetPointName(EventUtility.GetEventPtName(eventType) + "：");
			// The localized format gets EventPoint as its only argument; the ranking overload
			// passes RankHigh and then RankLower.
			SetNeedPoint(string.Format(Localization.Get("Event_HowToGet_Pt"), eventPtReward.EventPoint));
			SetHowToPtLabel(Localization.Get("Event_HowToGet_PtFooter"));
		}
		
		public void SetUp(ValdezoEventRewardRanking eventRankingReward)
		{
			SetPointName(Localization.Get("Event_HowToGet_RankHeader") + "：");
			SetNeedPoint(string.Format(Localization.Get("Event_HowToGet_Ranking"), eventRankingReward.RankHigh, eventRankingReward.RankLower));
			SetHowToPtLabel(Localization.Get("Event_HowToGet_RankFooter"));
		}

		void SetPointName(string name)
		{
			pointNameLabel_.text = name;
		}
		
		void SetNeedPoint(string needPointStr)
		{
            needPointNumLabel_.text = needPointStr;
		}


		void SetHowToPtLabel(string howToName)
		{
			howToPtLabel_.text = howToName;
		}

	}
}
