/*
 * Builds the path of a chart file under the persistent data folder from the music master's
 * resource id and a difficulty number.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// 譜面(.dsc)ファイルの場所: ダウンロードした楽曲の保存先 "/snd" に、楽曲リソースIDと難易度の名前で置かれる
    /// </summary>
    public static class MusicScoreUtility
    {
        /// <summary>
        /// 楽曲IDと難易度の譜面ファイルのパス (楽曲マスターがなければ null)
        /// </summary>
        public static string GetMusicScoreFilePath(int musicId, int difficulty)
        {
            MasterMusic masterMusic = FindData.GetMasterMusic(musicId);
            if (masterMusic == null)
            {
                Debug.Log.Error("楽曲マスターがない。musicId : " + musicId);
                return null;
            }
            // The resource id is padded to at least three digits and the difficulty is written as
            // a plain integer. For example, resource id 7 with difficulty 2 gives
            // "<persistent>/snd/007_2.dsc".
            return string.Format("{0}/snd/{1:000}_{2}.dsc", FileUtility.GetPersistentDataPath(), masterMusic.Music_recouce_id, difficulty);
        }
    }
}
