using Valdezo.Common;
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// ゲームスタートのアニメーションの制御クラス
	/// </summary>
	public class StartAnimController : MonoBehaviour
	{
		/// <summary>
		/// Audienceが点灯するSE
		/// </summary>
		private const string SeNameAudience_ = "se_037_audience";
		/// <summary>
		/// Readyが表示され始めたSE
		/// </summary>
		private const string SeNameReady_ = "se_040_ready";
		/// <summary>
		/// Goが表示され始めたSE
		/// </summary>
		private const string SeNameGo_ = "se_041_go";
		
        /// <summary>
        /// シーケンス1終了時のコールバック
        /// </summary>
		private Action callBackSequence1_;

		/// <summary>
		/// シーケンス2終了時のコールバック
		/// </summary>
		private Action callBackSequence2_;

		/// <summary>
		/// シーケンス3終了時のコールバック
		/// </summary>
		private Action callBackSequence3_;

		/// <summary>
		/// 再生するアニメーション
		/// </summary>
		[SerializeField]
		private Animator animator_;
		/// <summary>
		/// このアニメーションで表示する楽曲のジャケット画像
		/// </summary>
		[SerializeField]
		private UITextureCacher jacket_;
		/// <summary>
		/// このアニメーションで表示する楽曲のフッダー画像
		/// </summary>
		[SerializeField]
		private UITextureCacher footer_;
		/// <summary>
		/// このアニメーションで表示する楽曲のタイトル
		/// </summary>
		[SerializeField]
		private UILabel musicTitle_;
		/// <summary>
		/// このアニメーションで表示する楽曲の著作情報
		/// </summary>
		[SerializeField]
		private UILabel musicDetail_;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="musicResourceId">楽曲画像を検索するためのリソースID</param>
		/// <param name="profile">楽曲情報</param>
		/// <returns>楽曲画像の読み込みを待つコルーチン</returns>
		public IEnumerator Initialize(int musicResourceId, MasterMusicProfile profile)
		{
			// A null profile fails fast, before any texture load starts.
			if (profile == null)
			{
				throw new ArgumentNullException();
			}

			// Failure also counts as finished, so a missing image cannot stall the start sequence.
			var isEndJacketLoading = false;
			var isEndFooterLoading = false;
			// The resource ID is zero-padded to three digits; for example 7 becomes "007".
			jacket_.LoadTexture(string.Format("{0:D3}", musicResourceId),
				success: (str) =>
				{
					isEndJacketLoading = true;
				},
				failed: () =>
				{
					isEndJacketLoading = true;
				});
			footer_.LoadTexture(string.Format("{0:D3}", musicResourceId),
				success: (str) =>
				{
					isEndFooterLoading = true;
				},
				failed: () =>
				{
					isEndFooterLoading = true;
				});
			// The loop waits until both loads have reported success or failure.
			while (!isEndJacketLoading || !isEndFooterLoading)
			{
				yield return null;
			}

			musicTitle_.text = profile.Name;
			// Credits go on two lines: lyrics, composition and arrangement on the first, and the
			// vocal on the second.
			var sb = new StringBuilder();
			sb.Append("作詞：");
			sb.Append(profile.Songwriter);
			sb.Append("　作曲：");
			sb.Append(profile.Composer);
			sb.Append("　編曲：");
			sb.Append(profile.Arranger);
			sb.Append("\n歌：");
			sb.Append(profile.Vocal);
			musicDetail_.text = sb.ToString();
		}

		/// <summary>
		/// シーケンス1を再生する
		/// </summary>
		/// <param name="callBack">任意で実行するコールバック処理</param>
		public void PlaySequence1(Action callBack = null)
		{
			// A new call replaces any callback that has not fired yet.
			callBackSequence1_ = callBack;
			Play("GameStart_Sequence_1");
		}

		/// <summary>
		/// シーケンス2を再生する
		/// </summary>
		/// <param name="callBack">任意で実行するコールバック処理</param>
		public void PlaySequence2(Action callBack = null)
		{
			callBackSequence2_ = callBack;
			Play("GameStart_Sequence_2");
		}

		/// <summary>
		/// シーケンス3を再生する
		/// </summary>
		/// <param name="callBack">任意で実行するコールバック処理</param>
		public void PlaySequence3( Action callBack = null )
		{
			callBackSequence3_ = callBack;
			Play( "GameStart_Sequence_3" );
		}

		/// <summary>
		/// アニメーションの再生
		/// </summary>
		/// <param name="key"></param>
		private void Play(string key)
		{
			animator_.enabled = true;
			// Playback always starts on layer 0 at time 0.
			animator_.Play(key, 0, 0);
		}

		/// <summary>
		/// Animatorを無効にする
		/// 任意で呼び出されるメソッド
		/// </summary>
		public void AnimatorDeactivate()
		{
			animator_.enabled = false;
		}

		/// <summary>
		/// シーケンス1が終了したことをUI側に通知する
		/// </summary>
		public void CallBackSequence1()
		{
			if (callBackSequence1_ != null)
			{
				// The callback is cleared after it runs, so a repeated animation event does not
				// fire it twice.
				callBackSequence1_();
				callBackSequence1_ = null;
			}
		}

		/// <summary>
		/// シーケンス2が終了しことをUI側に通知する
		/// </summary>
		public void CallBackSequence2()
		{
			if (callBackSequence2_ != null)
			{
				callBackSequence2_();
				callBackSequence2_ = null;
			}
		}

		/// <summary>
		/// シーケンス3が終了しことをUI側に通知する
		/// </summary>
		public void CallBackSequence3()
		{
			if (callBackSequence3_ != null)
			{
				callBackSequence3_();
				callBackSequence3_ = null;
			}
		}

		/// <summary>
		/// NewReadyGo
		/// seの再生
		/// se_037_audience
		/// </summary>
		public void PlaySeAudence()
		{
			MainSoundManager.Instance_.InGamePlaySE(SeNameAudience_);
		}

		/// <summary>
		/// NewReadyGo
		/// seの再生
		/// se_040_ready
		/// </summary>
		public void PlaySeReady()
		{
			MainSoundManager.Instance_.InGamePlaySE(SeNameReady_);
		}

		/// <summary>
		/// NewReadyGo
		/// seの再生
		/// se_041_go
		/// </summary>
		public void PlaySeGo()
		{
			MainSoundManager.Instance_.InGamePlaySE(SeNameGo_);
		}
	}
}
