/*
 * Fills the result screen's music panel from the stage-close response. The panel shows the element
 * icon, difficulty stars, title, difficulty badge and the asynchronously loaded jacket and banner.
 * Start calls Init, which looks up the master stage, music and profile and stops without changes
 * if any of them is missing. Awake first disables the widgets, and each texture widget is enabled
 * only by its load-complete callback. loadQue and loadQue2 hold the pending load handles, so a new
 * request or DestroyCache can stop them.
 */
using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.MusicSelect;
using Valdezo.Utility;

namespace Valdezo
{
	namespace Scene
	{
		namespace GameResult
		{
			public class ResultMusicDisplay : MonoBehaviour
			{
				private enum MyState
				{
					init = 0,
					ready,
					end,
				};
		
				private bool isStartLoadTexture = false;
		
				/// <summary>
				/// Indexed as [playType-1, difficulty-1]; Init clamps both values so the index
				/// stays inside the 2 by 4 table.
				/// </summary>
				public static readonly string[,] DIFFICULTY_SPRITE_NAME = new string[,] {
					{ 
						"sprite/x/MusicBannerDifficulty_Normal_Easy",
						"sprite/x/MusicBannerDifficulty_Normal_Normal",
						"sprite/x/MusicBannerDifficulty_Normal_Hard",
						null
					},
					{
						"sprite/x/MusicBannerDifficulty_Special_Easy",
						"sprite/x/MusicBannerDifficulty_Special_Normal",
						"sprite/x/MusicBannerDifficulty_Special_Hard",
						"sprite/x/MusicBannerDifficulty_Special_Expert"
					}
				};
				
				[SerializeField]GameObject bannerImageObj;		//バナーテクスチャ
				[SerializeField]GameObject musicArtworkImageObj;	//ジャケット画像
				[SerializeField]GameObject elementIconObj;			//属性画像
				[SerializeField]GameObject musicTitleTextObj;		//楽曲名
				[SerializeField]UIWidget musicLayout;				//楽曲情報レイアウト
				[SerializeField]GameObject difficultyIconObj;		//難易度アイコン
				[SerializeField]GameObject[] starIconObjs = new GameObject[10];		//星アイコン
				/// <summary>
				/// Load handles returned by LoadTexture, used to stop the jacket and banner loads.
				/// </summary>
				private string loadQue = string.Empty;
				private string loadQue2 = string.Empty;
				
				static readonly string MUSIC_IMAGE_CACHE = MusicSelectScene.MUSIC_IMAGE_CACHE;
				
				void Awake () {
					
					isStartLoadTexture = false;
					musicArtworkImageObj.GetComponent<UITexture>().enabled = false;
					bannerImageObj.GetComponent<Valdezo.Common.UITextureCacher>().enabled = false;
					musicTitleTextObj.GetComponent<UILabel>().enabled = false;
					foreach(GameObject item in starIconObjs) {
						item.GetComponent<UISprite>().enabled = false;
					}
				}
				
				void Start () {
					Init();
				}
				
				/// <summary>
				/// Stops any earlier load before requesting a new one. The id is zero-padded to
				/// three digits, so 7 becomes "007". Both widgets stay hidden until their callbacks
				/// run.
				/// </summary>
				private void setMusicArtwork (int music_id)
				{
					musicArtworkImageObj.GetComponent<UITexture>().enabled = false;
					TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).StopLoad(loadQue);
					loadQue = TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).LoadTexture(musicArtworkImageObj.GetComponent<UITexture>(),Valdezo.Utility.Format.MusicJacket, String.Format("{0:000}",music_id),_musicArtworkTextureLoadComplete);
					
					bannerImageObj.GetComponent<Valdezo.Common.UITextureCacher>().enabled =false;
					TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).StopLoad(loadQue2);
					loadQue2 = TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).LoadTexture(bannerImageObj.GetComponent<Valdezo.Common.UITextureCacher>(),Valdezo.Utility.Format.MusicLargeJacket, String.Format("{0:000}",music_id),_musicBannerTextureLoadComplete);
				}

				private void _musicArtworkTextureLoadComplete(string idString)
				{
					Valdezo.Debug.Log.Debug("_musicArtworkTextureLoadComplete:in.");
					musicArtworkImageObj.GetComponent<UITexture>().enabled = true;
				}
				
				
				private void _musicBannerTextureLoadComplete(string idString)
				{
					Valdezo.Debug.Log.Debug("_musicBannerTextureLoadComplete:in.");
					bannerImageObj.GetComponent<Valdezo.Common.UITextureCacher>().enabled = true;
				}
				
				/// <summary>
				/// Stops both pending texture loads.
				/// </summary>
				public void DestroyCache()
				{
					TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).StopLoad(loadQue);
					TextureCacher.Instance.GetContainer(MUSIC_IMAGE_CACHE).StopLoad(loadQue2);			
				}
				
				void Init()
				{
					// Without a response, music 1 at difficulty 1 is shown, with play type 1.
					var responseStagecClose = DataManager.ResponseStageClose;
					
					int musicId;
					int difficulty;
					
					if (responseStagecClose != null) 
					{
						musicId = responseStagecClose.MusicId;
						difficulty = responseStagecClose.Difficulty;
					} 
					else
					{
						musicId = 1;
						difficulty = 1;
					}
					
					var masterStage = FindData.GetMasterStage(musicId, difficulty);
					if (masterStage == null) return;
					
					var masterMusic = FindData.GetMasterMusic (musicId);
					if (masterMusic == null) return;
					
					var profile = FindData.GetMasterMusicProfile (musicId);
					if (profile == null) return;

					//テクスチャ読み込みの重複対処、二回実行の問題を防ぐ
					if (!isStartLoadTexture) 
					{
						setMusicArtwork(masterMusic.Music_recouce_id);
						isStartLoadTexture = true;
					}
					
					int category = masterMusic.Category;
					int playType = responseStagecClose != null ? responseStagecClose.PlayType : 1;
					int level = masterStage.Difficulty_level;
					
					//属性アイコン
					category = Mathf.Clamp (category, 1, 5);
					elementIconObj.GetComponent<UISprite>().spriteName = MusicSelectScene.ELEMENT_SPRITE_NAME[category-1];
					elementIconObj.GetComponent<UISprite>().enabled = true;
					
					//星アイコン
					level = Mathf.Clamp (level, 0, 10);
					for (int i=0; i<level; i++) {
						starIconObjs[i].GetComponent<UISprite>().enabled = true;
					}
					
					//曲名
					if (!string.IsNullOrEmpty (profile.Name)) {
						musicTitleTextObj.GetComponent<UILabel>().text = profile.Name;
						musicTitleTextObj.GetComponent<UILabel>().enabled = true;
					}
					
					//難易度アイコン
					difficulty = Mathf.Clamp (difficulty, 1, 4);
					playType = Mathf.Clamp (playType, 1, 2);
					difficultyIconObj.GetComponent<UISprite>().spriteName = DIFFICULTY_SPRITE_NAME[playType-1, difficulty-1];
					difficultyIconObj.GetComponent<UISprite>().enabled = true;

					// The panel stays transparent until the tutorial has reached UI_11200.
					if(DataManager.UserPreference.TutorialState < Define.TutorialState.UI_11200) {
						musicLayout.alpha = 0.0f;
					} 
					else {
						musicLayout.alpha = 1.0f;
					}
				}
			}
		}
	}
}
