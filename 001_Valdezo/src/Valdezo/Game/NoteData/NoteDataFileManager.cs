/*
 * Gathers the chart files to choose from. Awake lists the downloaded .dsc files, GetFiles loads
 * the charts built into the app, and the chosen path is kept in the static SelectedString for the
 * in-game scene.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Game.NoteData
{
    /// <summary>
    /// 譜面ファイルの一覧と、インゲームで読む譜面の選択
    /// </summary>
    public class NoteDataFileManager : MonoBehaviour
    {
        /// <summary>アプリに入っている譜面のリソースフォルダ</summary>
        private const string ResourcePath = "NoteData";

        /// <summary>インゲームで読む譜面ファイルのパス</summary>
        public static string SelectedString;

        /// <summary>ダウンロード先("/snd")にある譜面ファイルのパス</summary>
        public List<string> filePathList_ = new List<string>();

        void Awake()
        {
            string directory = FileUtility.GetPersistentDataPath() + UserPreferenceConst.MusicSaveDirctoryName;
            filePathList_.Clear();
            // If nothing has been downloaded and the directory is missing, the list stays empty
            // instead of GetFiles throwing.
            if (Directory.Exists(directory))
            {
                foreach (string file in Directory.GetFiles(directory, "*.dsc"))
                {
                    // Each path is rebuilt from the directory and the bare file name, joined with
                    // "/".
                    filePathList_.Add(directory + "/" + Path.GetFileName(file));
                }
            }
        }

        /// <summary>アプリに入っている譜面</summary>
        public TextAsset[] GetFiles()
        {
            return Resources.LoadAll<TextAsset>(ResourcePath);
        }
    }
}
