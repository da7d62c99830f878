/*
 * Plays a costume-introduction animation and then leaves it. SetAnimationRoot turns the avatar
 * camera on, sets the Animator integer "isNext" to 1 and records whether the selector display's
 * notice type is Limit. PlayAnimationSE and SetSpritesActive play a sound or show icons based on
 * that state. EndOfAnimation and SkipAnimation both run NextDisplay, which turns the camera off
 * and fades to the next display.
 */
using UnityEngine;
using System.Collections;
using Valdezo;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.IntroduceAnimation;
using Valdezo.Utility;

/// <summary>
/// CostumeAnimation
/// </summary>
public class NewCostumeAnimationSequenser : MonoBehaviour
{
	/// <summary>
	/// アニメーター
	/// </summary>
	Animator intoroduce_animator;

	/// <summary>
	/// Camera
	/// </summary>
	[SerializeField]
	GameObject UnityAvatarCam;
	/// <summary>
	/// LimitedLabel
	/// </summary>
	[SerializeField]
	UILabel limitedDayLabel_;
	/// <summary>
	/// LimitedSprite
	/// </summary>
	[SerializeField]
	UISprite limitedOfferIcon_;
	/// <summary>
	/// NewSprite
	/// </summary>
	[SerializeField]
	UISprite newIcon_;
	/// <summary>
	/// Set only by SetAnimationRoot; before that call it is false, so SetSpritesActive would show
	/// the new icon.
	/// </summary>
	bool isLimited_;
	
	public void SetAnimationRoot()
	{
		//リミテッド判定
		isLimited_ = true;
		UnityAvatarCam.SetActive(true);
		intoroduce_animator = gameObject.GetComponent<Animator>();
		intoroduce_animator.SetInteger("isNext",1);
		// Goes four parents up from this object and looks for a child named
		// "AnimationSelectorDisplay", so this lookup depends on that exact hierarchy depth and
		// child name.
		if(gameObject.transform.parent.parent.parent.parent.FindChild("AnimationSelectorDisplay").GetComponent<IntroduceAnimationDisplayTop>().noticeType_ != AnimationNoticeType.Limit)
		{
			isLimited_ = false;
		}	
	}
	
	/// <summary>
	/// 各SE再生
	/// </summary>
	/// <param name="se_num"></param>
	public void PlayAnimationSE(int se_num)
	{
		string se_;
		// Maps an SE number to a sound key, e.g. 134 gives "se_134_gacha_anime_start"; any number
		// not listed returns without playing anything.
		switch(se_num)
		{
		case 132:
			se_ = "se_132_bonus_get_2";
			break;
		case 134:
			se_ = "se_134_gacha_anime_start";
			break;
		case 135:
			se_ = "se_135_gacha_clothes_anime";
			break;
		case 137:
			se_ = "se_137_gacha_heart";
			break;
		case 138:
			se_ = "se_138_gacha_twinkle";
			break;
		case 140:
			se_ = "se_140_stamp2";
			break;
		case 36:
			se_ = "se_036_slide";
			break;
		case 83:
			se_ = "se_083_twinkle";
			break;
		default:
			return;
		}
		MainSoundManager.Instance_.PlaySE(se_);
	}
	
	//アニメーション終了を受信する
	public void EndOfAnimation()
	{
		StartCoroutine(NextDisplay());
	}
	
	//アニメーションをスキップする事を受信する
	public void SkipAnimation()
	{
		StartCoroutine(NextDisplay());
			
	}
	
	/// <summary>
	/// アイコンの表示
	/// </summary>
	public void SetSpritesActive()
	{
		// A Limit notice shows the offer icon and the day label together; any other notice shows
		// only the new icon, and no icon is hidden here.
		if(isLimited_)
		{
			limitedOfferIcon_.gameObject.SetActive(true);
			limitedDayLabel_.gameObject.SetActive(true);	
		}
		else
		{
			newIcon_.gameObject.SetActive(true);
		}
	}
	
	//次のディスプレイに進む処理をする、遷移直前にカメラを切る
	IEnumerator NextDisplay()
	{
		// The camera is turned off before the fade starts, in both branches.
		UnityAvatarCam.SetActive(false);
		// A count above 0 returns to the introduction top for the next item; 0 or less goes to
		// MyPageTop.
		if(IntroduceJudgement.NewIntroduceJudgement()>0)
		{
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.IntroduceAnimationTop);
		}
		else
		{
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop);
		}
		yield break;
	}
}
