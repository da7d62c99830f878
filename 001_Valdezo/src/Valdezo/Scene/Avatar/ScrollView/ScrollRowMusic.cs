/*
 * Fills one row of the music list from a ScrollViewMusicList.ScrollMusicData entry. SetUp converts
 * fields from the entry's music, profile, stage and clear-lot master records into display values.
 * Each value goes to a serializable ViewContainer that holds the row's label, icon and sprite
 * references. Focus changes go through the same container, which recolours its own labels and
 * sprites and forwards the flag to the element, jacket and level-gauge icons.
 */
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using UnityEngine;
using Valdezo.NGUIExtendTools;
using Valdezo.Debug;

namespace Valdezo.Scene.Avatar.ScrollView
{
    //====================================================================================================
    // @brief: 楽曲リストで使用するスクロールされるセル
    //====================================================================================================
    public sealed class ScrollRowMusic : ScrollRowBase
    {
        /// <summary>
        /// Holds the row's references as one nested serialized block edited in the inspector.
        /// </summary>
        [SerializeField]
        ViewContainer container;

        //==================================================
        // @brief: データをセットする
        // @param data: セットするデータ
        // @param index: 何番目か
        //--------------------------------------------------
        public void SetUp(ScrollViewMusicList.ScrollMusicData data, int index)
        {
            // A null entry returns silently and leaves the previous contents on the row.
            if (data == null)
            {
                // ログなどの出力をすると、大量にログが出てしまうためなにもしない
                return;
            }
            // Separator lines are set first, then texts and icons; the values come from four
            // different master records on the entry, and all four must be non-null.
            container.SetLine(index);

            container.SetTitleLabelText(data.masterMusicProfile.Name);
            container.SetVocalNameLabel(data.masterMusicProfile.Vocal);
            // Category and difficulty are stored as ints and converted to enums here before
            // display.
            container.SetElementIcon(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(data.masterMusic.Category));
            container.SetDifficultyIconSprite(DifficultyConverter.ConvertDifficultyFromInt(data.masterStageClearLots.Difficulty));
            container.SetLevelGage(data.masterStage.Difficulty_level);
            container.SetEnergyNumLabel(data.masterStage.Need_lp);
            container.SetJacketIcon(data.masterMusic.Music_recouce_id);
        }


        //==================================================
        // @brief: フォーカスによる色変更
        // @param isFocus: true:focusが合っている false:focusが合っていない
        //--------------------------------------------------
        public void SetFocusColor(bool isFocus)
        {
            container.SetFocusColor(isFocus);        
        }

        
        /// <summary>
        /// A plain serializable class rather than a component, so its fields appear nested under
        /// the row in the inspector and it has no Unity lifecycle of its own.
        /// </summary>
        [System.Serializable]
        private sealed class ViewContainer
        {
            // タイトルラベル
            [SerializeField]
            private UILabel titleLabel;

            // ボーカル名
            [SerializeField]
            private UILabel vocalNameLabel;

            // 属性アイコン
            [SerializeField]
            private ElementIcon elementIcon;

            // ジャケットアイコン
            [SerializeField]
            private JacketIcon jacketIcon;

            // 難易度アイコン
            [SerializeField]
            private UISprite difficultyIconSprite;

            // レベルゲージ
            [SerializeField]
            private LevelGage levelGage;

            // 必要spの値
            [SerializeField]
            private UILabel energyNumLabel;

            // 必要spのスプライト
            [SerializeField]
            private UISprite requireEnergySprite;

            // 必要spのラベル
            [SerializeField]
            private UILabel requireEnergyLabel;

            // 上線
            [SerializeField]
            private UIWidget topLine;

            // 下線
            [SerializeField]
            private UIWidget underLine;

            /// <summary>
            /// Only index 0 gets a top line; every row gets a bottom line.
            /// </summary>
            public void SetLine(int index)
            {
                topLine.cachedGameObject.SetActive(index == 0);
                underLine.cachedGameObject.SetActive(true);

            }
            public void SetTitleLabelText(string text)
            {
                titleLabel.text = text;
            }

            public void SetVocalNameLabel(string text)
            {
                // The vocal name is routed through LocalizeTextByFormat, unlike the title, which
                // is assigned as plain text.
                vocalNameLabel.LocalizeTextByFormat(text);
            }

            public void SetElementIcon(ValdezoAttribute attribute)
            {
                elementIcon.Attribute = attribute;
            }

            public void SetJacketIcon(int musicId)
            {
                jacketIcon.SetUp(musicId);
            }

            public void SetDifficultyIconSprite(Difficulty difficulty)
            {
                // 表記のプレフィックス
                string mName = "sprite/Avatar_MensHeart_DifficultyIcon";

                // 難易度により表記を切り替え
                if (Difficulty.Easy == difficulty)
                {
                    mName += "E";
                }
                else if (Difficulty.Normal == difficulty)
                {
                    mName += "N";
                }
                else if (Difficulty.Hard == difficulty)
                {
                    mName += "H";
                }
                else if (Difficulty.Expert == difficulty)
                {
                    mName += "EX";
                }
                else
                {
                    // An unknown difficulty is logged and the sprite keeps whatever name it had
                    // before.
                    Log.Error("difficulty type is invalid.");
                    return;
                }

                difficultyIconSprite.spriteName = mName;
            }

            public void SetLevelGage(int difficultyLevel)
            {
                levelGage.SetUp(difficultyLevel);
            }

            public void SetEnergyNumLabel(int needStamina)
            {
                // Concatenating with an empty string turns the required amount into its text.
                energyNumLabel.text = string.Empty + needStamina;
            }

            public void SetFocusColor(bool isFocus)
            {
                // Focused rows use white and unfocused rows gray for the six labels and sprites
                // held directly here.
                if (isFocus)
                {
                    titleLabel.color = Color.white;
                    vocalNameLabel.color = Color.white;
                    difficultyIconSprite.color = Color.white;
                    energyNumLabel.color = Color.white;
                    requireEnergySprite.color = Color.white;
                    requireEnergyLabel.color = Color.white;

                }
                else
                {
                    titleLabel.color = Color.gray;
                    vocalNameLabel.color = Color.gray;
                    difficultyIconSprite.color = Color.gray;
                    energyNumLabel.color = Color.gray;
                    requireEnergySprite.color = Color.gray;
                    requireEnergyLabel.color = Color.gray;
                }

                // The composite icons apply their own focused or unfocused look from the same
                // flag.
                elementIcon.SetFocusColor(isFocus);
                jacketIcon.SetFocusColor(isFocus);
                levelGage.SetFocusColor(isFocus);
            }
        }
    }
}
