/*
 * Confirms a friend-point multi-draw before it runs. The caller must set CostNum and PlayNum
 * before calling SetUp. SetUp writes the cost message and the player's current gacha points into
 * two parallel label sets and one more points label. Confirming plays a sound and closes the
 * dialog. Only inside the close callback does it request PlayNum free cards from GachaParameter,
 * handing OnCallbackToParent on as the completion callback.
 */
using UnityEngine;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Gacha;

namespace Valdezo.Dialog.Gacha {
	[DisallowMultipleComponent]
	public class FreeGachaTenPopup : GachaPopupBase {

		public static readonly new string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_Free10Popup";

		[SerializeField] GameObject p_PlayTextLabel;
		[SerializeField] GameObject p_FrendPointTextLabel;
		[SerializeField] GameObject p_PlayButtonTextLabel;

		[SerializeField] GameObject s_PlayTextLabel;
		[SerializeField] GameObject s_FrendPointTextLabel;
		[SerializeField] GameObject FriendNonPointLabel;

		//--------------------------------------------------
		// SetUp
		//--------------------------------------------------
		public override void SetUp () {
			// The p_ and s_ sets get identical text; for example CostNum 800 and PlayNum 4 put
			// 800pt and 4 draws into the message, and the button shows 800pt.
			p_PlayTextLabel.GetComponent<UILabel> ().text = "フレンド" + CostNum + "ptを使用して、" + PlayNum + "連フレンド勧誘を行います。";
			p_FrendPointTextLabel.GetComponent<UILabel> ().text = DataManager.PlayerData.PlayerInfo.GachaPoint.ToString ();
			p_PlayButtonTextLabel.GetComponent<UILabel> ().text = CostNum + "pt";

			s_PlayTextLabel.GetComponent<UILabel> ().text = "フレンド" + CostNum + "ptを使用して、" + PlayNum + "連フレンド勧誘を行います。";
			s_FrendPointTextLabel.GetComponent<UILabel> ().text = DataManager.PlayerData.PlayerInfo.GachaPoint.ToString ();
			// All three points labels show the same GachaPoint value read at SetUp time, not a
			// value refreshed later.
			FriendNonPointLabel.GetComponent<UILabel> ().text = DataManager.PlayerData.PlayerInfo.GachaPoint.ToString ();
		}

		public void PlayFreeGachaTenTime() {
			MainSoundManager.Instance_.PlaySE ("se_001_ok");
			Log.Debug ("--- Play Free Gacha Ten Times ---");
			// The card request is placed in CloseDialog's second callback rather than made at
			// once, so it is issued from the close path of this dialog.
			CloseDialog (null, () => {
				ExecFreeGachaTenTime();
			});

		}

		void ExecFreeGachaTenTime() {
			Log.Debug ("--- Exec Free Gacha Ten Times Animation ---");
			// PlayNum is the draw count sent with the request, and OnCallbackToParent is the
			// callback the request receives.
			Singleton<GachaParameter>.Instance.GetFreeGachaCard(PlayNum,OnCallbackToParent);
		}

	}
}
