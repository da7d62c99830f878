/*
 * Shows the conditions and first-clear reward for one goal of a song. It sets a title and goal
 * text chosen by goal category, shows one rank sprite for the required rank, and displays the
 * reward's count, caption and icon. The icon is loaded through TextureCacher into a container
 * named after the reward type. Any earlier pending load is stopped first, and the load's callback
 * clears the cached entry. The OK button only closes the dialog.
 */
using UnityEngine;
using System;
using Valdezo.Scene.MusicSelect;
using Valdezo.Utility;
using Valdezo.Dialog;
using Valdezo.Common;
using Valdezo.Data;

namespace Valdezo.Dialog
{
	public class MusicPlayRewardConfirmationPopUp : BaseDialog
	{

		/// <summary>
		/// Base name for texture containers. Loads use this name plus the reward type; stopping
		/// uses the container of the pending load.
		/// </summary>
		private const string rewardContaionerName_ = "MusicPlayRewardConfirmationPopUp";

		/// <summary>
		/// Container name of the pending icon load.
		/// </summary>
		private string loadContainerName_ = rewardContaionerName_;

		[SerializeField]
		private UILabel titleLabel_;
		
		[SerializeField]
		private UILabel goalLabel_;

		[SerializeField]
		private UILabel itemCountLabel_;

		[SerializeField]
		private UILabel itemTextLabel_;

		/// <summary>
		/// OKボタン
		/// </summary>
		public UIButton okButton_;
		
		[SerializeField]
		private UISprite rankCSprite_;
		
		[SerializeField]
		private UISprite rankBSprite_;
		
		[SerializeField]
		private UISprite rankASprite_;
		
		[SerializeField]
		private UISprite rankSSprite_;
		
		/// <summary>
		/// 画像表示
		/// </summary>
		public UITexture texture_;
		
		private string loadQue_ = string.Empty;
	
		/// <summary>
		/// 報酬獲得条件ポップアップ更新
		/// </summary>
		public void OpenDialog(Action complete, MusicSet music, MusicSet.Difficulty difficulty,NewMusicPlayGoalsPopup.GoalCategory goalCategory, NewMusicPlayGoalsPopup.RankState rankState, string goalCount)
		{
			// Opens the base dialog first, wrapping complete so that a null action is skipped.
			OpenDialog(() => {
				
				if(complete != null){complete ();}
				
			}, null);

			//~　タイトル部分
			if(goalCategory == NewMusicPlayGoalsPopup.GoalCategory.Score)
			{
				//スコア
				titleLabel_.text = Localization.Format("MusicRewardType_Score");
				// Goal text is built directly from goalCount, e.g. "5000" gives スコアを「5000」以上; a
				// category other than these three leaves both labels unchanged.
				goalLabel_.text = "スコアを「" + goalCount + "」以上";
			}
			else if(goalCategory == NewMusicPlayGoalsPopup.GoalCategory.Combo)
			{
				//コンボ数
				titleLabel_.text = Localization.Format("MusicRewardType_Combo");
				goalLabel_.text = "最大コンボ数「" + goalCount + "」以上";
			}
			else if(goalCategory == NewMusicPlayGoalsPopup.GoalCategory.Clear)
			{
				//クリア回数
				titleLabel_.text = Localization.Format("MusicRewardType_Clear");
				goalLabel_.text = "クリア回数「" + goalCount + "回」以上";
			}
				
			//ランク
			if(rankState == NewMusicPlayGoalsPopup.RankState.CRank)
			{
				// Exactly one rank sprite is active for each of the four ranks; any other rank
				// value leaves the sprites as they were.
				rankCSprite_.gameObject.SetActive(true);
				rankBSprite_.gameObject.SetActive(false);
				rankASprite_.gameObject.SetActive(false);
				rankSSprite_.gameObject.SetActive(false);
			}
			else if(rankState == NewMusicPlayGoalsPopup.RankState.BRank)
			{
				rankCSprite_.gameObject.SetActive(false);
				rankBSprite_.gameObject.SetActive(true);
				rankASprite_.gameObject.SetActive(false);
				rankSSprite_.gameObject.SetActive(false);
			}
			else if(rankState == NewMusicPlayGoalsPopup.RankState.ARank)
			{
				rankCSprite_.gameObject.SetActive(false);
				rankBSprite_.gameObject.SetActive(false);
				rankASprite_.gameObject.SetActive(true);
				rankSSprite_.gameObject.SetActive(false);
			}
			else if(rankState == NewMusicPlayGoalsPopup.RankState.SRank)
			{
				rankCSprite_.gameObject.SetActive(false);
				rankBSprite_.gameObject.SetActive(false);
				rankASprite_.gameObject.SetActive(false);
				rankSSprite_.gameObject.SetActive(true);
			}
			
			//~　報酬情報の表示
			
			foreach(var reward in difficulty.firstReward)
			{
				// Matches the first-clear reward by comparing Rank and Target with the enum values
				// cast to int, so the enum numbering must match the data. If several rewards
				// match, each starts a new icon load and the last one's labels remain; if none
				// match, the earlier labels and icon stay.
				if(reward.Rank == (int)rankState
				   && reward.Target == (int)goalCategory)
					{
					SetRewardTexture((int)reward.Type, (int)reward.Id);
					
					itemCountLabel_.text = reward.Count.ToString();
					// The caption comes from converting the numeric reward type to a gift item
					// type and then to its count caption.
					itemTextLabel_.text = GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt((int)reward.Type));
				}

			}
		}
		
		/// <summary>
		/// 閉じる
		/// </summary>
		public void OnOKButton()
		{
			// Closes with no extra action and requests the close sound.
			CloseDialog(null, null, true);
		}
		
		/// <summary>
		/// 報酬アイコン
		/// </summary>
		private void SetRewardTexture(int type, int id)
		{
			// Stops the previous load in the container it was queued on; on the first call nothing
			// has been queued yet and the base container is used.
			Singleton<TextureCacher>.Instance.GetContainer (loadContainerName_).StopLoad (loadQue_);
			// The container switches per reward type: type 3 uses
			// "MusicPlayRewardConfirmationPopUp3".
			loadContainerName_ = rewardContaionerName_ + type.ToString ();
			
			// The returned queue handle is kept so that the next call can stop this load.
			loadQue_ = Singleton<TextureCacher>.Instance.GetContainer (loadContainerName_).LoadTexture (texture_, Valdezo.Utility.Format.Reward, type.ToString(), id.ToString (), GetRewardIconTextureCallBack);
			
		}
		
		/// <summary>
		/// アイコンキャッシュ削除
		/// </summary>
		private void GetRewardIconTextureCallBack(string idid)
		{
			// Clears the cache entry keyed by the base name plus the callback's argument; an
			// argument of "3" clears "MusicPlayRewardConfirmationPopUp3".
			TextureCacher.ClearByKey(rewardContaionerName_+ idid.ToString ());
		}
	}
}
