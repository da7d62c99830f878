/*
 * Loads game CSV tables as lists of string-array rows and answers lookups against them. Each table
 * has a coroutine that fetches its bytes through AssetDownloadManager using the generic
 * LoadCpkCsv(format, callback). That coroutine decodes and parses the bytes and stores the rows in
 * a field, and some tables also have a synchronous loader that reads a Resources text asset into
 * the same field. The batch coroutines run the per-table loaders one after another and clear and
 * set IsLoadEnd around the sequence. Lookup methods scan a stored table linearly for the first row
 * whose column 0 parses to the requested id, so that table must be loaded before they are called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using System;

namespace Valdezo.Data
{
    /// <summary>
    /// Every table field starts null and stays null until one of its loaders runs, so a lookup on
    /// an unloaded table throws when it reads Count.
    /// </summary>
    public class CsvFile : Singleton<CsvFile>
    {
        //キャラクターのコスチュームデータ
        List<string[]> costumeClomuns_;
        //モーションデータ
        List<string[]> motionClomuns_;
        //フェイシャルモーションデータ
        List<string[]> facialClomuns_;
        //キャラクターCSV
        List<string[]> characterClomuns_;
        //アンドロイド用　変身時の連射数、ロス
        List<string[]> androidEffectLevelClomuns_;
        //エフェクトリスト
        List<string[]> effectListClomuns_;

        //フィーバーパターン
        List<string[]> feverPatternClomuns_;

        //デバックメニュー
        List<string[]> debugMenuClomuns_;
        /// <summary>Cpkにあるファイルの読み込みが完了しているかどうか</summary>
        public bool IsLoadEnd = false;

        /// <summary>
        /// Runs the full batch load, including the Android effect-level table, and finishes only
        /// after every table in it is stored.
        /// </summary>
        public System.Collections.IEnumerator init()
        {
            yield return this.StartCoroutine(LoadCpkCsv());
        }

        public override void OnInitialize()
        {
            // Keeps this object alive across scene loads, so tables loaded once remain available
            // to later scenes.
            DontDestroyOnLoad(this);
        }
        /// <summary> アンドロイド禁止用の読み込み
        /// endAcciton: 全て読み込みが完了した際に実行される
        /// </summary>
        public System.Collections.IEnumerator LoadCpkCsvWithoutAndroidEffect(Action endAction)
        {
            // Cleared first so that anyone polling IsLoadEnd sees false for the whole sequence.
            // The Android effect-level table is not loaded here, so that field keeps whatever it
            // already held.
            IsLoadEnd = false;
            yield return this.StartCoroutine(LoadCostumeCpkCsv());
            yield return this.StartCoroutine(LoadStoryMotionCpkCsv());
            yield return this.StartCoroutine(LoadCharacterListCpkCsv());
            yield return this.StartCoroutine(LoadFacialMotionCpkCsv());
            yield return this.StartCoroutine(LoadEffectListCpkCsv());
            yield return this.StartCoroutine(LoadFeverPatternCpkCsv());
            IsLoadEnd = true;
            // endAction runs only after IsLoadEnd is set, so the callback can rely on it, and a
            // null endAction is skipped.
            if (endAction != null) endAction();
        }
        /// <summary>
        /// Cpk読み込み
        /// </summary>
        public System.Collections.IEnumerator LoadCpkCsv()
        {
            // Same order as the Android-free variant, with the Android effect-level table added
            // between facial motion and effect list, and no completion callback, so callers wait
            // on the coroutine itself or on IsLoadEnd.
            IsLoadEnd = false;
            yield return this.StartCoroutine(LoadCostumeCpkCsv());
            yield return this.StartCoroutine(LoadStoryMotionCpkCsv());
            yield return this.StartCoroutine(LoadCharacterListCpkCsv());
            yield return this.StartCoroutine(LoadFacialMotionCpkCsv());
            yield return this.StartCoroutine(LoadAndroidEffectLevelCpkCsv());
            yield return this.StartCoroutine(LoadEffectListCpkCsv());
            yield return this.StartCoroutine(LoadFeverPatternCpkCsv());
            IsLoadEnd = true;
        }
        /// <summary>
        /// 個別で取得したい時用
        /// loadEnd 読み込みが終了された時に呼ばれる、CSVの情報（List<string[]>を返す
        /// </summary>
        public System.Collections.IEnumerator LoadCpkCsv(CSVFormat format, Action<List<string[]>> loadEnd)
        {
            // The download callbacks may fire on a later frame, so this flag and the captured
            // string carry their result to the polling loop below.
            bool isEndLoadCSV = false;

            string csvFileStr = string.Empty;
            AssetDownloadManager.Instance.GetCSVFile(
                (bytes) =>
                {
                    // The flag is set first, but the decode runs in the same callback, so the loop
                    // only resumes once the text is stored.
                    isEndLoadCSV = true;
                    csvFileStr = ConvertUtility.ConvertByteToStringEncode(bytes);
                },
                () =>
                {
                    // On failure only the flag is set, so csvFileStr keeps its initial value and
                    // parsing and loadEnd still run.
                    isEndLoadCSV = true;
                }, format, string.Empty, 0);

            while (!isEndLoadCSV) yield return null;

            // Parses whatever text was obtained and passes the rows to loadEnd, which is invoked
            // without a null check.
            List<string[]> csvFile = CsvUtility.CsvToList(csvFileStr);
            loadEnd(csvFile);
        }

        /// <summary>
        /// コスチュームのCSVファイルを読み込む
        /// </summary>
        public void LoadCostumeCsv()
        {
            //ファイルを読み込む
            costumeClomuns_ = CsvUtility.CsvToList((Resources.Load("CSV/Costume") as TextAsset).text);
        }

        /// <summary>
        /// コスチュームのCSVファイルを読み込む
        /// </summary>
        public System.Collections.IEnumerator LoadCostumeCpkCsv()
        {
            // Waits on the generic loader and then on the flag its callback sets, so
            // costumeClomuns_ is assigned before this coroutine ends.
            bool isEndLoad = false;
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.Costume, (data) =>
                {
                    costumeClomuns_ = data;
                    isEndLoad = true;
                }));
            while (!isEndLoad) yield return null;
        }

        /// <summary>
        /// コスチュームの名前を取得する
        /// </summary>
        public string GetHead(int charIndex, int id)
        {
            // Id 0 yields a computed default with no table lookup: for example, charIndex 2 gives
            // 100000001 + 2 * 100 = 100000201.
            if (id == 0) return (100000001 + charIndex * 100).ToString();

            // The first row whose column 0 parses to id supplies column 2, and a non-integer cell
            // in column 0 makes int.Parse throw before later rows are checked.
            for (int i = 0; i < costumeClomuns_.Count; i++)
            {
                if (id == int.Parse(costumeClomuns_[i][0])) return costumeClomuns_[i][2];
            }
            // An id that matches no row gets this fixed string, without the charIndex offset that
            // id 0 receives.
            return "100000001";
        }

        //ボディ取得
        public string GetBody(int charIndex, int id)
        {
            // Same scheme as GetHead on the body columns: id 0 with charIndex 1 gives 100000102,
            // and any other id is matched against column 5 and returns column 7.
            if (id == 0) return (100000002 + charIndex * 100).ToString();

            for (int i = 0; i < costumeClomuns_.Count; i++)
            {
                if (id == int.Parse(costumeClomuns_[i][5])) return costumeClomuns_[i][7];
            }
            return "100000002";
        }

        //シューズを取得する
        public string GetShoe(int charIndex, int id)
        {
            // Shoe columns follow the same pattern: id 0 with charIndex 3 gives 100000303, and any
            // other id is matched in column 10 and returns column 12.
            if (id == 0) return (100000003 + charIndex * 100).ToString();

            for (int i = 0; i < costumeClomuns_.Count; i++)
            {
                if (id == int.Parse(costumeClomuns_[i][10])) return costumeClomuns_[i][12];
            }
            return "100000003";
        }

        /// <summary>
        /// モーションのCSVファイル読み込み
        /// </summary>
        public void LoadMotionCsv()
        {
            //ファイルを読み込む
            motionClomuns_ = CsvUtility.CsvToList((Resources.Load("CSV/storyMotion") as TextAsset).text);
        }

        /// <summary>
        /// モーションのCSVファイルのCPK読み込み
        /// </summary> 
        public System.Collections.IEnumerator LoadStoryMotionCpkCsv()
        {
            bool isEndLoad = false;
            // Same wait-and-store pattern as the costume loader, here filling motionClomuns_.
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.StoryMotion, (data) =>
            {
                motionClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;
        }

        /// <summary>
        /// モーションのCSVを返す
        /// </summary>
        public List<string[]> GetStoryMotionCsv()
        {
            // Returns the stored list itself rather than a copy, so caller edits affect later
            // lookups, and the result is null until a motion loader has run.
            return motionClomuns_;
        }

        /// <summary>
        /// キャラクターのCSVファイル読み込み
        /// </summary>
        public void LoadCharacterListCsv()
        {
            //ファイルを読み込む
            characterClomuns_ = CsvUtility.CsvToList((Resources.Load("CSV/CharacterList") as TextAsset).text);
        }
        /// <summary>
        /// キャラクターのCSVファイルのCPK読み込み
        /// </summary>
        public System.Collections.IEnumerator LoadCharacterListCpkCsv()
        {
            bool isEndLoad = false;
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.CharacterList, (data) =>
            {
                characterClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;

        }

        //モーション名を取得する
        public string GetMotionName(int id)
        {
            // Matches id in column 0 and returns column 2, and null signals that no row matched.
            for (int i = 0; i < motionClomuns_.Count; i++)
            {
                if (id == int.Parse(motionClomuns_[i][0])) return motionClomuns_[i][2];
            }
            return null;
        }

        public List<string[]> GetMotionClomuns()
        {
            return costumeClomuns_;
        }

        public void LoadFacialCsv()
        {
            //ファイルを読み込む
            facialClomuns_ = CsvUtility.CsvToList((Resources.Load("CSV/FacialMotion") as TextAsset).text);
        }
        /// <summary>
        /// モーションのCSVファイルのCPK読み込み
        /// </summary> 
        public System.Collections.IEnumerator LoadFacialMotionCpkCsv()
        {
            bool isEndLoad = false;
            // Same wait-and-store pattern, here filling facialClomuns_, which GetFacialName and
            // IsWink read.
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.FacialMotion, (data) =>
            {
                facialClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;
        }
        /// <summary>
        /// モーションのCSVを返す
        /// </summary>
        public List<string[]> GetFacialMotionCsv()
        {
            return facialClomuns_;
        }

        //モーション名を取得する
        public string GetFacialName(int id)
        {
            for (int i = 0; i < facialClomuns_.Count; i++)
            {
                // Facial rows keep the name in column 1, unlike the motion table, which uses
                // column 2.
                if (id == int.Parse(facialClomuns_[i][0])) return facialClomuns_[i][1];
            }
            return null;
        }

        public List<string[]> GetFacialClomuns()
        {
            return facialClomuns_;
        }

        public bool IsWink(int id)
        {
            for (int i = 0; i < facialClomuns_.Count; i++)
            {
                // Column 3 equal to 1 gives true and any other integer gives false, while a
                // non-integer cell throws.
                if (id == int.Parse(facialClomuns_[i][0])) return int.Parse(facialClomuns_[i][3]) == 1 ? true : false;
            }
            // An id with no matching row reports true.
            return true;
        }

        public int GetCharacterOffsetY(int id)
        {
            for (int i = 0; i < characterClomuns_.Count; i++)
            {
                // Returns column 2 of the matched row as an integer, so that row needs at least
                // three cells.
                if (id == int.Parse(characterClomuns_[i][0])) return int.Parse(characterClomuns_[i][2]);
            }
            // Fixed value used when no row matches the id.
            return 420;
        }

        public int GetCharacterOffsetX(int id)
        {
            for (int i = 0; i < characterClomuns_.Count; i++)
            {
                // Reads column 5 of the matched row, so that row needs at least six cells, and an
                // unknown id gives 0.
                if (id == int.Parse(characterClomuns_[i][0])) return int.Parse(characterClomuns_[i][5]);
            }
            return 0;
        }

        public int GetCharacterTopOffset(int id)
        {
            for (int i = 0; i < characterClomuns_.Count; i++)
            {
                // Reads column 4 of the matched row, and an unknown id gives 100.
                if (id == int.Parse(characterClomuns_[i][0])) return int.Parse(characterClomuns_[i][4]);
            }
            return 100;
        }

        /// <summary>
        /// アンドロイド用連射数、ロスのCSVファイル読み込み
        /// </summary>
        public void LoadAndroidEffectLevelCsv()
        {
            //ファイルを読み込む
            androidEffectLevelClomuns_ = CsvUtility.CsvToList((Resources.Load("CSV/AndroidEffectlevel") as TextAsset).text);
        }


        /// <summary>
        /// アンドロイド用連射数、ロスのCSVファイルのCPK読み込み
        /// </summary> 
        public System.Collections.IEnumerator LoadAndroidEffectLevelCpkCsv()
        {
            bool isEndLoad = false;
            // Same wait-and-store pattern, filling androidEffectLevelClomuns_, which only
            // LoadCpkCsv() and the Resources loader set.
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.AndroidEffectLevel, (data) =>
            {
                androidEffectLevelClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;
        }

        /// <summary>
        /// アンドロイド用連射数、ロスのCSVを返す
        /// </summary>
        public List<string[]> GetAndroidEffectLevelCsv()
        {
            // Null unless the full batch load or a direct Android effect-level loader has run,
            // because the Android-free batch skips this table.
            return androidEffectLevelClomuns_;
        }

        /// <summary>
        /// エフェクトリストCSVファイル読み込み
        /// </summary>
        public void LoadEffectListCsv()
        {
            //ファイルを読み込む
            effectListClomuns_ = CsvUtility.CsvToList((Resources.Load("CSV/EffectList") as TextAsset).text);
        }


        /// <summary>
        /// エフェクトリストCSVファイルのCPK読み込み
        /// </summary> 
        public System.Collections.IEnumerator LoadEffectListCpkCsv()
        {
            bool isEndLoad = false;
            // Same wait-and-store pattern, filling effectListClomuns_, which both batch loads
            // include.
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.EffectList, (data) =>
            {
                effectListClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;
        }

        /// <summary>
        /// エフェクトリストCSVを返す
        /// </summary>
        public List<string[]> GetEffectListCsv()
        {
            return effectListClomuns_;
        }

        /// <summary>
        /// フィーバーパターンCSVファイルのCPK読み込み
        /// </summary> 
        public System.Collections.IEnumerator LoadFeverPatternCpkCsv()
        {
            bool isEndLoad = false;
            // Same wait-and-store pattern for the fever pattern table, which has no Resources
            // loader and is filled only through the download path.
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.FeverPattern, (data) =>
            {
                feverPatternClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;
        }

        /// <summary>
        /// フィーバーパターンリストCSVを返す
        /// </summary>
        public List<string[]> GetFeverPatternCsv()
        {
            return feverPatternClomuns_;
        }


        public System.Collections.IEnumerator DebugDownLoad()
        {
            bool isEnd = false;
            // The completion callback is the only thing that ends the wait below, so the debug
            // table is loaded only after the named cpk download reports completion.
            AssetDownloadManager.Instance.Download(() =>
                {
                    isEnd = true;
                }
                , DownloadShow.Minimal, DownloadType.Asset, false, null, "cpk_acDM.cpk");
            while (!isEnd) yield return null;
            // Runs after the download, so the debug menu table is read from content that is
            // already fetched.
            yield return this.StartCoroutine(LoadDebugMenuCpkCsv());
        }

        /// <summary>
        /// デバッグメニューのCPK読み込み
        /// </summary> 
        public System.Collections.IEnumerator LoadDebugMenuCpkCsv()
        {
            bool isEndLoad = false;
            // Stores into debugMenuClomuns_, which neither batch load touches, so this path alone
            // fills it.
            yield return this.StartCoroutine(LoadCpkCsv(CSVFormat.DebugMenu, (data) =>
            {
                debugMenuClomuns_ = data;
                isEndLoad = true;
            }));
            while (!isEndLoad) yield return null;
        }
        /// <summary>
        /// デバッグメニューのCSVを返す
        /// </summary>
        public List<string[]> GetDebugMenuCsv()
        {
            // Null until LoadDebugMenuCpkCsv, directly or through DebugDownLoad, has finished.
            return debugMenuClomuns_;
        }

    }
}
