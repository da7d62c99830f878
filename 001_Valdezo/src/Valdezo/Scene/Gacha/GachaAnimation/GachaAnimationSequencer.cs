/*
 * Plays the gacha reveal by driving an Animator from a queue copied from GachaParameter's results.
 * Start sizes the card and costume textures from the UI root height and calls StartAnimation,
 * which sets the background texture and the Performance, Rarity and changes parameters before
 * raising isStart and isNext. Animation events then alternate: isNextCardDisplay loads the head
 * result's texture and pops it, and NextAnimationState sets the next result's branch or lowers
 * isNext once the queue is empty. Touches either speed the animator up or jump back to Flow01 and
 * advance, and with no results left they run the callback from SetTouchCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Scene.Gacha.GachaAnimation {

public class GachaAnimationSequencer : MonoBehaviour {
	[SerializeField]
	private GameObject GachaCard;
	[SerializeField]
	private GameObject GachaCostume;
	[SerializeField]
	private GameObject PayGachaBGObject;
	[SerializeField]
	private GameObject FreeGachaBGObject;
	/// <summary>
	/// Working queue whose head is the result currently being revealed; isNextCardDisplay removes
	/// it after loading its texture.
	/// </summary>
	private List<GachaResult> gacha_result_list;
	private Animator GachaAnimator;
	/// <summary>
	/// Records whether isNextCardDisplay already ran for the current card;
	/// NextAnimationSetJudgement and ExecTouchCallback call it themselves when this is false, so
	/// the head is consumed before the next branch is chosen.
	/// </summary>
	private bool isCalledisNextCardDisplay_;
	private bool isAnimationStart_;
	/// <summary>
	/// Seconds since the last InitializeAnimationState or NextAnimationState, counted in Update
	/// only after InitializeAnimationState sets isAnimationStart_; ExecTouchCallback compares it
	/// with 0.5.
	/// </summary>
	private float pressDuration_;
	/// <summary>
	/// Run when a touch arrives with no results left, and by TouchOnSkip.
	/// </summary>
	private Action TouchActionCallback;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		GachaAnimator = GetComponent<Animator> ();
		Debug.Log.Debug ("Gacha Animation Sequencer Start");
		// Without an Animator, Start stops here, so neither the texture sizing nor StartAnimation
		// happens from Start.
		if (GachaAnimator == null) {
			Debug.Log.Debug ("gacha animator not found.");
			return;
		}

		var card_cacher = transform.FindChild ("Card").transform.FindChild ("GachaCard").GetComponent<UITextureCacher>();
		// Height is 1.5 times the UI root's active height minus 160, and width is four fifths of
		// the height; e.g. activeHeight 1136 gives 1704 - 160 = 1544 and a width of about 1235.
		card_cacher.height = GameObject.Find ("GachaScene_UIRoot").GetComponent<UIRoot> ().activeHeight * 3 / 2 - 160;
		card_cacher.width = card_cacher.height * 4 / 5;

		var costume_cacher = transform.FindChild ("Card").transform.FindChild ("GachaCard_Costume").GetComponent<UITextureCacher>();
		// The costume texture is square, using the card width for both sides.
		costume_cacher.height = card_cacher.width;
		costume_cacher.width = card_cacher.width;

		StartAnimation ();
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
		if (isAnimationStart_) {
			pressDuration_ += Time.deltaTime;
		}
	}

	#region Animation State Controll

	/// <summary>
	/// Starts the animation.
	/// </summary>
	public void StartAnimation ()
	{
		transform.localScale = new Vector3 (1f, 1f, 1f);
		if (GachaAnimator == null) {
			Debug.Log.Debug ("Animation Can Not Start. GachaAnimator is Null...");
			GachaAnimator = GetComponent<Animator> ();
		}
		// Parameters are set before isStart and isNext are raised, so Performance, Rarity and
		// changes already hold the first result's values when the state machine starts.
		SetPlayParameter ();

		//Is Animation Sequence Start.
		GachaAnimator.SetBool ("isStart", true);
		GachaAnimator.SetBool ("isNext", true);

		GachaAnimator.GetComponent<Animator> ().enabled = true;
		StartCoroutine (EnableBackgroundCamera ());
	}

	private IEnumerator EnableBackgroundCamera()
	{
		// Turns the background camera on every frame until it reports enabled; if it already is,
		// the loop body never runs.
		while (!CommonUIManager.Instance_.BackgroundCamera_.enabled) {
			CommonUIManager.Instance_.BackgroundCamera_.enabled = true;
			yield return null;
		}
	}

	/// <summary>
	/// Sets the play parameter.
	/// </summary>
	private void SetPlayParameter ()
	{
		//Card/Costume Result List Setting.
		gacha_result_list = new List<GachaResult> (Singleton<GachaParameter>.Instance.GachaResultList);

		//Gacha BackGround Cache Load.
		UITextureCacher cacher;
		string ImageId;
		// Pay gachas load one background texture id into the pay background object; every other
		// gacha type loads a different id into the free background object.
		if (Singleton<GachaParameter>.Instance.GachaTypeName == GachaParameter.GachaType.Pay) {
			cacher = PayGachaBGObject.GetComponent< UITextureCacher> ();
			ImageId = (106).ToString();
			cacher.LoadTexture (ImageId);
		} else {
			cacher = FreeGachaBGObject.GetComponent< UITextureCacher> ();
			ImageId = (5).ToString();
			cacher.LoadTexture (ImageId);
		}

		//Performance(Costume Type) Set
		int performance_costume = 0;
		// Joins each result with the costume master by id, so card results and ids with no costume
		// row add nothing to the list.
		var rarity_list_costume = from result in gacha_result_list
									from master_costume in DataManager.MasterData.MasterCostume
									where master_costume.Costume_id == result.MasterId
									select master_costume.Rarity;
		
		// An empty list gives 0 through FirstOrDefault, one element gives that rarity, and more
		// give the largest; e.g. rarities 3, 5, 4 give 5.
		if (rarity_list_costume.Count () <= 1) {
			performance_costume = rarity_list_costume.FirstOrDefault ();
		} else {
			performance_costume = rarity_list_costume.Max ();
		}

		//Performance(Girl Card Type) Set
		int performance_card = 0;
		// Same rule for girl cards, matched against MasterCard by Card_id.
		var rarity_list_card = from result in gacha_result_list
									from master_card in DataManager.MasterData.MasterCard
									where master_card.Card_id == result.MasterId
									select master_card.Rarity;

		if (rarity_list_card.Count () <= 1) {
			performance_card = rarity_list_card.FirstOrDefault ();
		} else {
			performance_card = rarity_list_card.Max ();
		}
		Debug.Log.Debug (" peformance - costume : " + performance_costume + " / girl : " + performance_card);

		// The route state is cleared on every draw, and checking restarts only when a card of
		// rarity 7 or above or a costume of rarity 5 or above was drawn.
		Singleton<Review.ReviewRouteChecker>.Instance.OnlyRouteClear ();
		if (performance_card >= 7 || performance_costume >= 5) {
			// To enable review checking when SSR and ChangeCards are opeared.
			Singleton<Review.ReviewRouteChecker>.Instance.StartChecking ();
		}

		//1. Get Higher Rarity.
		var performance = (performance_costume >= performance_card) ? performance_costume : performance_card;
		// The higher of the two maxima goes to both parameters; e.g. costume 5 and card 3 give 5.
		// FirstImpressionRoot then replaces Rarity with the first result's tier whenever that
		// result's rarity matches a branch.
		GachaAnimator.SetInteger ("Performance", performance);
		GachaAnimator.SetInteger ("Rarity", performance);

		//2. Set First Impression
		FirstImpressionRoot ();
	}

	/// <summary>
	/// Gachaの演出のタイプを取得する関数やで
	/// </summary>
	private void FirstImpressionRoot ()
	{	//リストの一番最初からカードを取り出して，そのレアリティで演出分岐
		// With no results, Performance and Rarity keep the values just set and changes is not
		// touched.
		if (gacha_result_list.Count == 0) {
			return;
		}
		var result = gacha_result_list [0];

		if (result.Category == CardCostumeValues.Category.Costume) {
			var rarity_list = from master_costume in DataManager.MasterData.MasterCostume
							  where master_costume.Costume_id == result.MasterId
							  select master_costume.Rarity;

			// First throws if the costume master has no row for this id; otherwise its rarity
			// selects the costume branch.
			SetCostumeDisplayRoot (rarity_list.First ());
		} else {
			var girl_rarity_list = from master_card in DataManager.MasterData.MasterCard
				where master_card.Card_id == result.MasterId
				select master_card.Rarity;

			SetGirlDisplayRoot (girl_rarity_list.First ());
		}
	}

	/// <summary>
	/// Initializes the animation state.
	/// </summary>
	public void InitializeAnimationState ()
	{
		// Resets the per-card flag and the press timer, and from here on Update counts
		// pressDuration_.
		isCalledisNextCardDisplay_ = false;
		pressDuration_ = 0f;
		isAnimationStart_ = true;

		// Returns the animator to normal speed after a quick touch set it to 30.
		GachaAnimator.speed = 1f;
	}

	/// <summary>
	/// Nexts the animation state.
	/// </summary>
	public void NextAnimationState ()
	{
		// The press timer restarts for every card, so only a touch more than 0.5 s after this call
		// jumps ahead in ExecTouchCallback.
		pressDuration_ = 0f;

		//Flow -> EndFlow
		if (gacha_result_list.Count < 1) {
			GachaAnimator.SetBool ("isNext", false);
		} else {
			NextAnimationSetJudgement ();
		}
		GachaAnimator.speed = 1f;
		// Cleared last, because NextAnimationSetJudgement may itself have consumed the head; the
		// next card's load event is therefore expected again.
		isCalledisNextCardDisplay_ = false;
	}
	#endregion

	#region Animation Parameter

	/// <summary>
	/// Used in Animation Event.  
	/// Sets the texture of next card and costume ,and next rarity level.
	/// </summary>
	public void isNextCardDisplay ()
	{
		// The flag is set even on an empty queue, so callers that check it do not call this again
		// for the same card.
		isCalledisNextCardDisplay_ = true;

		if (gacha_result_list.Count == 0) {
			return;
		}

		var result = gacha_result_list [0];

		if (result.Category == CardCostumeValues.Category.Costume) {
			var cacher = GachaCostume.GetComponent<UITextureCacher> ();

			// The texture key is the master id as a string, e.g. MasterId 1203 loads "1203".
			String costue_id = String.Empty + result.MasterId;
			cacher.LoadTexture (costue_id);

			Debug.Log.Debug ("!!!!!!!!!! Costume ID : " + result.MasterId);
		} else {
			var cacher = GachaCard.GetComponent<UITextureCacher> ();

			String card_id = String.Empty + result.MasterId;
			cacher.LoadTexture (card_id);

			Debug.Log.Debug ("!!!!!!!!!! Girl Card ID : " + result.MasterId);
		}

		// After the pop, the next NextAnimationSetJudgement reads the following result; popping
		// the last one leaves the list empty, and NextAnimationState then lowers isNext.
		gacha_result_list.RemoveAt (0);
	}

	/// <summary>
	/// 衣装演出の分岐関数
	/// </summary>
	/// <param name="rarity">Rarity.</param>
	private void SetCostumeDisplayRoot (int rarity)
	{
		// The int is cast to RatityResult; Heart rarities and values with no matching case set
		// nothing, so changes and Rarity keep the previous card's values.
		switch ((RatityResult)rarity) {
		case RatityResult.R:
		case RatityResult.U:
			GachaAnimator.SetBool ("changes", false);
			GachaAnimator.SetInteger ("Rarity", (int)CostumePerformance.Lower);
			break;
		case RatityResult.SR:
		case RatityResult.SU:
			GachaAnimator.SetBool ("changes", true);
			GachaAnimator.SetInteger ("Rarity", (int)CostumePerformance.Middle);
			break;
		case RatityResult.SSR:
		case RatityResult.SSU:
			GachaAnimator.SetBool ("changes", true);
			GachaAnimator.SetInteger ("Rarity", (int)CostumePerformance.Higher);
			break;
		case RatityResult.HeartR:
		case RatityResult.HeartSR:
		case RatityResult.HeartSSR:
			//reserved
			break;
		}
	}

	/// <summary>
	/// 女の子カードの演出分岐関数
	/// </summary>
	/// <param name="rarity">Rarity.</param>
	private void SetGirlDisplayRoot (int rarity)
	{
		// Every Heart rarity gives the heart tier with changes on, R and U give the normal tier
		// with changes off, and unmatched values are only logged, leaving the previous parameters.
		switch ((RatityResult)rarity) {
		case RatityResult.R:
		case RatityResult.U:
			GachaAnimator.SetBool ("changes", false);
			GachaAnimator.SetInteger ("Rarity", (int)CardPerformance.normal);
			break;
		case RatityResult.SR:
		case RatityResult.SU:
			GachaAnimator.SetBool ("changes", true);
			GachaAnimator.SetInteger ("Rarity", (int)CardPerformance.middle);
			break;
		case RatityResult.SSR:
		case RatityResult.SSU:
			GachaAnimator.SetBool ("changes", true);
			GachaAnimator.SetInteger ("Rarity", (int)CardPerformance.high);
			break;
		case RatityResult.HeartR:
		case RatityResult.HeartSR:
		case RatityResult.HeartSSR:
			GachaAnimator.SetBool ("changes", true);
			GachaAnimator.SetInteger ("Rarity", (int)CardPerformance.heart);
			break;
		default:
			Debug.Log.Debug ("Nothing Rarity : [" + rarity + "]");
			break;
		}
	}

	/// <summary>
	/// 現在の演出のレアリティで登場時の演出を分岐．
	/// </summary>
	private void NextAnimationSetJudgement ()
	{
		if (GachaAnimator == null) {
			GachaAnimator = GetComponent<Animator> ();
		}

		Debug.Log.Debug ("-- NextAnimationJudgement -- gacha_result_list : " + gacha_result_list.Count);
		// If the load event did not fire for the current card, it is run here, so the head is
		// consumed before the next result is read; otherwise the same result would be branched on
		// again.
		if (!isCalledisNextCardDisplay_) {
			Debug.Log.Warning ("isNextCardDisplay is not Called...");
			isNextCardDisplay ();
		}

		//Last Animation
		if (gacha_result_list.Count == 0) {
			// If consuming the head emptied the list, isNext stays raised until the next
			// NextAnimationState call finds the list empty.
			return;
		}
		var result = gacha_result_list [0];

		if (result.Category == CardCostumeValues.Category.Costume) {
			var rarity_list = from master_costume in DataManager.MasterData.MasterCostume
							  where master_costume.Costume_id == result.MasterId
							  select master_costume.Rarity;
			SetCostumeDisplayRoot (rarity_list.First ());

			Debug.Log.Debug ("!!!!!!!!!! next Costume : Rarity [" + rarity_list.First () + "]");
		} else {
			var girl_rarity_list = from master_card in DataManager.MasterData.MasterCard
				where master_card.Card_id == result.MasterId
				select master_card.Rarity;
			SetGirlDisplayRoot (girl_rarity_list.First ());

			Debug.Log.Debug ("!!!!!!!!!! next - Girl Card : Rarity [" + girl_rarity_list.First () + "]");
		}
	}
	#endregion

	#region Touch Events

	/// <summary>
	/// Sets the touch callback.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void SetTouchCallback (Action callback)
	{
		TouchActionCallback = callback;
	}

	/// <summary>
	/// Execs the touch callback.
	/// </summary>
	public void ExecTouchCallback ()
	{
		// With no results left, the touch only runs the callback registered through
		// SetTouchCallback.
		if (gacha_result_list.Count < 1) {
			TouchActionCallback ();
			return;
		}

		//pressDuration_ > 0.5f=Dragなし
		//pressDuration_ <= 0.5f=Dragあり
		if (pressDuration_ > 0.5f) {
			pressDuration_ = 0f;
			//演出リセット
			GachaAnimator.Play ("Flow01", 0);

			if (!isCalledisNextCardDisplay_) {
				isNextCardDisplay ();
			}

			pressDuration_ = 0f;
			NextAnimationState ();
		} else {
			GachaAnimator.speed = 30f;
		}
	}

	/// <summary>
	/// Touch skip Event
	/// </summary>
	public void TouchOnSkip ()
	{
		// Skipping goes straight to the callback however many results remain.
		if (TouchActionCallback != null) {
			TouchActionCallback ();
		} else {
			Debug.Log.Error ("Nothing Touch Action Callback... is null.");
		}
	}
	#endregion

	#region Animation Event Method

	/// <summary>
	/// すべてのガチャ演出で使われているSEなのでここにまとめてます
	/// </summary>
	/// <param name="se_num">Se number.</param>
	public void GachaAnimationPlaySE (int se_num)
	{
		// Each sound event also turns the background camera on before the clip plays.
		CommonUIManager.Instance_.Background_.BackgroundCamera.enabled = true;

		// Numbers 119 to 130 each map to the se_ clip with that number; any other number is only
		// logged.
		switch (se_num) {
		case 120:
			MainSoundManager.Instance_.PlaySE ("se_120_gacha_large_cupid1");
			break;
		case 124:
			MainSoundManager.Instance_.PlaySE ("se_124_gacha_shines_eye");
			break;
		case 125:
			MainSoundManager.Instance_.PlaySE ("se_125_gacha_card1");
			break;
		case 119:
			MainSoundManager.Instance_.PlaySE ("se_119_gacha_sparkle");
			break;
		case 121:
			MainSoundManager.Instance_.PlaySE ("se_121_gacha_small_cupid1");
			break;
		case 122:
			MainSoundManager.Instance_.PlaySE ("se_122_gacha_small_cupid2");
			break;
		case 123:
			MainSoundManager.Instance_.PlaySE ("se_123_gacha_heart");
			break;
		case 126:
			MainSoundManager.Instance_.PlaySE ("se_126_gacha_card2");
			break;
		case 127:
			MainSoundManager.Instance_.PlaySE ("se_127_gacha_mark1");
			break;
		case 128:
			MainSoundManager.Instance_.PlaySE ("se_128_gacha_mark2");
			break;
		case 129:
			MainSoundManager.Instance_.PlaySE ("se_129_gacha_get1");
			break;
		case 130:
			MainSoundManager.Instance_.PlaySE ("se_130_gacha_get2");				
			break;
		default:
			Debug.Log.Debug ("Can not play SE number. : " + se_num);
			break;
		}
	 }
	#endregion
}
}
