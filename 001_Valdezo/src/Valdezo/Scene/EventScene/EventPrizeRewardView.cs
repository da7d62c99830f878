/*
 * Shows the event's clear-reward list with its reward girl image, scrolled to the last reward the
 * player's total event point has reached. The image stays hidden until its texture finishes
 * loading.
 */
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
	/// <summary>クリア報酬と一連の演出</summary>
	public class EventPrizeRewardView : MonoBehaviour
	{
		[SerializeField]
		ScrollViewEventReward scrollView_;


		[SerializeField]
		UITextureCacher bestRewardTexture_;

		/// <summary>リストを設定する</summary>
		public void SetUp(MasterEvent masterEvent, List<ValdezoEventRewardAll> rewardList)
		{
			//カード表示を非表示
			this.bestRewardTexture_.gameObject.SetActive(false);
			//女の子表示
			{
				this.bestRewardTexture_.LoadTexture(masterEvent.Reward_girl_id.ToString(), this.LoadComplete);
			}

			//スクロールビュー表示
			this.scrollView_.PanelActivate(rewardList, MaxGettedRewardIndex(rewardList));
		}

		public void Deactivate()
		{
			//カード表示を非表示
			this.bestRewardTexture_.gameObject.SetActive(false);
			this.scrollView_.PanelDeactivate();
		}

		private void LoadComplete(string id)
		{
			//カード表示を表示
			this.bestRewardTexture_.gameObject.SetActive(true);
		}

		/// <summary>現在報酬を取れる最大のインデックスを返す</summary>
		private int MaxGettedRewardIndex(List<ValdezoEventRewardAll> rewardList)
		{
			// The scan treats the list as ordered by rising EventPoint. With points 100, 200, 300,
			// a total at or below 100 returns 0, a total of 200 or 250 returns 1, and 300 or more
			// falls through to Count - 2, here also 1.
			int previousEventPoint = 0;
			int totalEventPoint = DataManager.PlayerData.EventInfo.TotalEventPoint;

            for (int i = 0; i < rewardList.Count; i++)
			{
				ValdezoEventRewardAll reward = rewardList[i];

				//取得済み報酬が一つもない場合は一個目を返す
				if (totalEventPoint <= rewardList[0].EventPoint)
				{
					return 0;
				}

				//現在の報酬まで入れなかった場合：ひとつ前を返す
				if (previousEventPoint < totalEventPoint && reward.EventPoint > totalEventPoint) {
					if (i > 0) {
						return i - 1;
					} else {
						return 0;
					}
				}

				previousEventPoint = reward.EventPoint;
			}
			//全部獲得している場合、一個前をかえす
			return rewardList.Count - 1 - 1;

		}
	}
}
