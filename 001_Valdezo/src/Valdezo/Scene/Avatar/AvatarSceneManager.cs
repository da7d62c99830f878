/*
 * Holds the avatar that the avatar scene is working on and picks a background for it.
 * RefreshTargetAvatarData takes an ID and falls back to the player's favourite avatar when the ID
 * is null or empty. It then has the static TargetAvatarData find that avatar in the player's list,
 * or pick a random one when nothing matches. MotionBtnGroup and SetBackgroundByAvatar both read
 * this shared static data, so it must be refreshed first. SetBackgroundByAvatar chooses a
 * background from a fixed set for each avatar, remembers the choice, and waits until the
 * background reports that it has been set.
 */
using System;
using System.Collections;
using Valdezo.Data;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Avatar {
	/// <summary>
	/// アバターシーンのターゲットアバターデータ
	/// </summary>
	public class TargetAvatarData {
		/// <summary>
		/// ターゲットアバターの情報
		/// </summary>
		public PlayerAvatarInfo targetPlayerAvatarInfo;


		/// <summary>
		/// ターゲットのアバターを再設定する
		/// </summary>
		public void Reflesh(string targetPlayerAvatarId) {
			// Matches by string equality on PlayerAvatarId, and the first match wins.
			targetPlayerAvatarInfo = DataManager.PlayerData.AvatarList.Find(
				x =>x.AvatarInfo.PlayerAvatarId.Equals( targetPlayerAvatarId )
				);

			if(targetPlayerAvatarInfo == null) {
				// The int overload of Random.Range excludes its maximum, so a Count of 5 gives an
				// index from 0 to 4. The list must be non-empty.
				targetPlayerAvatarInfo = DataManager.PlayerData.AvatarList[ UnityEngine.Random.Range( 0, DataManager.PlayerData.AvatarList.Count )];
			}
		}
	}

	public sealed class AvatarSceneManager : ValdezoSceneManagerBase {
		/// <summary>
		/// ダイアログ用親パネル
		/// </summary>
		[SerializeField]
		public UIPanel dialogParentPanel;

        /// <summary>
        /// Remembers the last avatar and its background, so a repeat call for the same avatar keeps
        /// the same background.
        /// </summary>
        int backGroundSelectedPreviousAvatarId = 0;
        int backGroundSelectedNo = 0;

        /// <summary>
        /// Static, so the last requested ID is shared by every instance of the scene manager.
        /// </summary>
        static string TARGET_PLAYER_AVATAR_ID = string.Empty;
        /// <summary>
        /// アバターシーンに選択されていたアバターのデータ
        /// </summary>
		public static TargetAvatarData targetAvatarData = new TargetAvatarData();

		bool Valid() {
			if(dialogParentPanel == null) {
				Log.Error("dialogParentPanel is not set.");
				return false;
			}
			return true;
		}

		void OnValidate() {
			if(!Application.isPlaying &&
				NGUITools.GetActive(this)) {
				Valid();
			}
		}

        /// <summary>
        /// アバターシーンが選択しているアバターのIDを指定する
        /// </summary>
        /// <param name="targetPlayerAvatarId"></param>
        public static void RefreshTargetAvatarData( string targetPlayerAvatarId ) {
            // The stored ID is overwritten before the null or empty check, and only then replaced
            // by the favourite ID.
            TARGET_PLAYER_AVATAR_ID = targetPlayerAvatarId;

            if( TARGET_PLAYER_AVATAR_ID == null ||
                TARGET_PLAYER_AVATAR_ID.Equals( string.Empty ) ) {
                // 指定がなかったら(シーン起動処理シーンから起動)お気に入り衣装を着ている人を指定する
                TARGET_PLAYER_AVATAR_ID = DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId;
            }

            // Reflesh falls back to a random avatar when this ID matches none.
            targetAvatarData.Reflesh( TARGET_PLAYER_AVATAR_ID );
        }


		/// <summary>
		/// OnAwake
		/// </summary>
		protected override void OnAwake() {
			base.OnAwake();
		}

        public IEnumerator SetBackgroundByAvatar(){

			// Requires that RefreshTargetAvatarData has already set targetPlayerAvatarInfo.
			int avatarId = targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId;

			// The fallback for avatar IDs that no branch lists; for example, ID 21 gets background
			// 20.
			int targetBackgroundId = 20;

	        // Checked before the per-avatar sets, so a second call for the same avatar reuses the
	        // stored choice instead of re-rolling.
	        if(backGroundSelectedPreviousAvatarId==avatarId){
	        	//	一つ前と指定のキャラクターに変更が無い時
	        	targetBackgroundId=backGroundSelectedNo;
	        }else if(avatarId==5){
				int[] backgroundIds = new int[]{3,15,36,45};
				// Range(0, 4) yields an index from 0 to 3, so each of the four IDs is equally
				// likely.
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==13){
				int[] backgroundIds = new int[]{2,20,23,89};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==3){
				int[] backgroundIds = new int[]{3,15,18,20};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==4){
				int[] backgroundIds = new int[]{1,2,40,57};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];	
			}else if(avatarId==15){
				int[] backgroundIds = new int[]{1,3,56,73};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==2){
				int[] backgroundIds = new int[]{2,15,20,31};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==6){
				int[] backgroundIds = new int[]{4,5,18,23};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==12){
				int[] backgroundIds = new int[]{2,18,20,23};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==7){
				int[] backgroundIds = new int[]{1,3,4,40};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==1){
				int[] backgroundIds = new int[]{3,12,15,56};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==8){
				int[] backgroundIds = new int[]{2,20,49,58};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==9){
				int[] backgroundIds = new int[]{3,48,55,56};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==14){
				int[] backgroundIds = new int[]{40,48,55,71};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];	
			}else if(avatarId==10){
				int[] backgroundIds = new int[]{2,15,45,75};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==11){
				int[] backgroundIds = new int[]{3,48,55,71};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==18){
				int[] backgroundIds = new int[]{2,31,49,58};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==17){
				int[] backgroundIds = new int[]{2,23,46,332};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==20){
				int[] backgroundIds = new int[]{4,15,36,329};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==16){
				int[] backgroundIds = new int[]{2,4,18,20};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}else if(avatarId==19){
				int[] backgroundIds = new int[]{1,58,73,87};
				targetBackgroundId=backgroundIds[UnityEngine.Random.Range(0,backgroundIds.Length)];
			}



			// Stored for every path, including the fallback, so the next call can compare against
			// it.
			backGroundSelectedPreviousAvatarId = avatarId;
			backGroundSelectedNo = targetBackgroundId;

			bool isChange = false;

			// The callback sets the flag that the loop below waits on.
			Background_.SetById( targetBackgroundId,()=>{ isChange = true; }, false );

			// Yields one frame at a time until the callback has run. If it never runs, the
			// coroutine never finishes.
			while(!isChange){
				yield return null;
			}

        }

	}
}
