/*
 * Shows a text cut-in with an Animator for skills and blows. ExecAwakeStart must run first: it
 * fills textCutInList_ with eight sprites in CutInType order and hides them. Play maps a skill or
 * blow type to a CutInType, enables that sprite and the Animator, and starts one of three clips.
 * An enabled Animator marks the cut-in as playing, so further Play calls are ignored until
 * DeactivateAnimator hides the sprite and disables the Animator. Pause and Restart switch the
 * Animator speed between 0 and 1.
 */
using UnityEngine;
using Valdezo.Utility;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// ブロー時のCutIn演出管理クラス
	/// </summary>
	public class TextCutInManager : MonoBehaviour 
	{
		#region アニメーション名

		/// <summary>スコアアップ演出アニメーション名</summary>
		private const string ScoreAnimation = "Score";

		/// <summary>チャージ・ガード演出アニメーション名</summary>
		private const string HpAnimation = "HP";

		/// <summary>視聴力アップ演出アニメーション名</summary>
		private const string RecognizeAnimation = "Recognize";

		#endregion


		#region CutInタイプ

		/// <summary>
		/// CutInタイプ
		/// </summary>
		private enum CutInType
		{
			/// <summary>Default値</summary>
			None = -1,
			
			// ※textCutInList_のインデックスと対応しているため順番に注意
			
			/// <summary>チャージ</summary>
			Charage,
			/// <summary>ガード</summary>
			Guard,
			/// <summary>視聴力アップ(小)</summary>
			RecognizeUpSmall,
			/// <summary>視聴力アップ(中)</summary>
			RecognizeUpMiddle,
			/// <summary>視聴力アップ(大)</summary>
			RecognizeUpLarge,
			/// <summary>スコアアップ</summary>
			ScoreUp,
			/// <summary>スコア期待大</summary>
			ScoreChance,
			/// <summary>パーフェクトスコア期待大</summary>
			PerfectChance,
		}

		#endregion


		#region プロパティ

		/// <summary>Animatorのキャッシュ（遅延生成）</summary>
		private Animator Animator_
		{
			get
			{
				// Unity's overloaded null test also treats a destroyed Animator as missing, so the
				// Animator is fetched again in that case.
				if(!anim_)
				{
					anim_ = GetComponent<Animator>();
				}
				return anim_;
			}
		}
		/// <summary>CutIn演出アニメーション中か</summary>
		public bool IsPlayAnimation_
		{
			get 
			{
				// Playing means the Animator is enabled, and within this class only
				// DeactivateAnimator disables it.
				return Animator_.enabled;
			}
		}

		#endregion


		/// <summary>アニメーション再生用Animator</summary>
		private Animator anim_;

		/// <summary>演出用テキストリスト</summary>
		private List<SpriteRenderer> textCutInList_ = new List<SpriteRenderer>();

		/// <summary>演出タイプ</summary>
		private CutInType CutInType_;


		/// <summary>
		/// 各スプライトを取得する
		/// </summary>
		public void ExecAwakeStart()
		{
			// The adding order must match the CutInType values, from Charage at 0 to PerfectChance
			// at 7, because CutInType_ is used as the list index.
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_hp_charge", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_hp_guard", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_jud_up1", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_jud_up2", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_jud_up3", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_sc_UP", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_sc_chance", transform ) );
			textCutInList_.Add( InGameUtility.FindChild<SpriteRenderer>( "skill_cut_per_chance", transform ) );

			foreach(SpriteRenderer textCutIn in textCutInList_)
			{
				textCutIn.enabled = false ;
			}
		}
		
		/// <summary>
		/// アニメーションを再生する（スキル）
		/// </summary>
		/// <param name="type">The type.</param>
		public void Play(CardSkillType type)
		{
			// A cut-in that is already playing blocks the new one instead of being replaced.
			if(IsPlayAnimation_)
			{
				return;
			}

			// CardSkillTypeとCutInTypeの対応づけが異なるためここで記述してしまう
			switch(type)
			{
			case CardSkillType.ScoreUp:
				// スコアアップの時
				CutInType_ = CutInType.ScoreUp;
				break;
			case CardSkillType.RecognizeUpSmall:
				// 視聴力アップの時
				CutInType_ = CutInType.RecognizeUpSmall ;
				break;
			case CardSkillType.RecognizeUpMiddle:
				// 視聴力アップの時
				CutInType_ = CutInType.RecognizeUpMiddle ;
				break;
			case CardSkillType.RecognizeUpLarge:
				// 視聴力アップの時
				CutInType_ = CutInType.RecognizeUpLarge ;
				break;
			// Heal skills use the charge cut-in and the HP clip.
			case CardSkillType.Heal:
				// ヒールの時
				CutInType_ = CutInType.Charage;
				break;
			}

			// ブローによるCutInを表示する
			textCutInList_[(int)CutInType_].enabled = true;

			// アニメーション表示
			Animator_.enabled = true;

			// アニメーション再生
			switch(CutInType_)
			{
			// Several cut-in types share one clip; the text shown comes from whichever sprite was
			// enabled.
			case CutInType.ScoreUp:
				Animator_.Play(ScoreAnimation, 0, 0) ;
				break;
			case CutInType.RecognizeUpSmall:
			case CutInType.RecognizeUpMiddle:
			case CutInType.RecognizeUpLarge:
				Animator_.Play(RecognizeAnimation, 0, 0) ;
				break;
			case CutInType.Charage:
				Animator_.Play(HpAnimation, 0, 0) ;
				break;
			}
		}

		/// <summary>
		/// アニメーションを再生する(ブロー)
		/// </summary>
		/// <param name="type">The type.</param>
		public void Play(BlowType type)
		{
			if(IsPlayAnimation_)
			{
				return;
			}

			// BlowTypeとCutInTypeの対応づけが異なるためここで記述してしまう
			switch(type)
			{
			// Blow score types show their own chance texts but reuse the Score clip.
			case BlowType.ScoreUp:
				CutInType_ = CutInType.ScoreChance ;
				break;
			case BlowType.PerfectScoreUp:
				CutInType_ = CutInType.PerfectChance ;
				break;
			case BlowType.RecognizeUpSmall:
				CutInType_ = CutInType.RecognizeUpSmall ;
				break;
			case BlowType.RecognizeUpMiddle:
				CutInType_ = CutInType.RecognizeUpMiddle ;
				break;
			case BlowType.RecognizeUpLarge:
				CutInType_ = CutInType.RecognizeUpLarge ;
				break;
			// For example, BlowType.Protect maps to Guard (value 1), which enables
			// skill_cut_hp_guard and plays the HP clip.
			case BlowType.Protect:
				CutInType_ = CutInType.Guard ;
				break;
			case BlowType.Heal:
				CutInType_ = CutInType.Charage ;
				break;
			}
			// ブローによるCutInを表示する
			textCutInList_[(int)CutInType_].enabled = true;

			// アニメーション表示
			Animator_.enabled = true;
			
			// アニメーション再生
			switch(CutInType_)
			{
			case CutInType.ScoreChance:
			case CutInType.PerfectChance:
				Animator_.Play(ScoreAnimation, 0, 0) ;
				break;
			case CutInType.RecognizeUpSmall:
			case CutInType.RecognizeUpMiddle:
			case CutInType.RecognizeUpLarge:
				Animator_.Play(RecognizeAnimation, 0, 0) ;
				break;
			case CutInType.Charage:
			case CutInType.Guard:
				Animator_.Play(HpAnimation, 0, 0) ;
				break;
			}
		}

		/// <summary>
		/// Animatorを一時停止する
		/// </summary>
		public void Pause()
		{
			// Skipped when nothing is playing or the Animator is already paused, so a repeated
			// call changes nothing.
			if(IsPlayAnimation_ == false || Animator_.speed == 0)
			{
				return;
			}
			Animator_.speed = 0;
		}

		/// <summary>
		/// Animatorを再開する
		/// </summary>
		public void Restart()
		{
			// Only resumes an enabled Animator that is stopped, restoring normal speed 1.
			if(IsPlayAnimation_ == false || 0 < Animator_.speed)
			{
				return;
			}

			Animator_.speed = 1;
		}

		/// <summary>
		/// Animatorを無効にする
		/// </summary>
		public void DeactivateAnimator()
		{
			// ブローによるCutInを非表示にする
			textCutInList_[(int)CutInType_].enabled = false;
			// CutInタイプを初期化する
			CutInType_ = CutInType.None ;
			// アニメーションを非表示にする
			Animator_.enabled = false;
		}
	}
}
