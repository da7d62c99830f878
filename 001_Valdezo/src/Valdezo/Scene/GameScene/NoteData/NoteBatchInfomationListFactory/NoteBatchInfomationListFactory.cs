/*
 * Turns an encrypted chart file into a list of NoteBatchInfomation batches for play.
 * CreateNoteBatchInfomationList reads and decrypts the .dsc file next to the given path and feeds
 * each line to a fresh NoteDataBMSBuilder. convertResultDictionary then gives each bar a start
 * time and each note a spawn time and a hit time, pairs long-note starts with ends per button, and
 * inserts notes into batches by binary search. A cleanup pass then drops emptied entries. The
 * builder stays as state of the lazily made singleton, so the getters depend on a list having been
 * built and report the most recent one.
 */
using System;
using System.Collections.Generic;
using System.Linq;   
using System.IO;
using Valdezo.Scene.InGame;

namespace Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory
{
    /// <summary>
    /// @brief Bmsデータから　ノーツ生成のメソッドを呼び出し、データの受け渡しをする状態を作っておく場所
    /// </summary>
    public class NoteBatchInfomationListFactory
    {
        /// <summary>
        /// Built on the first read; every later read returns the same object.
        /// </summary>
        public static NoteBatchInfomationListFactory Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new NoteBatchInfomationListFactory();
                }
                return instance_;
            }

            private set { instance_ = value; }
        }

        private static NoteBatchInfomationListFactory instance_;//唯一のインスタンス。
        /// <summary>
        /// Replaced on each CreateNoteBatchInfomationList call and read by all the getters. It is
        /// null before the first call, so a getter called earlier throws.
        /// </summary>
        private Valdezo.Game.NoteData.NoteDataBuilder.NoteDataBMSBuilder bmsBuilder_;

        //9ボタン以上あることは想定されていない。
        private readonly int MaxNoteButtonCount = 9;

        //楽曲名辞書
        private Dictionary<string, string> musicStringDictionary_ = new Dictionary<string, string>();

        /// <summary>
        /// ファイルパスからノートインフォメーションを生成によって作った、オブジェクトプールに入ったバッヂ情報を返します。
        /// </summary>
        /// <returns>ノートインフォメーションを含んだバッヂ情報のリスト</returns>
        /// <param name="filePath">譜面データが入っているフォルダのルート</param>
        public List<NoteBatchInfomation> CreateNoteBatchInfomationList(string filePath)
        {
            List<NoteBatchInfomation> noteBatchInfomationCollection = new List<NoteBatchInfomation>();

            bmsBuilder_ = null;
            bmsBuilder_ = new Valdezo.Game.NoteData.NoteDataBuilder.NoteDataBMSBuilder();
            // A new builder is made for each call, so bars from a previous chart do not carry
            // over; Initialize runs before any line is parsed.
            bmsBuilder_.Initialize();

            //ファイルを読み込み、
            string dscFilePath = Path.GetDirectoryName(filePath) + "/" + Path.GetFileNameWithoutExtension(filePath) + ".dsc";

            // The .dsc file with the same base name in the same folder is read, whatever extension
            // filePath has; for example, songs/a.bms gives songs/a.dsc. It is stored encrypted and
            // is decrypted whole before being decoded to text.
            byte[] str = Valdezo.Utility.FileUtility.ReadAllBytes(dscFilePath);
            string dscStr = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(Valdezo.Utility.CryptUtility.DecryptSaveData(str, "DSC_KEY_16_BYTES", "DSC_IV_16__BYTES"));
            // Splitting on '\n' alone means CRLF text leaves a trailing '\r' on each line, and the
            // builder gets it that way.
            string[] strArray = dscStr.Split('\n');

            //それを行ごとに分け、一つ一つを解析し、
            foreach (string line in strArray)
            {
                // Every line goes to the builder, including an empty last one after a final '\n'.
                // musicStringDictionary_ is passed along with each line and is later read to map
                // sound IDs to file names.
                bmsBuilder_.excuteParseLineForNoteDataManager(line, musicStringDictionary_);
            }
            //特殊なノートを解析し、
            //楽曲のファイル名が変わったら、切り替えて新しいファイル名で呼びだすようにしておく

            if (bmsBuilder_.isAddingMusicResouce_)
            {
                // Only when the builder has flagged an added music resource does the cue name
                // become a path under the persistent data folder's snd directory. Otherwise it
                // stays as parsed.
                bmsBuilder_.cueName_ = Valdezo.Utility.FileUtility.GetPersistentDataPath() + "/snd/" + bmsBuilder_.cueName_;
            }
            //最後に、List<NoteBatchInfomation> に変換しておく。
            convertResultDictionary(noteBatchInfomationCollection, musicStringDictionary_);

            //不要になったノーツ情報を削除する。
            ExcuteNecessaryEndTimeAndSynchronizedNoteConduct(noteBatchInfomationCollection);

            //必要なくなったメモリを解放しておく
            musicStringDictionary_.Clear();
            // This clearing must come after conversion and cleanup, because
            // convertResultDictionary reads both resultDictionary_ and musicStringDictionary_. The
            // builder itself is kept so the getters still answer.
            bmsBuilder_.resultDictionary_.Clear();//解析して作ったBMSModelのリストを解放しておく
            return noteBatchInfomationCollection;
        }

        public string GetMainBgmName()
        {
            return bmsBuilder_.mainBgmName_;
        }

        public string GetCueName()
        { 
            return bmsBuilder_.cueName_;
        }

        public double GetEndTime()
        {
            return bmsBuilder_.endTime_;
        }

        public float GetArrivalSecond()
        {
            // An arrival time of zero or less, or the tiny double.Epsilon, falls back to one
            // second.
            if (bmsBuilder_.noteArrivalTime_ <= double.Epsilon)
            {
                return 1.0f;
            }
            return ((float)bmsBuilder_.noteArrivalTime_);
        }

        public string GetTitle()
        {
            return bmsBuilder_.title_;
        }

        /// <summary>
        /// 難易度を表す値を変換して返します。変換後の数値によらず以下に変換します。
        /// 0以下 Easy
        /// 1 Easy
        /// 2 Normal
        /// 3 Hard
        /// 4 Expert
        /// 5以上　未定義なので、Max
        /// </summary>
        /// <returns>難易度タイプ</returns>
        public DifType GetDifType()
        {
            if (bmsBuilder_.difficultyValue_ <= 1)
            {
                return DifType.Easy;//使われない前提で入れているので、きれいな設計ではない
            }
            else if (bmsBuilder_.difficultyValue_ == 2)
            {
                return DifType.Normal;
            }
            else if (bmsBuilder_.difficultyValue_ == 3)
            {
                return DifType.Hard;
            }
            else if (bmsBuilder_.difficultyValue_ == 4)
            {
                return DifType.Expert;
            }
            // Reached only for values of 5 or more; an error is logged before Max is returned.
            Valdezo.Debug.Log.Error("undefined DifType!");
            return DifType.Max;
        }

        /// <summary>
        /// bmsbuilderで作成したデータをBncsファイルの書式に合わせるファイルメソッド
        /// </summary>
        /// <param name="noteBatchInfomationCollection">変換後の返却用</param>
        /// <param name="musicDictionary">フォルダ内にどの楽曲ファイルが存在するか。</param>
        private void convertResultDictionary(List<NoteBatchInfomation> noteBatchInfomationCollection, Dictionary<string, string> musicDictionary)
        {
            //再生完了時刻
            double completeSecond = 0.0f;

            // Holds the key of the last bar that was processed, and is used to count skipped bars
            // between entries.
            int barIndexMemory = 0;
            //BarDataは子要素にNoteDataを持っています。
            // NoteData は子要素に NoteMaterial を持っています

            //あとで必要ないノーツを削ってあげるためにサブを用意します。
            List<NoteBatchInfomation.NoteInfomation>[] longNoteInfomationList = new List<NoteBatchInfomation.NoteInfomation>[MaxNoteButtonCount];
            // Holds one queue per button index for long-note entries that are waiting for their
            // partner. A ButtonType cast to 9 or more would fall outside this array.
            for (int i = 0; i < longNoteInfomationList.Length; i++)
            {
                longNoteInfomationList[i] = new List<NoteBatchInfomation.NoteInfomation>();
            }
            int completeCount = 0;

            //楽曲のIDを文字列にしたりします。
            foreach (var pair in bmsBuilder_.resultDictionary_)
            {
                //小節単位で処理を行なっています。

                if (pair.Value.bmsNoteList_ == null)
                {
                    // Bars with no note list are skipped completely: they neither advance
                    // completeSecond nor update barIndexMemory. Their time comes back through the
                    // next bar's barIndex, measured at that bar's BPM.
                    continue;
                }
                //このBMS空間の最初の付近のフレームの時から使用を始めます。
                //プレイが開始される前のセットアップを行います。

                //このBmsDataのBpmを取得
                double currentBpm = bmsBuilder_.resultDictionary_[pair.Key].prevBpm_ / 4.0f;//テンポの遅さに引っかかって４で自動割り算してた

                //このBpmから一鍵盤内にノーツを押さなければいけない時間
                double currentUnitSecond = (60 / currentBpm);

                //前回使われた小節数と、現在の小節数の差を取っている
                int barIndex = pair.Key - barIndexMemory; //BarArray

                // barData is a copy of the struct, so the startTime_ and barSecTime_ set below
                // stay in this copy and the dictionary entry keeps its old values. For the BPM
                // above, a prevBpm_ of 120 gives currentBpm 30 and currentUnitSecond 2 s, the
                // length of a four-beat bar.
                Valdezo.Game.NoteData.NoteDataBuilder.BMSBarData barData = pair.Value;

                //フレームを確定させる
                double frameSecond = bmsBuilder_.resultDictionary_[pair.Key].unitBarSec_;

                //小節再生中に、フレームを変更するBPMの変動をするノーツを発見した際、このフレームになるように調整する
                if (IsSpecificBPMDataExist(pair.Key , bmsBuilder_.specificBpmBarDictionary_))
                {
                    // The specific-BPM entry is used only when IsSpecificBPMDataExist finds a note
                    // material in it. A positive barSecTime_ then becomes the bar length;
                    // otherwise unitBarSec_ stays, even if it is zero.
                    Valdezo.Game.NoteData.NoteDataBuilder.BMSBarData specificBarData = bmsBuilder_.specificBpmBarDictionary_[pair.Key];
                    
                    //bpmの変更があった。
                    if (specificBarData.barSecTime_ > 0)
                    {
                        frameSecond = specificBarData.barSecTime_;//この小節の再生が終わるトリガー
                    }
                }
                else
                {
                    //現在このBPMに存在する特殊なBPMがない場合に以下
                    if (frameSecond <= 0)
                    {
                        //X#SCROLLノーツの倍率だけ時間が短くなる
                        if (bmsBuilder_.resultDictionary_[pair.Key].magnification_ != 1.0)
                        {
                            // This is reached only when unitBarSec_ is zero or less. The length is
                            // one unit bar scaled by magnification_, so 2 s × 0.5 gives 1 s. A
                            // magnification_ of exactly 1.0 takes the else branch and gives the
                            // same value.
                            frameSecond = currentUnitSecond * bmsBuilder_.resultDictionary_[pair.Key].magnification_;
                        }
                        else
                        {
                            frameSecond = currentUnitSecond;
                        }
                    }
                }

                // Keys 3 then 5 give barIndex 2, so one unused bar of currentUnitSecond is added
                // before this bar starts; a gap of zero or less is clamped to 1 and adds nothing.
                // Example: with the previous end at 4 s, a one-bar gap of 2 s and a frameSecond of
                // 2 s, the start is 6 s, completeSecond becomes 8 s and barSecTime_ is 4 s.
                barIndex = barIndex > 0 ? barIndex : 1;//差分がゼロのままだと初期化されてエラーを吐くのを防止する

                //空いた小節分の再生完了を加算します
                completeSecond += currentUnitSecond * (barIndex - 1);

                //現在の開始時間は、すでに再生完了になっているためにそのまま代入します。
                barData.startTime_ = completeSecond;

                //再生完了を さらに1周期分　延ばしておきます

                completeSecond += frameSecond;

                //小節を再生する時間というのをプロパティに置きます。
                barData.barSecTime_ = currentUnitSecond * (barIndex - 1) + frameSecond;

                //準備ができたので、リストの最後尾にあるデータは何Barの間隔があいているか、Indexにメモしておく
                barIndexMemory = pair.Key;

                //------------
                //@info : 現在この小節でノーツを発見した際に行う処理

                //もしボタンが空っぽだったら気にしなくていい
                if (barData.bmsNoteList_ == null)
                {
                    ++completeCount;
                    continue;
                }

                // Every material of every button becomes one NoteInfomation, except the
                // main-BGM-only materials filtered below.
                foreach (var note in barData.bmsNoteList_)
                {
                    //ノートは配列で存在しているが…
                    foreach (var noteMaterial in note.noteList_)
                    {
                        //メインBGMだけを鳴らすノーツは対象外にする
                        if (noteMaterial.playMusicList_.Count == 1)
                        {
                            // A material whose single sound ID maps to mainBgmName_ is skipped, so
                            // the background track does not become a note. Materials with several
                            // IDs are kept even if one of them is the BGM.
                            if(musicDictionary.ContainsKey(noteMaterial.playMusicList_[0])
                                && musicDictionary[noteMaterial.playMusicList_[0]] == bmsBuilder_.mainBgmName_)
                            {
                                continue;
                            }
                        }
                        //ノートによっては、楽曲を再生しない無音のノートもある。

                        //反応した時間 - 再生完了 == ノート反応時間

                        //ノーツが叩かれなきゃいけない時刻つまり C - A
                        double noteArrivalTime = GetArrivalSecond();
                        //再生完了時刻
                        double completeTime = noteMaterial.divdedValue_ + barData.startTime_;
                        //開始時刻
                        double startTime = completeTime - noteArrivalTime;


                        // completeTime is the hit moment, the material's divdedValue_ offset plus
                        // the bar start. startTime is that minus the arrival time, the moment the
                        // note appears. A bar start of 6 s, an offset of 0.5 s and an arrival of 1
                        // s give a hit at 6.5 s and a spawn at 5.5 s.
                        NoteBatchInfomation.NoteInfomation infomation = new NoteBatchInfomation.NoteInfomation();
                        infomation.buttonType_ = note.buttonType_;
                        infomation.fireNoteType_ = noteMaterial.fireNoteType_;
                        infomation.SetBpm(noteMaterial.bpm_);

                        //情報のポインタを渡しておく
                        List<string> playMusicList = noteMaterial.playMusicList_;
                        // Each sound ID is turned into its file name through musicDictionary.
                        // Unknown IDs are logged and dropped, and the note is still created with
                        // the remaining sounds.
                        foreach (var playMusicName in playMusicList)
                        {
                            if (musicDictionary.ContainsKey(playMusicName))
                            {
                                infomation.playMusicList_.Add(musicDictionary[playMusicName]);
                            }
                            else
                            {
                                Valdezo.Debug.Log.Error("不明なキーが存在します: " + playMusicName);
                            }
                        }
                        //@note: この時点ではロングノーツの終点は正しくない。なぜなら、ロングノートノーツの規則では
                        //終点も始点も同じ時刻である可能性があるためだ。
                        //「始点」の入力…「始点」の消滅…複数の「終点」判定…
                        //そういった一連のロングノートの挙動の計算を、
                        //リストに記録された時刻からだけでは特定できずにまずいのである。
                        //なので、残りの「終点」を計算するのは、あとで、やる。
                        //リストに記録して、ロングノートの終点を計算するために貯めておく。

                        if (IsLongPressedNoteType(noteMaterial.fireNoteType_))
                        {
                            //ロングノートに一時的に記録しておきます
                            infomation.noteEndTime_ = (float)startTime;
                            // For now noteEndTime_ holds this entry's spawn time; it is rewritten
                            // once a partner arrives on the same button.
                            longNoteInfomationList[(int)note.buttonType_].Add(infomation);
                            //ロングノートの記録数
                            int length = longNoteInfomationList[(int)note.buttonType_].Count;

                            if (length > 2)
                            {
                                //想定しない数に溜まっていた
                                Valdezo.Debug.Log.Error("ロングノートが想定以上に溜まっています");
                            }

                            //ロングノートの解析
                            //ロングノートがひとつでも溜まっていて、かつ、溜まった数が2の倍数であった場合
                            bool isPairedLongNote = length > 0 && length % 2 == 0;
                            
                            // With a start and an end queued, the start's noteEndTime_ becomes the
                            // gap between the two spawn times; 5.5 s and 7.0 s give 1.5 s. The end
                            // entry gets ButtonType.None and -1, the marks the cleanup removes,
                            // and both entries leave the queue. A start that never gets an end
                            // stays queued and keeps its spawn time.
                            if (isPairedLongNote)
                            {
                                //始点情報を保存しておきます。
                                NoteBatchInfomation.NoteInfomation startInfomation = longNoteInfomationList[(int)note.buttonType_][0];

                                //終点情報を保存しておきます。
                                NoteBatchInfomation.NoteInfomation endInfomation = longNoteInfomationList[(int)note.buttonType_][1];

                                //今ある始点の値から、終点の値を減算し、
                                startInfomation.noteEndTime_ = endInfomation.noteEndTime_ - startInfomation.noteEndTime_;
                                //終点のボタンを無効にします
                                endInfomation.buttonType_ = ButtonType.None;
                                endInfomation.noteEndTime_ = -1.0f;
                                //終点の前までのデータリストを削除します
                                longNoteInfomationList[(int)note.buttonType_].RemoveRange(0, 2);
                            }
                        }

                        //最後の入れ込みは時系列データリストへです
                        //----------------
                        //未登録であった場合
                        if (noteBatchInfomationCollection.Count <= 0)
                        {
                            // The first note starts the list with a batch that holds its spawn
                            // time and its hit time in endTime_.
                            NoteBatchInfomation batchInfomation = new NoteBatchInfomation();
                            batchInfomation.SetStartTime(startTime);
                            batchInfomation.endTime_ = (float)completeTime;
                            batchInfomation.infomationList_.Add(infomation);
                            noteBatchInfomationCollection.Add(batchInfomation);
                        }
                        else//登録されていたら
                        {
                            NoteBatchInfomation batchInfomation = new NoteBatchInfomation();
                            batchInfomation.SetStartTime(startTime);
                            batchInfomation.endTime_ = (float)completeTime;

                            // A probe batch with this note's times is looked up using
                            // NoteBatchInfomation's own comparison. On a match, the note joins
                            // that batch. Otherwise the complement of the negative result is the
                            // insertion index that keeps the list ordered, so -3 becomes 2.
                            int result = noteBatchInfomationCollection.BinarySearch(batchInfomation);

                            if (result < 0)
                            {
                                //結果がマイナスだったら
                                result = ~result;//マイナスから整数がかえってくるので、調整する

                                batchInfomation.infomationList_.Add(infomation);

                                noteBatchInfomationCollection.Insert(result, batchInfomation);
                            }
                            else//そうでなかったら
                            {
                                noteBatchInfomationCollection[result].infomationList_.Add(infomation);
                            }
                        }
                    }
                }

                ++completeCount;
            }
        }

        /// <summary>
        /// 変換したノートバンドップールのリストを精査して、ロングノートが入っていないのに、再生が完了しているものをけします
        /// </summary>
        /// <param name="noteBatchInfomationCollection"></param>
        private void ExcuteNecessaryEndTimeAndSynchronizedNoteConduct(List<NoteBatchInfomation> noteBatchInfomationCollection)
        {
            //off on off onの楽曲が1BARに1～3個以下ロングノートが記載されて、
            //呼び出されなかったケースへの対処

            List<NoteBatchInfomation> removeObjects = new List<NoteBatchInfomation>();
            //確認
            foreach(var info in noteBatchInfomationCollection)
            {
                //空だったら単純に削除して終わりですね。
                if(info.infomationList_.Count <= 0)
                {
                    // Empty batches are only collected here and removed after the loop, because
                    // changing a List while a foreach walks it throws.
                    removeObjects.Add(info);
                    continue;
                }
                
                //おかしい情報を削除したら、空になった
                info.infomationList_.RemoveAll((Valdezo.Scene.InGame.NoteBatchInfomation.NoteInfomation s) =>
                {
                    //以下があったら、offノートということにしておきます
                    return IsLongPressedNoteType(s.fireNoteType_) && s.buttonType_ == ButtonType.None;
                });
                // Together with the call above, this drops every entry whose buttonType_ is None,
                // long or not. The first call catches the paired long-note ends.
                info.infomationList_.RemoveAll((Valdezo.Scene.InGame.NoteBatchInfomation.NoteInfomation s) =>
                {
                    return !IsLongPressedNoteType(s.fireNoteType_) && s.buttonType_ == ButtonType.None;
                });

                // A batch left without entries is removed as well, so only batches that still hold
                // a note remain.
                if (info.infomationList_.Count <= 0)
                {
                    removeObjects.Add(info);
                    continue;
                }

            }
            //上記削除したやつをListから削除しておく
            foreach(var obj in removeObjects)
            {
                noteBatchInfomationCollection.Remove(obj);
            }
            //情報リストのメモリ開放も忘れずに行っておきます
            removeObjects.Clear();
        }

        /// <summary>
        /// 目的のノーツが、ロングノーツであるかどうか
        /// </summary>
        /// <param name="targetType"></param>
        /// <returns></returns>
        private bool IsLongPressedNoteType(Valdezo.Scene.InGame.NoteType targetType)
        {
            // Only NoteType.Long counts as held; every other type is handled as a single note.
            return targetType == InGame.NoteType.Long;
        }

        private bool IsSpecificBPMDataExist(int barIndex , SortedDictionary<int , Valdezo.Game.NoteData.NoteDataBuilder.BMSBarData> targetDictionary)
        {
            // A bar has specific BPM data only when the dictionary holds its key and its first
            // BMSNoteData has at least one material. Later BMSNoteData entries are not checked.
            if (!targetDictionary.ContainsKey(barIndex))
            {
                return false;
            }

            Valdezo.Game.NoteData.NoteDataBuilder.BMSBarData targetBarData = targetDictionary[barIndex];

            if (targetBarData.bmsNoteList_ == null || targetBarData.bmsNoteList_.Count <= 0 )
            {
                return false;
            }

            Valdezo.Game.NoteData.NoteDataBuilder.BMSNoteData targetBmsNoteData = targetBarData.bmsNoteList_[0];

            if(targetBmsNoteData.noteList_ == null || targetBarData.bmsNoteList_[0].noteList_.Count <= 0)
            {
                return false;
            }

            return true;
        }
    }
}
