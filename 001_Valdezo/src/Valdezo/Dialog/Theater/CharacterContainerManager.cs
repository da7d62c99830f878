/*
 * Scroll view of character rows for one story. SetUp looks up the story and its characters, sorts
 * them by display order, resolves each character's grade and club, and fills dataList_.
 * PanelActivate then opens the panel centred on the story's representative character. Each cell
 * receives its Data through SetTheContents, and a normal tap on a cell forwards that row's
 * character id to the delegate given to SetUp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Dialog.Theater
{
    /// <summary>
    /// キャラクターコンテナ管理.
    /// </summary>
    public sealed class CharacterContainerManager : AnimationScrollView<CharacterContainerManagerRow, CharacterContainerManager.Data>
    {
        /// <summary>
        /// Payload for one row. Any master entry may be null when its lookup failed, and index_ is
        /// the row's position in the list, used for the label height parity.
        /// </summary>
        [Serializable]
        public class Data
        {
            /// <summary>
            /// マスターキャラクター.
            /// </summary>
            public MasterCharacter masterCharacter_;

            /// <summary>
            /// マスターキャラクター等級.
            /// </summary>
            public MasterCharacterGrade masterCharacterGrade_;

            /// <summary>
            /// マスターキャラクタークラブ.
            /// </summary>
            public MasterCharacterClub masterCharacterClub_;

            /// <summary>
            /// オフセットインデックス.
            /// </summary>
            public int index_;


            /// <summary>
            /// Stores the arguments as given, nulls included; validation is left to the row's
            /// SetUp.
            /// </summary>
            public Data( MasterCharacter masterCharacter,
                         MasterCharacterGrade masterCharacterGrade,
                         MasterCharacterClub masterCharacterClub,
                         int index )
            {
                masterCharacter_      = masterCharacter;
                masterCharacterGrade_ = masterCharacterGrade;
                masterCharacterClub_  = masterCharacterClub;
                index_                = index;
            }
        }

        /// <summary>
        /// 受取データリスト.
        /// </summary>
        [Valdezo.Common.ReadOnly]
        [SerializeField]
        private List<Data> dataList_;

        /// <summary>
        /// マスターストーリー.
        /// </summary>
        private MasterStory masterStory;

        /// <summary>
        /// クリックデリゲート.
        /// </summary>
        private CharacterContainer.OnClickCharacterDelegate onClickCharacter;

        /// <summary>
        /// データのソート.
        /// </summary>
        protected override List<Data> SortData( List<Data> dataOriginalCopyList )
        {
            // The list is returned as received; any ordering comes from the Display_order sort in
            // SetUp.
            return dataOriginalCopyList;
        }

        /// <summary>
        /// セルの中身設定.
        /// </summary>
        /// <param name="cell">対象セル.</param>
        /// <param name="index">対象インデックス.</param>
        /// <param name="data">対象データ.</param>
        protected override void SetTheContents( CharacterContainerManagerRow cell, int index, Data data )
        {
            cell.SetUp(data);
        }

        /// <summary>
        /// 開始時の処理.
        /// </summary>
        protected override void Start()
        {
            // Taps are routed to OnNoarmalTapAction only after base.Start has run.
            base.Start();

            // アクションセット.
            NormalTapAction_ = OnNoarmalTapAction;
        }


        /// <summary>
        /// パネルのアクティベート.
        /// </summary>
        public void PanelActivate()
        {
            // 代表キャラクターを表示するので、検索してインデックス取得.
            int targetIndex = -1;

            // Finds the first row whose character matches the story's representative character,
            // skipping rows with a null character. masterStory must already have been set by
            // SetUp.
            targetIndex = dataList_.FindIndex(obj => obj.masterCharacter_ != null && obj.masterCharacter_.Character_id == masterStory.Represent_character_id);

            // キャラクターが見つからなかった場合.
            if (targetIndex == -1)
            {
                // リストの中央にする.
                targetIndex = dataList_.Count / 2;
            }

            // Without a match the target falls back to Count / 2: 5 rows give index 2, 4 rows give
            // 2, and an empty list gives 0.
            PanelActivate(dataList_, targetIndex);
        }

        /// <summary>
        /// 通常のタップ時.
        /// </summary>
        /// <param name="cell">対象セル.</param>
        private void OnNoarmalTapAction( CharacterContainerManagerRow cell )
        {
            if( onClickCharacter != null ) // デリゲートが設定されてたらコール.
            {
                // Passes the id last stored in the tapped row rather than looking one up in
                // dataList_.
                onClickCharacter(cell.TargetCharacterId_);
            }
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="storyId">ストーリーID.</param>
        /// <param name="onClickCharacterDelegate">クリック時のデリゲート.</param>
        public void SetUp( int storyId, CharacterContainer.OnClickCharacterDelegate onClickCharacterDelegate )
        {
            // クリックデリゲート.
            onClickCharacter = onClickCharacterDelegate;

            // The list is cleared before the story lookup, so an unknown story id leaves it empty.
            dataList_.Clear();   // 名前のとおりクリア.

            // マスターストーリー取得.
            masterStory = Valdezo.Data.DataManager.MasterData.MasterStory.Find(obj=>obj.Story_id == storyId);

            // When no story matches, the method returns before PanelActivate, so the panel is not
            // activated.
            if( masterStory == null )
            {
                Debug.Log.Error("masterStory is null.");
                return;
            }

            // マスターストーリーインキャラクター取得.
            var masterStoryInCharacterList = Valdezo.Data.DataManager.MasterData.MasterStoryInCharacter.FindAll(obj=>obj.Story_id == storyId);

            // マスターストーリーインキャラクターを「表示順」でソート.
            masterStoryInCharacterList.Sort((a, b) => a.Display_order - b.Display_order);

            // The sort comparer subtracts display orders, so orders 3 and 1 give 2 and the entry
            // with order 1 comes first.
            MasterCharacter         masterCharacter;
            MasterCharacterGrade    masterCharacterGrade;
            MasterCharacterClub     masterCharacterClub;

            // コンテナのインデックス（偶数・奇数でラベルの表示位置を調整するのに利用）
            int offsetIndex = 0;

            // 表示設定されたキャラを検索し、次のクリック用に表示する内容を詰めたリストを作成.
            foreach (var row in masterStoryInCharacterList)
            {
                // 初期化.
                masterCharacter     = null;
                // All three locals are reset on every pass, so a failed lookup cannot carry over
                // the previous row's values.
                masterCharacterGrade = null;
                masterCharacterClub = null;

                // キャラクターを検索.
                masterCharacter = Valdezo.Data.DataManager.MasterData.MasterCharacter.Find( obj=>row.Character_id == obj.Character_id );

                // マスターキャラクターが見つかっていた場合は残りのグレード・クラブを検索.
                // 見つからなかった場合はnullのままリストに追加.
                if ( masterCharacter != null )
                {
                    // グレード検索.
                    masterCharacterGrade = Valdezo.Data.DataManager.MasterData.MasterCharacterGrade.Find( obj => obj.Character_grade_id == masterCharacter.Character_grade_id);

                    // クラブ検索.
                    masterCharacterClub = Valdezo.Data.DataManager.MasterData.MasterCharacterClub.Find( obj => obj.Character_club_id == masterCharacter.Character_club_id);
                }

                // リストに追加.
                dataList_.Add( new Data(masterCharacter, masterCharacterGrade, masterCharacterClub, offsetIndex));

                // offsetIndex advances for every story entry, including those whose character was
                // not found, so parity follows the position in the list.
                ++offsetIndex;
            }

            // 代表キャラクターを中心に表示.
            PanelActivate();
        }
    }
}
