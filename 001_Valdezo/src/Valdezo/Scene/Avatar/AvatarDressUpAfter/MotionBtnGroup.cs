/*
 * Shows or hides three motion-play buttons for the head, body and leg, and passes taps on them to
 * one delegate. SetUp stores the delegate and reads the target avatar from
 * AvatarSceneManager.targetAvatarData. It judges each body part's costume with
 * IsSpecialMotionEnable, sets each button's visibility, and repositions the grid. It shows the
 * background base only when at least one button is visible. The three NGUI click handlers pass a
 * MotionPlayClickType value to the delegate. In the editor, OnValidate checks the serialized
 * widgets and logs an error for the first one that is missing.
 */
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Scene.Avatar.AvatarDressUpAfter
{
    /// <summary>
    /// モーション再生UI(ボタン)
    /// 
    /// Hierarchy(上から順)
    /// ・GameObject
    /// ・・[GirlName](label)
    /// ・・MotionButtons(grid)
    /// ・・・[MotionHeadButton]
    /// ・・・[MotionBodyButton]
    /// ・・・[MotionLegButton]
    /// ・・Directing(base)
    /// </summary>
    public sealed class MotionBtnGroup : MonoBehaviour
    {
        /// <summary>
        /// NGUIコンポーネント
        /// </summary>
        [SerializeField]
        UIGrid grid;

        /// <summary>
        /// モーションボタンを配置する親オブジェクトのUIWidget
        /// </summary>
        [SerializeField]
        UIWidget motionHeadbutton;
        [SerializeField]
        UIWidget motionBodybutton;
        [SerializeField]
        UIWidget motionLegbutton;

		/// <summary>
		/// モーションボタン背景
		/// </summary>
		[SerializeField]
		UIWidget motionBtnBase;

        /// <summary>
        /// 部位ごとのモーション発動ボタンタップイベント(デリゲート情報)
        /// </summary>
        public enum MotionPlayClickType{
            HEAD,
            BODY,
            /// <summary>
            /// FOOT is the value sent by the leg button's handler.
            /// </summary>
            FOOT
        }

        /// <summary>
        /// クリックイベント(デリゲート)
        /// </summary>
        /// <param name="clickType"></param>
        public delegate void OnClickMotionPlayDelegate( MotionPlayClickType clickType );

        /// <summary>
        /// 部位ごとのモーション発動ボタンタップイベント
        /// (外部セット値)
        /// </summary>
        OnClickMotionPlayDelegate onClickMotionPlay;

        /// <summary>
        /// 要項チェック
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        bool Valid()
        {
            // The checks return at the first unset field, so each pass logs at most one missing
            // reference.
            if( grid == null ){
                Debug.Log.Error( "grid is not set." );
                return false;
            }
            if( motionHeadbutton == null ){
                Debug.Log.Error( "motionHeadbutton is not set." );
                return false;
            }
            if( motionBodybutton == null ){
                Debug.Log.Error( "motionBodybutton is not set." );
                return false;
            }
            if( motionLegbutton == null ){
                Debug.Log.Error( "motionLegbutton is not set." );
                return false;
            }
			if( motionBtnBase == null ){
				Debug.Log.Error( "motionBtnBase is not set." );
				return false;
			}
            return true;
        }

        /// <summary>
        /// [OnValidate]エディタでコンポーネントの値が変化した場合の処理
        /// </summary>
        void OnValidate()
        {
            // Runs only in the editor while not playing and only for an active component; the
            // result of Valid is discarded, so a missing field only produces a log.
            if( !Application.isPlaying &&
                NGUITools.GetActive( this ) ){
                Valid();
            }
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        /// <param name="onClickMotionPlay">ボタンタップイベント</param>
        public void SetUp( OnClickMotionPlayDelegate onClickMotionPlay )
        {
            // Precondition: AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo must
            // already be set, because every costume lookup below dereferences it. The stored
            // delegate may be null, and each click handler checks for that.
            this.onClickMotionPlay = onClickMotionPlay;

            //頭のモーション再生ボタンの表示設定
            bool isEnable = IsSpecialMotionEnable(
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo,
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.HeadCostumeInfo );
            motionHeadbutton.cachedGameObject.SetActive( isEnable );

            //胴体のモーション再生ボタンの表示設定
            isEnable = IsSpecialMotionEnable(
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo,
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.BodyCostumeInfo );
            motionBodybutton.cachedGameObject.SetActive( isEnable );

            //足のモーション再生ボタンの表示設定
            isEnable = IsSpecialMotionEnable(
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo,
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.FootCostumeInfo );
            motionLegbutton.cachedGameObject.SetActive( isEnable );

            // NGUI 設定更新
            grid.Reposition();

			// モーションボタンベースUIの表示を制御する
			// どれか1つでもOnになっていたら背景表示
			bool isBaseEnable = false;

			// This runs after all three SetActive calls. activeSelf reads each button's own flag,
			// so the result does not depend on whether a parent object is active.
			if( motionHeadbutton.cachedGameObject.activeSelf  ||
				motionBodybutton.cachedGameObject.activeSelf  ||
				motionLegbutton.cachedGameObject.activeSelf ) {

				isBaseEnable = true;
			}
			// For example, head hidden, body shown and leg hidden shows the base; all three hidden
			// hides it.
			motionBtnBase.cachedGameObject.SetActive( isBaseEnable );
        }

        /// <summary>
        /// モーション再生ボタンを個別に有効化するかどうかの決定
        /// </summary>
        /// <param name="targetAvatarInfo">対象アバター情報</param>
        /// <param name="targetCostumeInfo">対象の服のID(コスチューム情報は所持数のみ限定なのでマスタの方で管理)</param>
        /// <returns>true: モーション再生ボタンの表示をする	false: 表示しない</returns>
        bool IsSpecialMotionEnable( AvatarInfo targetAvatarInfo, CostumeInfo targetCostumeInfo )
        {
            // Stays false unless one of the two SR branches below sets it, so any non-SR costume
            // never shows a button.
            bool isEnable = false;
            // Missing avatar or costume info is logged and hides the button instead of throwing.
            if( targetAvatarInfo == null ) {
                Debug.Log.Error( "targetAvatarInfo is null." );
                return false;
            }

            if( targetCostumeInfo == null ) {
                Debug.Log.Error( "targetCostumeInfo is null." );
                return false;
            }
            // 服になにも着ていなかったら処理せずに表示しない
            if( targetCostumeInfo.CostumeId <= 0 ) {
                // A costume ID of 0 or less counts as nothing worn and hides the button without
                // logging.
                return false;
            }
            // Looks up the master costume row by costume ID. The null check below handles the case
            // where no row matches.
            MasterCostume masterCostume = DataManager.MasterData.MasterCostume.Find(
                x => x.Costume_id == targetCostumeInfo.CostumeId );

            if( masterCostume == null ) {
                Debug.Log.Error( "masterCostume is null." );
                return false;
            }

            // SR服かつ専用設定の服なら表示
            if( RarityConverter.ConvertRarityFromInt( masterCostume.Rarity ) ==
                Rarity.SR ) {

                // 誰でも着れる服の場合
                if( masterCostume.Avatar_special == 0 ){
                    // Avatar_special 0 means any avatar may use the motion, so no further lookup
                    // is done.
                    isEnable = true;
                }
                // 着用限定の服だった場合はマスタから設定を探して使用を確認する
                else if( masterCostume.Avatar_special == 1 ){
                    // Avatar_special 1 requires a row that pairs this avatar ID with this costume
                    // ID. Any other Avatar_special value leaves the result false.
                    MasterCostumeSpecifyAvatar avatar =
                        DataManager.MasterData.MasterCostumeSpecifyAvatar.Find(
                        x => x.Avatar_id == targetAvatarInfo.AvatarId && x.Costume_id == targetCostumeInfo.CostumeId );
                    if( avatar != null ) {
                        isEnable = true;
                    }
                }
            }
            // Example: an SR costume with Avatar_special 1 and no matching pairing row returns
            // false, and that button is hidden.
            return isEnable;
        }

        /// <summary>
        /// NGUI用の片落としたヘッドクリックイベント
        /// </summary>
        public void NGUIOnClickCallbackHead()
        {
            // 外部から設定されていた場合はクリックイベントを発火する
            if( onClickMotionPlay != null ){
                // Does nothing when SetUp was never called or was given null.
                onClickMotionPlay( MotionPlayClickType.HEAD );
            }
        }

        /// <summary>
        /// NGUI用の片落としたボディクリックイベント
        /// </summary>
        public void NGUIOnClickCallbackBody()
        {
            // 外部から設定されていた場合はクリックイベントを発火する
            if( onClickMotionPlay != null ){
                // Sends BODY under the same null rule as the head handler.
                onClickMotionPlay( MotionPlayClickType.BODY );
            }
        }

        /// <summary>
        /// NGUI用の片落としたレッグクリックイベント
        /// </summary>
        public void NGUIOnClickCallbackLeg()
        {
            // 外部から設定されていた場合はクリックイベントを発火する
            if( onClickMotionPlay != null ){
                // The leg button reports FOOT, not a leg value.
                onClickMotionPlay( MotionPlayClickType.FOOT );
            }
        }
    }
}
