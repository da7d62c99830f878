/*
 * Controls the gacha screen's header, ticket header, centre-girl object and tab badges. Start
 * hides everything through InitializeObjects, ties the ticket texture cacher to a cache key that
 * OnDestroy clears, and wires the centre-girl button to fade to the invitation screen. Callers
 * then pick a layout: Initialize for the pay-and-free view or its result, SetUpTicketView or
 * SetUpNoTicketView for the ticket tabs, and SetUpTicketResultView for ticket results. The setups
 * only turn objects on, so a previous layout's badges stay visible unless InitializeObjects runs
 * first.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Scene.Gacha
{
	public class GachaDisplayObjectController : MonoBehaviour
	{
		#region constant field

		/// <summary>
		/// チケットを使う用のガチャの場所
		/// </summary>
		private const int TICKET_GACHA_INDEX = 0;

		/// <summary>
		/// チケットがある場合，ボタンのOffset
		/// </summary>
		private const int TICKET_VIEW_BUTTON_OFFSET = 109;

		/// <summary>
		/// チケットがない場合，ボタンのOffset
		/// </summary>
		private const int NO_TICKET_VIEW_BUTTON_OFFSET = 380;

		/// <summary>
		/// Key shared by ticketTexture and OnDestroy, so textures this controller loads are cleared
		/// together when it is destroyed.
		/// </summary>
		private const string CACHE_KEY = "GachaDisplayObjectController";

		#endregion


		#region property field

		public enum BadgeType
		{
			None,
			PayTabBadge,
			TicketBadge,
			FreeTabBadge,
			CenterButtonBadge
		}

		#endregion

		#region inspector field
		/// <summary>
		/// ヘッダー
		/// </summary>
		[SerializeField]
		private GameObject gachaHeaderGO;

		/// <summary>
		/// センターちゃんオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject centerGirlGO;

		/// <summary>
		/// センターちゃんボタン
		/// </summary>
		[SerializeField]
		private UIButton centerGirlButton;

		/// <summary>
		/// 有償ガチャバッジオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject payBadgeGO;

		/// <summary>
		/// 一般チケットバッジオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject ticketBadgeGO;

		/// <summary>
		/// 無料無償ガチャバッジオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject freeBadgeGO;

		/// <summary>
		/// センターちゃん招待バッジオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject centerBadgeGO;

		/// <summary>
		/// 幸運ガチャストーンの個数
		/// </summary>
		[SerializeField]
		private UILabel luckStoneLabel;

		/// <summary>
		/// チケットガチャのチケット名
		/// </summary>
		[SerializeField]
		private GameObject ticketHeaderGO;

		/// <summary>
		/// チケットの名前(ガチャタブタブ)
		/// </summary>
		[SerializeField]
		private UILabel ticketNameLabel; 

		/// <summary>
		/// チケットの枚数
		/// </summary>
		[SerializeField]
		private UILabel ticketCountLabel;

		/// <summary>
		/// チケット画像
		/// </summary>
		[SerializeField]
		private Valdezo.Common.UITextureCacher ticketTexture;

		#endregion


		#region enum field
		/// <summary>
		/// 表示タイプ
		/// </summary>
		public enum ViewType
		{
			None,
			PayAndFree,			//有料，無料画面
			Ticket,				//チケットがある場合の画面
			NoTicket,			//チケットがない場合の画面
			PayAndFreeResult, 	//有料，無料の結果画面
			TicketResult		//チケットの結果画面
		} 

		#endregion

		#region unity events

		private void Start()
		{
			InitializeObjects();
			ticketTexture.ContainerKey_ = CACHE_KEY;
			// EventDelegate.Set replaces any handlers already on the button's onClick with this
			// one.
			EventDelegate.Set(this.centerGirlButton.onClick, () =>  {
				MainSoundManager.Instance_.PlaySE("se_001_ok");
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.InvitationCenter, Color.black, false);
			});

		}

		private void OnDestroy()
		{
			TextureCacher.ClearByKey(CACHE_KEY);
			this.ticketTexture = null;
		}

		#endregion


		#region public methods

		/// <summary>
		/// 表示の切り替えを行う
		/// </summary>
		/// <param name="type">切り替えたい表示のタイプ</param>
		public void Initialize(ViewType type)
		{
			switch (type)
			{
				case ViewType.PayAndFree:
					// The free badge shows only when FreeChance is exactly 1; 0 or any other count
					// leaves it hidden.
					bool isFreeChance = Singleton<GachaParameter>.Instance.FreeGachaStatus.FreeChance == 1;
					bool isEnoughTicket = Singleton<GachaParameter>.Instance.HasAnyAvailableTicket();

					SetUpPayAndFreeView(isFreeChance, isEnoughTicket);
					break;
				case ViewType.PayAndFreeResult:
					gachaHeaderGO.SetActive(true);
					break;
				// Ticket and NoTicket have their own setup methods; asking Initialize for them, or
				// for any other value, only logs an error.
				case ViewType.Ticket:
				case ViewType.NoTicket:
				default:
					Debug.Log.Error("unknown view type");
					break;
			}
		}

		/// <summary>
		/// 幸運の石の個数をセットする
		/// </summary>
		/// <param name="num">ラベルに表示する数</param>
		public void SetLuckStone(int num)
		{
			luckStoneLabel.text = num.ToString();
		}

		/// <summary>
		/// 表示の初期化
		/// </summary>
		public void InitializeObjects()
		{
			payBadgeGO.SetActive(false);
			ticketBadgeGO.SetActive(false);
			freeBadgeGO.SetActive(false);
			centerBadgeGO.SetActive(false);
			gachaHeaderGO.SetActive(false);
			ticketHeaderGO.SetActive(false);
			centerGirlGO.SetActive(false);
			// The reset matters because SetUpNoTicketView adds its offset to the current position;
			// without it, each no-ticket setup would move the centre girl another 380 along x.
			centerGirlGO.transform.localPosition = Vector3.zero;
		}
		#endregion

		#region private methods

		/// <summary>
		/// 表示用のオブジェクトを初期化する
		/// </summary>
		/// <param name="isFreeChance">無料回数があるかどうか</param>
		/// <param name="isEnoughTicket">チケットが足りるかどうか</param>
		private void SetUpPayAndFreeView(bool isFreeChance, bool isEnoughTicket)
		{
			gachaHeaderGO.SetActive(true);
			centerGirlGO.SetActive(true);
				
			//無料引ける回数
			if (isFreeChance) {
				this.freeBadgeGO.SetActive(true);
			}

			if (isEnoughTicket) {
				this.ticketBadgeGO.SetActive(true);
			}

			// Any nonzero result from IsShowBadge counts as showing the invitation badge.
			if (BrowseUtility.IsShowBadge(BadgeCategory.CenterGirlInvite) != 0) {
				this.centerBadgeGO.SetActive (true);
			}


		}

		/// <summary>
		/// チケット用の表示情報をセットする
		/// </summary>
		/// <param name="info">チケット情報</param>
		public void SetUpTicketView(TicketInfo info, int gachaId)
		{
			bool isFreeChance = Singleton<GachaParameter>.Instance.FreeGachaStatus.FreeChance == 1;
			ticketHeaderGO.SetActive(true);
			centerGirlGO.SetActive(true);

			if (isFreeChance) {
				this.freeBadgeGO.SetActive(true);
			}

			// The ticket badge depends on any ticket being available, not on the ticket passed in.
			bool isEnoughTicket = Singleton<GachaParameter>.Instance.HasAnyAvailableTicket();
			if (isEnoughTicket) {
				this.ticketBadgeGO.SetActive(true);
			}

			if (BrowseUtility.IsShowBadge(BadgeCategory.CenterGirlInvite) != 0) {
				this.centerBadgeGO.SetActive (true);
			}

			// 警告回避のためのコード 上記と同じもの
			// チケット表示する中央ちゃんデフォルトポジション(GachaScene.prefab)
			var vec3 = centerGirlGO.transform.localPosition;
			centerGirlGO.transform.localPosition = vec3;

			ticketNameLabel.text = info.TicketName;
			ticketCountLabel.text = info.TicketCount.ToString();

			// The ticket image key is the gacha id as a string, e.g. gacha 42 loads "42", cached
			// under CACHE_KEY.
			ticketTexture.LoadTexture(gachaId.ToString());
		}

		/// <summary>
		/// チケットを持っていないため，表示オブジェクトのポジションを調整する
		/// </summary>
		public void SetUpNoTicketView()
		{
			bool isFreeChance = Singleton<GachaParameter>.Instance.FreeGachaStatus.FreeChance == 1;
			centerGirlGO.SetActive(true);
			if (isFreeChance) {
				this.freeBadgeGO.SetActive(true);
			}


			if (BrowseUtility.IsShowBadge(BadgeCategory.CenterGirlInvite) != 0) {
				this.centerBadgeGO.SetActive (true);
			}

			//チケット表示のセンターちゃんのポジション -> デフォルトの位置にいく
			Vector3 vec3 = centerGirlGO.transform.localPosition;
			// Moves the centre girl 380 along x from where it is, e.g. from x 0 after
			// InitializeObjects to x 380.
			vec3.x += NO_TICKET_VIEW_BUTTON_OFFSET;
			centerGirlGO.transform.localPosition = vec3;
		}

		/// <summary>
		/// チケットの結果画面のセットアップ
		/// </summary>
		/// <param name="ticketInfo">チケットの情報</param>
		public void SetUpTicketResultView(TicketInfo ticketInfo)
		{
			// Only the ticket header and count are refreshed; the name label and image keep what
			// SetUpTicketView set.
			ticketHeaderGO.SetActive(true);
			ticketCountLabel.text = ticketInfo.TicketCount.ToString();
		}
		#endregion
	}
}
