/*
 * Gathers the master records that one event in-game play needs: the event, its music entry, the
 * stage for the chosen difficulty, and the event's score and combo lists. The three-argument
 * constructor performs every lookup through FindData at construction. Properties can be set only
 * inside the class, so the data stays fixed afterwards. The parameterless constructor leaves every
 * property null.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.Event
{
    /// <summary>
    /// イベントインゲームに必要なデータ
    /// </summary>
    public class InGameEventData
    {
        ///=============================================================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        ///=============================================================
        public InGameEventData()
        {
        }

        ///=============================================================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="musicId">曲１のＩＤ</param>
        /// <param name="difficulty">曲１の難易度</param>
        ///=============================================================
        public InGameEventData(int eventId, int musicId, int difficulty)
        {
            // The music and stage lookups are keyed by the event ID as well as the music ID, and
            // the stage lookup also takes the difficulty.
            MasterEvent_            = Utility.FindData.GetMasterEvent(eventId);                     // イベントマスタ
            MasterEventMusic_       = Utility.FindData.GetMasterEventMusic(musicId, eventId);       // イベント楽曲マスタ
            MasterEventStage_       = Utility.FindData.GetMasterEventStage(musicId, eventId, difficulty);   // イベントステージマスタ
            var list_ms             = new List<MasterEventScore>();
            // A new list is created and handed to the helper by ref; the property then takes
            // whatever list that variable holds afterwards.
            Utility.FindData.AddMasterEventScore(eventId, ref list_ms);
            MasterEventScore_ = list_ms;

            var list_mec            = new List<MasterEventCombo>();
            // Combo rows are gathered the same way as score rows, keyed only by the event ID.
            Utility.FindData.AddMasterEventCombo(eventId, ref list_mec);
            MasterEventCombo_ = list_mec;

        }
        /// <summary>
        /// イベントマスタ
        /// </summary>
        public MasterEvent MasterEvent_ { get;private set; }
        /// <summary>
        /// イベント楽曲マスタ
        /// </summary>
        public MasterEventMusic MasterEventMusic_ { get; private set; }
        /// <summary>
        /// イベントステージマスタ
        /// </summary>
        public MasterEventStage MasterEventStage_ { get; private set; }
        /// <summary>
        /// イベントスコアマスタ
        /// </summary>
        public List<MasterEventScore> MasterEventScore_ { get; private set; }
        /// <summary>
        /// イベントコンボマスタ
        /// </summary>
        public List<MasterEventCombo> MasterEventCombo_ { get; private set; }
    }
}
