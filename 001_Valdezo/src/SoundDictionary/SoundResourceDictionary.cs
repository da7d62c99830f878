/*
 * A singleton component that maps cue names to cue sheet names in a ScriptableSoundDictionary.
 * Instance_ reuses a component already in the scene or creates a persistent GameObject for it. The
 * map is filled either by DictionaryCreate, which runs a CSV builder in a coroutine and adopts its
 * result, or by AddSoundDictionary. AddSoundDictionary loads each .acb only long enough to record
 * every cue under the sheet's id. SoundBase reads SoundResourcePath and GetCueSheetOnCueName to
 * find and load sheets at play time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Valdezo.Data;
using Valdezo.Utility;

namespace SoundDictionary
{
    public class SoundResourceDictionary : MonoBehaviour
    {
        private static SoundResourceDictionary instance_;

        public string SoundResourcePath;

        public ScriptableSoundDictionary ssDictionary_;

        /// <summary>
        /// Every access goes through CreateInstance, so the first access creates or finds the
        /// instance.
        /// </summary>
        public static SoundResourceDictionary Instance_
        {
            get
            {
                CreateInstance();
                return instance_;
            }
        }

        //タイトルにて使用するCueSheetリスト
        private readonly string[] titleAcbFiles_ = 
        { 
            "001_title",
            "GF_SE",
            "PreviewMusic_15s"
        };

        //タイトルにて使用するCueSheetリスト
        private readonly string[] preTitleAcbFiles_ =
        { 
            "001_title",
        };


        /// <summary>
        /// A component found in the scene is preferred over creating a new GameObject.
        /// </summary>
        public static void CreateInstance()
        {
            if (instance_ != null)
            {
                return;
            }

            // 再生装置の設置
            var existing = FindObjectOfType(typeof(SoundResourceDictionary)) as SoundResourceDictionary;
            if (existing)
            {
                instance_ = existing;
                return;
            }
            else
            {
                GameObject soundObject = new GameObject("SoundResourceDictionary");
                soundObject.name = typeof(SoundResourceDictionary).ToString();
                instance_ = soundObject.AddComponent<SoundResourceDictionary>();
                instance_.Awake();
            }
        }


        /// <summary>
        /// DontDestroyOnLoad keeps the map across scene loads. The empty dictionary lets lookups
        /// run before any loading. The default path applies only when no path is already set.
        /// </summary>
        private void Awake()
        {
            DontDestroyOnLoad(this);

            ssDictionary_ = ScriptableObject.CreateInstance<ScriptableSoundDictionary>();

            if (string.IsNullOrEmpty(SoundResourcePath))
            {
                SoundResourcePath = FileUtility.GetPersistentDataPath() + "/ast/" + FileUtility.AssetBundlePath("");
            }
        }

        public void AddTitleAcb()
        {
            AddSoundDictionary (titleAcbFiles_);
        }

        public void AddPreTitleAcb()
        {
            AddSoundDictionary (preTitleAcbFiles_);
        }

        public void DictionaryCreate(System.Action success)
        {
            StartCoroutine(dictionaryCreate(success));
        }

        /// <summary>
        /// The path is recomputed here unconditionally. The coroutine polls once per frame until
        /// the builder's callback sets the flag, and waits indefinitely if the callback never
        /// comes.
        /// </summary>
        private IEnumerator dictionaryCreate(System.Action success)
        {
            SoundResourcePath = FileUtility.GetPersistentDataPath() + "/ast/" + FileUtility.AssetBundlePath("");

            IScriptableSoundDictionaryBuilder builder = new CSVSSDictionaryBuilder();

            bool isLoadComplated = false;
            builder.CreateScripatableSoundDictionary(
                "",
                () =>
                {
                    isLoadComplated = true;
                });

            while (true != isLoadComplated)
            {
                yield return null;
            }

            this.ssDictionary_ = builder.ResultSSDictionary;

            // success is optional; the new dictionary is already in place before it is called.
            if (null != success)
            {
                success();
                yield break;
            }
        }

        public void AddSoundDictionary(string cue_sheet_name)
        {
            if (string.IsNullOrEmpty(cue_sheet_name))
            {
                return;
            }

            // The directory is concatenated directly with the file name, so it has to end with a
            // separator.
            string fullPathDirName = FileUtility.GetPersistentDataPath() + "/ast/" + FileUtility.AssetBundlePath("");

            addCueSheet(cue_sheet_name, fullPathDirName);
        }

        public void AddSoundDictionary(IEnumerable<string> cue_sheet_name_list)
        {
            if (null == cue_sheet_name_list)
            {
                return;
            }
            string fullPathDirName = FileUtility.GetPersistentDataPath() + "/ast/" + FileUtility.AssetBundlePath("");

            foreach (var cue_sheet_name in cue_sheet_name_list)
            {
                addCueSheet(cue_sheet_name, fullPathDirName);
            }

        }

        /// <summary>
        /// GetFileNameWithoutExtension lets callers pass either a bare sheet name or one ending in
        /// .acb. Sheets whose file is missing are skipped silently.
        /// </summary>
        private void addCueSheet(string cueSheetName, string directoryName)
        {
            //拡張子を含まないファイル名を取得
            string fileName = System.IO.Path.GetFileNameWithoutExtension(cueSheetName);

            FileInfo fi = new FileInfo(directoryName + fileName + ".acb");

            if (fi == null || fi.Exists == false)
            {
                return;
            }

            //フルパスを取得
            var cueSheetFilePath = fi.FullName;

            //CueSheetをロードする
            if (CriAtom.GetCueSheet(cueSheetFilePath) == null)
            {
                string setCueSheetPath = directoryName + fileName;

                CriAtomCueSheet crsw = CriAtom.AddCueSheet(setCueSheetPath, cueSheetFilePath, "");
                if (crsw == null || crsw.acb == null)
                {
                    SysLog.Error("acb file load faile: " + cueSheetName);
                    CriAtom.RemoveCueSheet(setCueSheetPath);
                    return;
                }

                int sheet_id = ssDictionary_.AddCueSheet(fileName);
                var acb = CriAtom.GetAcb(setCueSheetPath);

                if (acb == null)
                {
                    Valdezo.Debug.Log.Debug(" <color=red>Can Not Loaded. acb file on AddSoundDictionary: </color>" + directoryName + fileName);
                    CriAtom.RemoveCueSheet(setCueSheetPath);
                    return;
                }

                // Every cue in the acb is mapped to this sheet's id, which is what
                // GetCueSheetOnCueName later resolves.
                CriAtomEx.CueInfo[] info = acb.GetCueInfoList();
                foreach (var cueInfo in info)
                {
                    ssDictionary_.AddCue(cueInfo.name, sheet_id);
                }

                // The sheet is unloaded right after indexing, so this only builds the map;
                // SoundBase.Play loads the sheet again when it plays a cue.
                CriAtom.RemoveCueSheet(setCueSheetPath);
            }
        }

        public string GetCueSheetOnCueName(string cue_name)
        {
            return ssDictionary_.GetCueSheetName(cue_name);
        }

        //ゲーム中に何度もロードしているのでリセットしています
        public void ClearSoundDictionary()
        {
            // Besides the cue map, this also empties the download lists kept in DataManager.
            ssDictionary_.Clear();
            DataManager.DownloadList.ContentsDictionary.Clear();
            DataManager.DownloadList.CueSheetDateList.Clear();
        }

        public bool CheckDictionary(string file_name)
        {
            return ssDictionary_.IsContainsCueSheet(file_name);
        }
    }
}
