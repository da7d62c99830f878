/*
 * Serializable ranking row copied field by field from a RankingPlayerInfo. attribute is not in
 * that info: the constructor scans MasterCard for the first entry whose Card_id equals
 * supportCardId and takes its Category, and with no match attribute stays 0.
 */
namespace Valdezo.Scene.ResultInGameScene
{
    [System.Serializable]
    public class MusicRankingStatus
    {
        public int rankingIndex;
        public string playerCode;
        public string nickname;
        public int level;
        public int supportCardId;
        public int supportCardLevel;
        public int supportCardNormalSkillLevel;
        public int rank;
        public int score;
        public int attribute;

        public MusicRankingStatus(RankingPlayerInfo info)
        {
            playerCode = info.PlayerCode;
            nickname = info.Nickname;
            level = info.Level;
            supportCardId = info.SupportCardId;
            rank = info.Rank;
            rankingIndex = info.RankingIndex;
            score = info.Score;
            supportCardLevel = info.SupportCardLevel;
            supportCardNormalSkillLevel = info.SupportCardNormalSkillLevel;
            foreach (var masterCard in Valdezo.Data.DataManager.MasterData.MasterCard)
            {
                if (supportCardId == masterCard.Card_id)
                {
                    attribute = masterCard.Category;
                    break;
                }
            }
        }
    }
}
