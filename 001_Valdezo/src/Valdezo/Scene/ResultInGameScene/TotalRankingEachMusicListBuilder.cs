/*
 * Extension methods that fill one ranking row from its MusicRankingStatus_. SetData runs the
 * setters in a fixed order, but no setter writes a widget that another one uses, so the order does
 * not change the result. Rank splits rows into three bands, 3 or below, 4 to 99, and 100 or more,
 * and each band has its own name, level and rank widgets. Every banded setter writes all three
 * bands, filling one and blanking or hiding the others, so a row reused for a new status keeps no
 * text from its old band.
 */
using UnityEngine;

namespace Valdezo.Scene.ResultInGameScene {
    /// <summary>
    /// リザルト　トータルリザルト　楽曲ごとのランキング一覧ビルダークラス
    /// </summary>
    /// <remarks>
    /// 生成クラス：TotalRankingEachMusicParts
    /// </remarks>
    public static class TotalRankingEachMusicListBuilder {

        //--------------------------------
        // データのセット
        //--------------------------------
        public static void SetData(this TotalRankingEachMusicParts parts){

            parts.SetGirlLevel();
            parts.SetName();
            parts.SetLevel();
            parts.SetRanking();
            parts.SetHighScore();
        }

        //--------------------------------
        // 星の色と属性をセット
        //--------------------------------
        public static void SetGirlLevel(this TotalRankingEachMusicParts parts){

            // The colour follows the status attribute, and the same text goes to both the inner
            // and outer labels; for example, supportCardLevel 12 gives "Lv:12".
            parts.girlLevel_.color = Valdezo.Utility.ValdezoColor.GetThinColorByValdezoAttribute(parts.MusicRankingStatus_.attribute);
            parts.girlLevel_.text = "Lv:" + parts.MusicRankingStatus_.supportCardLevel.ToString();
            parts.girlLevelOuter_.text = "Lv:" + parts.MusicRankingStatus_.supportCardLevel.ToString();
        }
        //--------------------------------
        // ユーザ名をセット
        //--------------------------------
        public static void SetName(this TotalRankingEachMusicParts parts){

            // This test is inclusive, so ranks of 0 or below also land in the top band. The middle
            // test is strict, so rank 99 is the last under-100 rank and rank 100 goes to the last
            // band.
            if (parts.MusicRankingStatus_.rank <= 3) {
                        
                parts.rankingTop3NameLabel_.text = parts.MusicRankingStatus_.nickname;
                parts.rankingUnder100thNameLabel_.text = string.Empty;
                parts.rankingOver100thNameLabel_.text = string.Empty;
            }
            else if (parts.MusicRankingStatus_.rank < 100) {

                parts.rankingTop3NameLabel_.text = string.Empty;
                parts.rankingUnder100thNameLabel_.text = parts.MusicRankingStatus_.nickname;
                parts.rankingOver100thNameLabel_.text = string.Empty;
            }
            else {

                parts.rankingTop3NameLabel_.text = string.Empty;
                parts.rankingUnder100thNameLabel_.text = string.Empty;
                parts.rankingOver100thNameLabel_.text = parts.MusicRankingStatus_.nickname;
            }
        }

        //--------------------------------
        // レベルをセット
        //--------------------------------
        public static void SetLevel(this TotalRankingEachMusicParts parts){

            // Uses the same three bands as SetName, here for the player level text.
            if (parts.MusicRankingStatus_.rank <= 3) {
                        
                parts.rankingTop3LevelLabel_.text = "Lv:" + parts.MusicRankingStatus_.level.ToString();
                parts.rankingUnder100thLevelLabel_.text = string.Empty;
                parts.rankingOver100thLevelLabel_.text = string.Empty;
            }
            else if (parts.MusicRankingStatus_.rank < 100) {

                parts.rankingTop3LevelLabel_.text = string.Empty;
                parts.rankingUnder100thLevelLabel_.text = "Lv:" + parts.MusicRankingStatus_.level.ToString();
                parts.rankingOver100thLevelLabel_.text = string.Empty;
            }
            else {

                parts.rankingTop3LevelLabel_.text = string.Empty;
                parts.rankingUnder100thLevelLabel_.text = string.Empty;
                parts.rankingOver100thLevelLabel_.text = "Lv:" + parts.MusicRankingStatus_.level.ToString();
            }
        }

        //--------------------------------
        // ランクをセット
        //--------------------------------
		public static void SetRanking(this TotalRankingEachMusicParts parts)
		{
			//ランキングが３位以内なら画像表示
			if (parts.MusicRankingStatus_.rank <= 3)
			{
				// Ranks 1 and 2 get their own sprites; any other rank in this band, including 3,
				// uses RankingNumber3.
				if (parts.MusicRankingStatus_.rank == 1) {
					parts.rankingTop3Sprite_.gameObject.SetActive (true);
					parts.rankingTop3Sprite_.spriteName = "RankingNumber1";
				} else if (parts.MusicRankingStatus_.rank == 2) {
					parts.rankingTop3Sprite_.gameObject.SetActive (true);
					parts.rankingTop3Sprite_.spriteName = "RankingNumber2";
				} else {
					parts.rankingTop3Sprite_.gameObject.SetActive (true);
					parts.rankingTop3Sprite_.spriteName = "RankingNumber3";
				}
				parts.rankingUnder100thSprite_.gameObject.SetActive(false);
				parts.rankingOver100thRankTextLabel_.gameObject.SetActive (false);

				parts.rankingUnder100thRankLabel_.text = string.Empty;
				parts.rankingOver100thRankLabel_.text = string.Empty;
				// The dotted line is faded through alpha rather than deactivated, and only the
				// 100-and-over band sets it to 1.
				parts.rankingOver100thDotline_.GetComponent<UIWidget>().alpha = 0f;

			}
			else if (parts.MusicRankingStatus_.rank < 100)
			{
				parts.rankingTop3Sprite_.gameObject.SetActive(false);
				// Ranks 4 to 99 show a sprite together with the rank number as text.
				parts.rankingUnder100thSprite_.gameObject.SetActive(true);
				parts.rankingUnder100thRankLabel_.text = parts.MusicRankingStatus_.rank.ToString();

				parts.rankingOver100thRankTextLabel_.gameObject.SetActive (false);
				parts.rankingOver100thRankLabel_.text = string.Empty;
				parts.rankingOver100thDotline_.GetComponent<UIWidget>().alpha = 0f;
			}
			else
			{
				parts.rankingTop3Sprite_.gameObject.SetActive(false);
				parts.rankingUnder100thSprite_.gameObject.SetActive(false);
				parts.rankingUnder100thRankLabel_.text = string.Empty;

				parts.rankingOver100thRankTextLabel_.gameObject.SetActive (true);
				parts.rankingOver100thRankLabel_.text = parts.MusicRankingStatus_.rank.ToString();
				// Places the suffix label to the right of the number: its x becomes the number
				// label's x plus that label's width plus 18, with y and z kept. For example, x 50
				// and width 40 give 108. Because the base is the number label, repeated calls set
				// the same spot instead of drifting.
				Vector3 newPos = parts.rankingOver100thRankLabel_.transform.localPosition;
				newPos = new Vector3 (newPos.x + parts.rankingOver100thRankLabel_.localSize.x + 18, parts.rankingOver100thRankLabel_.transform.localPosition.y, parts.rankingOver100thRankLabel_.transform.localPosition.z);
				parts.rankingOver100thRankTextLabel_.transform.localPosition = newPos;
				parts.rankingOver100thDotline_.GetComponent<UIWidget>().alpha = 1f;
			}
		}

        //--------------------------------
        // ハイスコアをセット
        //--------------------------------
        public static void SetHighScore(this TotalRankingEachMusicParts parts){

            // The score is shown as the plain integer with no digit grouping.
            parts.highScoreLabel_.text = parts.MusicRankingStatus_.score.ToString();
        }
    }
}
