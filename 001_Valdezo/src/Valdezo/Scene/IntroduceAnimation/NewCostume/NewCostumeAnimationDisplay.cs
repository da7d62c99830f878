/*
 * Shows one newly added costume as the IntroduceAnimationCostume display. On activation it hides
 * the common background and AnimationObject, then runs NewCostumeDisplay. That method takes the
 * first costume notice from the login response, loads the logo, background, costume and series
 * textures, sets the badges and the date label, and starts an AddCostume event script. Activation
 * start does not finish until the script has started and its setup has finished. AnimationObject
 * appears one second after activation completes, and deactivation brings the common background
 * back.
 */
using UnityEngine;
using System.Collections;
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
namespace Valdezo.Scene.IntroduceAnimation.NewCostume
{
public class NewCostumeAnimationDisplay : DisplayBase 
	{
	//=============================================================
	// Private Members
	//=============================================================
	[SerializeField]
	GameObject TitleLogo;
	[SerializeField]
	GameObject background01;
	[SerializeField]
	GameObject background02;
	[SerializeField]
	GameObject HeadCostumeImage;
	[SerializeField]
	GameObject BodyCostumeImage;
	[SerializeField]
	GameObject FootCostumeImage;   
	[SerializeField]
	GameObject AnimationObject;
	[SerializeField]
	Transform sceneRoot_;
	[SerializeField]
	GameObject SeriesImageObject;
	[SerializeField]
	GameObject LimitDaysObject;
	[SerializeField]
	GameObject NewBadgeObject;
	[SerializeField]
	GameObject LimitBadgeObject;
	/// <summary>
	/// Tells GameManager which display this screen is.
	/// </summary>
	protected override GameManager.Displays Displays_  { get { return GameManager.Displays.IntroduceAnimationCostume; } }

	//ディアクティブの開始処理
	public override IEnumerator OnDeactivateStart()
	{
		yield break;
	}

	//ディアクティブの完了処理
	public override IEnumerator OnDeactivateComplete()
	{
		// Restores the common background that OnActivateStart hid.
		CommonUIManager.Instance_.Background_.Activate();
		yield break;
	}

	//アクティブの開始処理
	public override IEnumerator OnActivateStart()
	{
		CommonUIManager.Instance_.Background_.Deactivate();
		AnimationObject.SetActive(false);
		// Activation start waits here until NewCostumeDisplay ends, either on its error path or
		// once both script flags are set.
		yield return StartCoroutine(NewCostumeDisplay());
	}

	//アクティブの完了処理
	public override IEnumerator OnActivateComplete()
	{
		// AnimationObject stays hidden for one second after activation completes.
		yield return new WaitForSeconds(1.0f);
		AnimationObject.SetActive(true);
	}
	
	void Update()
	{
		//３D描画中は新規衣装描画を停止
		if(AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.enabled)
		{
			AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.enabled = false;
		}
	}

	//////	ボタン中身	///////
	//戻る
	void OnBackButton()
	{
		GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.IntroduceAnimationTop);
	}

	//衣装の取得
	public IEnumerator NewCostumeDisplay() 
	{
		//-------------------------------------------------------
		//表示する新規衣装情報を取得する
		//-------------------------------------------------------
		NoticeNewItemInfo Info = null;

		// Scans in order and takes the first notice whose NoticeType is 1 or 2. It removes that
		// notice from the shared list, so each run uses up one notice. Breaking right after
		// RemoveAt keeps the index valid.
		for(var item_num = 0;DataManager.ResponseHomeLogin.NoticeNewItemList.Count > item_num;item_num++)
		{
			if(DataManager.ResponseHomeLogin.NoticeNewItemList[item_num].NoticeType == 1 || DataManager.ResponseHomeLogin.NoticeNewItemList[item_num].NoticeType == 2)
			{
				Info = DataManager.ResponseHomeLogin.NoticeNewItemList[item_num];
				DataManager.ResponseHomeLogin.NoticeNewItemList.RemoveAt(item_num);
				break;
			}
		}
		
		// With no matching notice, the method logs an error, fades to the introduction top and
		// stops before the remaining count is decremented.
		if (Info == null)
		{
			Valdezo.Debug.Log.Error("NewCostumeDisplay - NoticeNewItemInfo is null. Can Not Start Animation");
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.IntroduceAnimationTop);
			yield break;
		}

		//残数を減らす
		DataManager.ResponseHomeLogin.NoticeNewItemCount-=1;

		// Defaults to 1, and any positive ScriptId replaces it, e.g. ScriptId 5 gives 5 while 0 or
		// a negative value keeps 1.
		int script_id = 1;
		if(Info.ScriptId > 0)
		{
			//登録されていたスクリプトIDを使用する
			Valdezo.Debug.Log.Debug("Script id is Dummy...");
			script_id = Info.ScriptId;
		}
		
		//-------------------------------------------------------
		//衣装ID取得
		//-------------------------------------------------------
		UITextureCacher TitleLogoTexture = TitleLogo.GetComponent<UITextureCacher>();
		string TitleLogoTextureKey_ = Info.LogoFile;
		TitleLogoTexture.LoadTexture(TitleLogoTextureKey_);

		//Bg1
		UITextureCacher BG01_Texture = background01.GetComponent<UITextureCacher>();
		string Bg01_TextureKey_ = "163" ;
		// Both backgrounds load with a callback that sets their anchors once the texture has
		// loaded.
		BG01_Texture.LoadTexture(Bg01_TextureKey_,SetBgAncher01);

		//Bg2
		UITextureCacher BG02_Texture = background02.GetComponent<UITextureCacher>();
		string Bg02_TextureKey_ = "164" ;
		BG02_Texture.LoadTexture(Bg02_TextureKey_,SetBgAncher02);

		//Head_Costume
		UITextureCacher HeadCostumeTexture = HeadCostumeImage.GetComponent<UITextureCacher>();
		// Costume ids become cache keys by appending them to an empty string.
		string HeadCostumeTextureKey_ = string.Empty + Info.HeadCostumeId;
		HeadCostumeTexture.LoadTexture(HeadCostumeTextureKey_);

		//Body_Costume
		UITextureCacher BodyCostumeTexture = BodyCostumeImage.GetComponent<UITextureCacher>();
		string BodyCostumeTextureKey_ = string.Empty + Info.BodyCostumeId;
		BodyCostumeTexture.LoadTexture(BodyCostumeTextureKey_);

		//Foot_Costume
		UITextureCacher FootCostumeTexture = FootCostumeImage.GetComponent<UITextureCacher>();
		string FootCostumeTextureKey_ = string.Empty + Info.FootCostumeId;
		FootCostumeTexture.LoadTexture(FootCostumeTextureKey_);
		
		//Series_Name_Image
		UITextureCacher SeriesTexture = SeriesImageObject.GetComponent<UITextureCacher>();
		// The key joins the logo file name and the series name with an underscore, e.g. "logoA"
		// and "s1" give "logoA_s1".
		string SeriesTextureKey_ = string.Empty + Info.LogoFile + "_" + Info.CostumeSeriesName;
		SeriesTexture.LoadTexture(SeriesTextureKey_);
		
		//LimitDays
		if(Info.GachaStartDate != null && Info.GachaEndDate != null)
		{
			DateTime datetime_start = TimeUtility.GetDateTimeFromString(Info.GachaStartDate);
			DateTime datetime_end = TimeUtility.GetDateTimeFromString(Info.GachaEndDate);
			UILabel LimitLabel = LimitDaysObject.GetComponent<UILabel>();
			// Formats each date as month/day, with no zero padding or year. The text is set even
			// when the label stays hidden.
			LimitLabel.text = datetime_start.Month.ToString() + "/" + datetime_start.Day.ToString() + " - " + datetime_end.Month.ToString() + "/" + datetime_end.Day.ToString();

			// Reads the notice type from the sibling "AnimationSelectorDisplay". Limit shows the
			// limit badge and days; any other type shows the new badge.
			if (transform.parent.FindChild("AnimationSelectorDisplay").GetComponent<IntroduceAnimationDisplayTop>().noticeType_ == AnimationNoticeType.Limit)
			{
				NewBadgeObject.SetActive(false);
				LimitBadgeObject.SetActive(true);
				LimitDaysObject.SetActive(true);
			}
			else
			{
				NewBadgeObject.SetActive(true);
				LimitBadgeObject.SetActive(false);
				LimitDaysObject.SetActive(false);
			}
		}
		else
		{
			NewBadgeObject.SetActive(true);
			LimitBadgeObject.SetActive(false);
			LimitDaysObject.SetActive(false);
		}
		
		//-------------------------------------------------------
		//イベントスクリプトの開始
		//-------------------------------------------------------
		bool isStartScript = false;
		bool isSetupScript = false;
		// The completion callback sets the first of the two flags the loop below waits for.
		EventManager2.Instance.StartScript(EventManager2.EventType.AddCostume, -1, script_id, () => 
		{ 
			isStartScript = true; 
		});
		
		//通知設定終了を待つ
		ScriptExecuteBase.SetNotificationSetupEnd(() => 
		{ 
			isSetupScript = true; 
		});
		
		//設定終了している事を通知で受けるまで待機
		while(!isStartScript || !isSetupScript) { yield return null; }
	}

	//Background01アンカー設定
	void SetBgAncher01(string key)
	{
		// Nothing is anchored when sceneRoot_ is unset.
		if(sceneRoot_ == null)
		{
			return;
		}
		UITextureCacher uiTex = background01.GetComponent< UITextureCacher >();
  		// Stretches the texture across the full width of sceneRoot_, with the left edge at
  		// relative 0 and the right edge at relative 1, both with no offset.
  		uiTex.leftAnchor.target 	= sceneRoot_.transform;
  		uiTex.leftAnchor.absolute 	= 0;
  		uiTex.leftAnchor.relative 	= 0f;
  		
 		uiTex.rightAnchor.target 	= sceneRoot_.transform;
  		uiTex.rightAnchor.absolute 	= 0;
  		uiTex.rightAnchor.relative 	= 1f;
  		
 		// The top edge sits 600 units above the root's top and the bottom edge 600 units below its
 		// bottom, e.g. a root 1136 high gives a texture 2336 high.
 		uiTex.topAnchor.target 		= sceneRoot_.transform;
  		uiTex.topAnchor.relative 	= 1f;
 		uiTex.topAnchor.absolute  	= 600;

 		uiTex.bottomAnchor.target 		= sceneRoot_.transform;
  		uiTex.bottomAnchor.relative 	= 0f;
  		uiTex.bottomAnchor.absolute  	= -600;
	}

	//Background02アンカー設定
	void SetBgAncher02(string key)
	{
		// Same anchoring as SetBgAncher01, applied to background02.
		if(sceneRoot_ == null)
		{
			return;
		}
		UITextureCacher uiTex = background02.GetComponent< UITextureCacher >();
  		uiTex.leftAnchor.target 	= sceneRoot_.transform;
  		uiTex.leftAnchor.absolute 	= 0;
  		uiTex.leftAnchor.relative 	= 0f;
  		
 		uiTex.rightAnchor.target 	= sceneRoot_.transform;
  		uiTex.rightAnchor.absolute 	= 0;
  		uiTex.rightAnchor.relative 	= 1f;
  		
 		uiTex.topAnchor.target 		= sceneRoot_.transform;
  		uiTex.topAnchor.relative 	= 1f;
 		uiTex.topAnchor.absolute  	= 600;

 		uiTex.bottomAnchor.target 		= sceneRoot_.transform;
  		uiTex.bottomAnchor.relative 	= 0f;
  		uiTex.bottomAnchor.absolute  	= -600;
	}
}
}
