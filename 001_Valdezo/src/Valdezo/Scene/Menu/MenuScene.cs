/*
 * Scene manager for the menu scene. It gives access to the note data file manager on the same
 * object and sets background 1 on start.
 */
using UnityEngine;
using Valdezo;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Game.NoteData;

namespace Valdezo.Scene.Menu
{
    public class MenuScene : ValdezoSceneManagerBase
    {
        #region Field    
        /// <summary>ノーツデータファイル管理クラス</summary>
        private NoteDataFileManager noteDataFileManager_;
        #endregion
        #region Property    
        /// <summary>ノーツデータファイル管理クラス</summary>
        public NoteDataFileManager NoteDataFileManager_
        {
            // Fetched with GetComponent on first use, so the file manager must sit on the same
            // GameObject as this scene.
            get
            {
                if (!noteDataFileManager_)
                {
                    noteDataFileManager_ = GetComponent<NoteDataFileManager>();
                }
                return noteDataFileManager_;
            }
        }
        #endregion

        void Start()
        {
            Background_.SetById(1, false);
        }
    }
}
