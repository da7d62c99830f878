/*
 * Groups the timed note materials of one button within a bar. Bars find these groups by
 * buttonType_, and ToString needs noteList_ to be non-null.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.InGame;

namespace Valdezo.Game.NoteData.NoteDataBuilder
{
    /// <summary>
    /// @breif 以下はパーサの解析途中にある新しく構築したシステム 実際に使うデータ構造はMusicNoteData BpmManagerの作るデータ構造
    /// NoteMaterialが統合した情報のデータ構造 これをNoteBatchInfomationnに変換して、ゲームで使うはず N Note4分音符とやらのキーサイズ
    /// BarData=Note NoteData=Key.
    /// </summary>
    public struct BMSNoteData
    {
        public List<BMSNoteMaterial> noteList_;//BarDataの子が、NoteDataです

        //ボタンのタイプ
        public ButtonType buttonType_;

        public override string ToString()
        {
            string str = "BMSNoteData: ButtonType: " + buttonType_;
            // Throws when noteList_ is null, since foreach needs a list.
            foreach (var m in noteList_)
            {
                str = str + " Mat: " + m.ToString();
            }
            return str;
        }
    };
}
