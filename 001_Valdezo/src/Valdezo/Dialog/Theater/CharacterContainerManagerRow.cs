/*
 * Reusable row of the character scroll view managed by CharacterContainerManager. SetUp unpacks
 * one CharacterContainerManager.Data, validates it, writes the grade-and-club and name labels,
 * starts the character texture load and offsets the labels by index parity. The manager reads
 * TargetCharacterId_ when the row is tapped. Unlike CharacterContainer, the row does not change
 * its own visibility in SetUp and holds no click delegate. Valid, called from OnValidate, logs
 * missing serialized references while editing.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Dialog.Theater
{
    /// <summary>
    /// キャラクターコンテナ管理ロウクラス.
    /// </summary>
    public class CharacterContainerManagerRow : AnimationScrollRow
    {
        /// <summary>キャッシュキー.</summary>
        private static readonly string CACHE_KEY = "CharacterContainer";

        /// <summary>ローカライズキー(等階級数＋クラブ).</summary>
        private static readonly string LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT = "Theater_Grade_And_Clab_Format";

        /// <summary>等階級数＋クラブ.</summary>
        [SerializeField]
        private UILabel gradeAndClubLabel;

        /// <summary>名前.</summary>
        [SerializeField]
        private UILabel nameLabel;

        /// <summary>キャラクター.</summary>
        [SerializeField]
        private UITextureCacher character;

        /// <summary>スクロールビュー.</summary>
        private CharacterContainerManager scrollView;

        /// <summary>キャラクター指定用.</summary>
        private int targetCharacterId_;

        /// <summary>表示フラグ.</summary>
        private bool visible;

        /// <summary>ウィジェットキャッシュ.</summary>
        private UIWidget cachedWidget;

        /// <summary>ラベルの位置取得フラグ.</summary>
        private bool getLabelPositionFlag_;

        /// <summary>ラベル基準位置のＹ.</summary>
        private float gradeAndClubLabelY_;

        /// <summary>ラベル基準位置のＹ.</summary>
        private float nameLabelY_;

        /// <summary>
        /// スクロールビュー.
        /// </summary>
        /// <value>スクロールビューコンポーネント.</value>
        private CharacterContainerManager ScrollView
        {
            get
            {
                if( scrollView == null )
                {
                    // Resolved from the parent scroll view object on first use and cached. If the
                    // parent has no CharacterContainerManager, the lookup repeats on every access.
                    scrollView = ParentScrollViewGo.GetComponent<CharacterContainerManager>();
                }
                return scrollView;
            }
        }

        /// <summary>
        /// キャラクターのＩＤ.
        /// </summary>
        public int TargetCharacterId_
        {
            get
            {
                // Set only by SetCharacter, so it reflects the last valid data given to SetUp.
                return targetCharacterId_;
            }
        }

        /// <summary>
        /// 表示切り替え.
        /// </summary>
        /// <value>true: 表示、false: 非表示.</value>
        public bool Visible
        {
            get
            {
                return visible;
            }

            set
            {
                visible = value;
                // Toggles the whole GameObject; SetUp itself never sets this property.
                gameObject.SetActive(visible);
            }
        }

        /// <summary>
        /// ウィジェットキャッシュ.
        /// </summary>
        /// <value>ウィジェットコンポーネント.</value>
        public UIWidget CachedWidget
        {
            get
            {
                if( cachedWidget == null )
                {
                    // Looked up on first access and then reused.
                    cachedWidget = GetComponent<UIWidget>();
                }
                return cachedWidget;
            }
        }

        /// <summary>
        /// 値が正しくセットされているか.
        /// </summary>
        /// <returns>true：セットされている。false：セットされていない。</returns>
        protected override bool Valid()
        {
            // Checks run in order and return at the first failure, so only one missing reference
            // is logged per call.
            if( !base.Valid() )
            {
                Debug.Log.Error("base is not valid.");
                return false;
            }
            if( gradeAndClubLabel == null )
            {
                Debug.Log.Error("gradeAndClubLabel is not set.");
                return false;
            }
            if( nameLabel == null )
            {
                Debug.Log.Error("nameLabel is not set.");
                return false;
            }
            if( character == null )
            {
                Debug.Log.Error("character is not set.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inspectorでのパラメータ変更時にコール.
        /// </summary>
        protected override void OnValidate()
        {
            // The base handler runs first. Valid is then called only outside play mode on an
            // active row, so its error logs appear while editing.
            base.OnValidate();

            // 非プレイ中＆アクティブ時.
            if( !UnityEngine.Application.isPlaying && NGUITools.GetActive(this) && Valid() )
            {
                ;
            }
        }

        /// <summary>
        /// デストラクタ.
        /// </summary>
        private void OnDestroy()
        {
            // Uses the same "CharacterContainer" key string as CharacterContainer.
            TextureCacher.ClearByKey(CACHE_KEY);
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="data">対象データ.</param>
        public void SetUp(CharacterContainerManager.Data data)
        {
            // 受取データ展開.
            var masterCharacter      = data.masterCharacter_;
            var masterCharacterGrade = data.masterCharacterGrade_;
            var masterCharacterClub  = data.masterCharacterClub_;
            // index_ is the row's position in the manager's list; only its parity is used here.
            var index                = data.index_;

            // データチェック.
            const string FORMAT = "{0} is null.";
            // As in CharacterContainer, the checks stop at the first null entry. A row whose
            // character the manager could not find logs masterCharacter.
            bool validFlag = true;

            if( masterCharacter == null )
            {
                Debug.Log.Error(string.Format(FORMAT, "masterCharacter"));
                validFlag = false;
            }
            else if( masterCharacterGrade == null )
            {
                Debug.Log.Error(string.Format(FORMAT, "masterCharacterGrade"));
                validFlag = false;
            }
            else if( masterCharacterClub == null )
            {
                Debug.Log.Error(string.Format(FORMAT, "masterCharacterClub"));
                validFlag = false;
            }

            // ラベル位置の取得.
            if (getLabelPositionFlag_ == false)
            {
                // 初期位置取得.
                gradeAndClubLabelY_ = gradeAndClubLabel.transform.localPosition.y;
                // Base heights are read on the first SetUp only. If they were re-read on a later
                // call with new data, the -60 offset would stack on an already shifted label.
                nameLabelY_ = nameLabel.transform.localPosition.y;

                // 一度取得すればOK.
                getLabelPositionFlag_ = true;
            }

            // 正しいデータならUIセットアップ.
            if( validFlag == true )
            {
                // With invalid data this block is skipped, so the labels, image and
                // TargetCharacterId_ keep their previous values.
                SetGradeAndLabelText(masterCharacterGrade.Character_grade, masterCharacterClub.Character_club);
                SetNameLabelText(masterCharacter.Character_name);
                SetCharacter(masterCharacter.Character_id);

                // Even positions drop the labels by 60 and odd ones keep the base: position 2
                // gives base-60, position 3 gives base.
                float offsetY = (index % 2 != 0) ? 0 : -60;

                // ラベルの位置調整.
                gradeAndClubLabel.transform.localPosition = new UnityEngine.Vector3(gradeAndClubLabel.transform.localPosition.x, gradeAndClubLabelY_ + offsetY, gradeAndClubLabel.transform.localPosition.z);
                nameLabel.transform.localPosition = new UnityEngine.Vector3(nameLabel.transform.localPosition.x, nameLabelY_ + offsetY, nameLabel.transform.localPosition.z);
            }
        }

        /// <summary>
        /// 等階級数＋クラブラベルテキストのセット.
        /// </summary>
        /// <param name="gradeText">等階級数.</param>
        /// <param name="labelText">クラブ.</param>
        private void SetGradeAndLabelText(string gradeText, string labelText)
        {
            // The localized format receives the grade as {0} and the club as {1}.
            string text = string.Format(
                Localization.Get(LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT),
                gradeText, labelText
            );
            gradeAndClubLabel.text = text;
        }

        /// <summary>
        /// 名前ラベルテキストのセット.
        /// </summary>
        /// <param name="nameStr">名前.</param>
        private void SetNameLabelText(string nameStr)
        {
            nameLabel.text = nameStr;
        }

        /// <summary>
        /// キャラクター画像設定.
        /// </summary>
        private void SetCharacter(int characterId)
        {
            // The image is hidden until LoadCompleteCallBack runs, so the previous character does
            // not show while the new texture loads.
            character.cachedGameObject.SetActive(false);
            targetCharacterId_ = characterId;
            // The texture name is the id padded to three digits, so 5 loads "005".
            this.character.LoadTexture(
                string.Format("{0:000}", characterId),
                LoadCompleteCallBack
            );
        }

        /// <summary>
        /// コールバック.
        /// </summary>
        private void LoadCompleteCallBack(string obj)
        {
            // The loaded name is ignored; the callback only shows the image again.
            character.cachedGameObject.SetActive(true);
        }
    }
}
