namespace Valdezo.Scene.InGame {
    /// <summary>
    /// SoundObject(サウンドキューを生成する殻)
    /// </summary>
    public class SoundObject {
        
        //----------------------------------
        // FIELD
        //----------------------------------

        // キュー名
        public string cue_name;

        // サウンドキューシートID
        public int cue_sheet_index;
    }
}
