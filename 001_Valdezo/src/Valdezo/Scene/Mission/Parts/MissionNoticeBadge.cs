/*
 * Notification badge that shows a count of items and hides itself at zero. Once the count passes
 * the maximum given to InitData, the badge shows that maximum in a separate overflow object. The
 * background width grows with the number of digits. InitData should run before ActivateBadge,
 * because maximCount_ starts at 0 and any positive count would then be treated as an overflow.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.Mission.Parts {
	public class MissionNoticeBadge : MonoBehaviour {

		[SerializeField] private UISprite countBackSprite_		= null;
		[SerializeField] private UILabel countLabel_			= null;
		[SerializeField] private UIWidget countOverObject_		= null;
		[SerializeField] private UILabel countOverLabel_		= null;



		private GameObject cachedGameObject_;
		private int	maximCount_;



		/// <summary>
		/// Looks up gameObject on first use and keeps it, so the badge can be shown or hidden
		/// before InitData runs.
		/// </summary>
		private GameObject CachedGameObject_{
			get{
				if(cachedGameObject_ == null) cachedGameObject_ = gameObject;
				return cachedGameObject_;
			}
		}



		public void InitData(int maxCount){
			DeactivateBadge();
			cachedGameObject_	= this.gameObject;
			maximCount_			= maxCount;
		}

		/// <summary>
		/// A zero or negative count hides the whole badge; a positive count shows it and resizes
		/// it.
		/// </summary>
		public void ActivateBadge(int count){
			if(count <= 0){
				CachedGameObject_.SetActive(false);
			} else {
				CachedGameObject_.SetActive(true);
				SetUpCountLabel(count);
			}
		}

		public void DeactivateBadge(){
			CachedGameObject_.SetActive(false);
		}

		/// <summary>
		/// Example: count 7 gives 1 digit and width Default + Add × 1. With max 99 and count 150,
		/// the badge shows "99" in the overflow object and the width is Default + Add × 3, one more
		/// digit's width than the two digits of 99.
		/// </summary>
		private void SetUpCountLabel(int currentCount){
			if(!IsOverMaxNum(currentCount)){
				countOverObject_.cachedGameObject.SetActive(false);
				countLabel_.cachedGameObject.SetActive(true);

				countLabel_.text = string.Empty + currentCount;

				int digits = currentCount.ToString().Length;
				countBackSprite_.width = MissionUtility.DefaultNoticeBadgeBgSizeX + MissionUtility.AddNoticeBadgeBgSizeX * digits;
			} else {
				countLabel_.cachedGameObject.SetActive(false);
				countOverObject_.cachedGameObject.SetActive(true);

				countOverLabel_.text = string.Empty + maximCount_;

				int digits = maximCount_.ToString().Length;
				countBackSprite_.width = MissionUtility.DefaultNoticeBadgeBgSizeX + MissionUtility.AddNoticeBadgeBgSizeX * (digits+1);
			}
		}

		/// <summary>
		/// A count equal to the maximum is not an overflow; it is shown as a normal number.
		/// </summary>
		private bool IsOverMaxNum(int count){
			if(count > maximCount_) return true;
			return false;
		}

	}
}
