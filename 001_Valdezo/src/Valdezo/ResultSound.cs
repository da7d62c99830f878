/*
 * Sound effect helpers for the result displays; each one plays a fixed effect through
 * MainSoundManager.PlaySE, and all but two are static.
 */
using UnityEngine;

namespace Valdezo
{
	namespace Scene
	{
		namespace GameResult
		{
			public class ResultSound : MonoBehaviour {
				/// <summary>
				/// Instance methods, unlike the static helpers, so they need a ResultSound
				/// component to be called on.
				/// </summary>
				public void SE_CRACKER_ANIMATION() {
					MainSoundManager.Instance_.PlaySE("se_056_clacker");
				}
		
				public void SE_NEW_RECORD_ANIMATION() {
					MainSoundManager.Instance_.PlaySE("se_055_newrecord");
				}

				static public void SE_OK()
				{
					MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				}

				static public void SE_SLIDE()
				{
					MainSoundManager.Instance_.PlaySE (SeConst.Slide);
				}

				/// <summary>
				/// Skips playing when 12 or more effects are already playing, so per-frame count-up
				/// calls do not pile up.
				/// </summary>
				static public void SE_COUNTUP()
				{
					if (MainSoundManager.Instance_.PlaySeCount () < 12) {
						MainSoundManager.Instance_.PlaySE (SeConst.CountUp);
					}
				}

				static public void SE_BADGE()
				{
					MainSoundManager.Instance_.PlaySE ("se_060_badge");
				}

				static public void SE_GAUGE()
				{
					MainSoundManager.Instance_.PlaySE(SeConst.RiseGauge);
				}

				static public void SE_LEVELUP()
				{
					MainSoundManager.Instance_.PlaySE("se_007_userlvup");
				}

				static public void SE_ITEMGET()
				{
					MainSoundManager.Instance_.PlaySE("se_061_itemget");
				}

				static public void SE_RAREITEMGET()
				{
					MainSoundManager.Instance_.PlaySE("se_062_rareitemget");
				}

				static public void SE_SCORERANK_SPIN()
				{
					MainSoundManager.Instance_.PlaySE ("se_057_scorerankspin");
				}

				/// <summary>
				/// Ranks above 3 play the distinct fix sound; the default of 0 plays the regular
				/// one.
				/// </summary>
				static public void SE_SCORERANK(int rank = 0)
				{
					if (rank > 3) {
						MainSoundManager.Instance_.PlaySE ("se_059_scorerankfixS");
					} else {
						MainSoundManager.Instance_.PlaySE ("se_058_scorerankfix");
					}
				}
			}
		}
	}
}
