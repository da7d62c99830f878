/*
 * Shows a rank as sprites. Setting Rank clamps the value to 1..21 with ConvertRankToImageNo.
 * SetImage then either builds a number sprite and a letter sprite for ranks 1–20, or shows only
 * the MAX icon for 21.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Debug;


namespace Valdezo.Scene.Avatar.AvatarDetail
{
	///	<summary>
	///	Rank icon.
	///	</summary>
	[RequireComponent(typeof(UIWidget))]
	public sealed class RankIcon : MonoBehaviour
	{
        #region members
		///	<summary>
		///	The note icon.
		///	</summary>
		[SerializeField] private UISprite noteIcon = null;
		
		///	<summary>
		///	rank_textアイコン
		///	</summary>
		[SerializeField] private UISprite rankTextIcon = null;


		///	<summary>
		///	MAXアイコン
		///	</summary>
		[SerializeField] private UISprite maxIcon = null;

		///	<summary>
		///	ランク
		///	</summary>
		[SerializeField] private int rank = 1;
        #endregion // member


        #region validate
		///	<summary>
		///	ランク
		///	</summary>
		public int Rank
		{
			get
			{
				return this.rank;
			}
			set
			{
				this.rank = value;
				// The field keeps the raw value and only the image number is clamped, so Rank = 0
				// stores 0 but draws image 1.
				SetImage(ConvertRankToImageNo(this.rank));
			}
		}	

		///	<summary>
		///	表示を更新
		///	</summary>
		private void Reflesh()
		{
			SetImage(ConvertRankToImageNo(this.Rank));
		}
		
		///	<summary>
		///	画像設定
		///	</summary>
		private void SetImage(int rankImageNo)
		{
			//ランクレベル判定用
			bool isMax = false;
			string rankText = "c";

			// Bands of five: 1–5 give "c", 6–10 "b", 11–15 "a" and 16–20 "s". Anything above 20,
			// which after clamping is only 21, takes the MAX branch.
			if(rankImageNo <= 5)
			{
				rankText = "c";
			}
			else if(rankImageNo <= 10)
			{
				rankText = "b";
			}
			else if(rankImageNo <= 15)
			{
				rankText = "a";
			}
			else if(rankImageNo <= 20)
			{
				rankText = "s";
			}
			else
			{
				isMax = true;
			}
	
			//表示する画像の決定
			if(isMax == true)
			{
				// In the MAX case the sprite names keep their previous values; only visibility
				// changes.
				this.noteIcon.cachedGameObject.SetActive(false);
				this.rankTextIcon.cachedGameObject.SetActive(false);
				this.maxIcon.cachedGameObject.SetActive(true);
			}
			else
			{
				// The number is zero-padded to two digits. For example, image 7 gives
				// "rnk_friendship_07" with letter sprite "rnk_friendship_b".
				this.noteIcon.spriteName = string.Format("rnk_friendship_{0:00}",rankImageNo);
				this.rankTextIcon.spriteName = "rnk_friendship_" + rankText;
				this.noteIcon.cachedGameObject.SetActive(true);
				this.rankTextIcon.cachedGameObject.SetActive(true);
				this.maxIcon.cachedGameObject.SetActive(false);
			}
		}
		
		///	<summary>
		///	ランクを画像番号に変換
		///	</summary>
		private int ConvertRankToImageNo(int rank)
		{
			const int min = 1;
			//ランク値は 1 ～ 21 の範囲
			const int max = 21;
			

			// Zero or negative ranks become 1 and values over 21 become 21, so SetImage only
			// receives 1..21.
			if(rank <= 0){
				rank = min;
			}else if(rank > max){
				rank = max;
			}
			return rank;
		}
	
        #endregion // validate

	}
}
