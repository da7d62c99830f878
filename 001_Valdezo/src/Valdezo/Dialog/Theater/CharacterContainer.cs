/*
 * One character tile of the theater view. SetUp stores the click delegate, fills the
 * grade-and-club and name labels, loads the character image, and hides the tile when its master
 * data is incomplete. NGUICallbackOnClickCharacter later reports the stored character id through
 * that delegate. Label heights come from the positions read on the first SetUp and are offset by
 * index parity, so neighbouring tiles alternate label heights. UIWidget and UIDragScrollView
 * components are looked up lazily and cached for callers.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Dialog.Theater
{
    /// <summary>
    /// キャラクターコンテナ.
    /// </summary>
    [RequireComponent(typeof(UIDragScrollView))]
    [RequireComponent(typeof(UIWidget))]
    public sealed class CharacterContainer : MonoBehaviour
    {
        /// <summary>
        /// キャラクタークリックデリゲート.
        /// </summary>
        public delegate void OnClickCharacterDelegate(int characterId);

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

        /// <summary>キャラクター指定用.</summary>
        private int targetCharacterId;

        /// <summary>クリックデリゲート.</summary>
        private OnClickCharacterDelegate onClickCharacter;

        /// <summary>表示フラグ.</summary>
        private bool visible;

        /// <summary>ウィジェットキャッシュ.</summary>
        private UIWidget cachedWidget;

        /// <summary>ドラッグスクロールビューキャッシュ.</summary>
        private UIDragScrollView dragScrollView;

        /// <summary>ラベルの位置取得フラグ.</summary>
        private bool getLabelPositionFlag_;

        /// <summary>ラベル基準位置のＹ.</summary>
        private float gradeAndClubLabelY_;

        /// <summary>ラベル基準位置のＹ.</summary>
        private float nameLabelY_;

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
                // Setting Visible activates or deactivates the whole GameObject, so the labels and
                // character image disappear with it.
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
                // Looked up on first access and reused afterwards; the RequireComponent attribute
                // on the class ensures a UIWidget is present to find.
                if( cachedWidget == null )
                {
                    cachedWidget = GetComponent<UIWidget>();
                }
                return cachedWidget;
            }
        }

        /// <summary>
        /// ドラッグスクロールビューキャッシュ.
        /// </summary>
        /// <value>アタッチされているドラッグスクロールビュー.</value>
        public UIDragScrollView DragScrollView
        {
            get
            {
                // Same lazy lookup as CachedWidget; RequireComponent ensures the UIDragScrollView
                // is present.
                if( dragScrollView == null )
                {
                    dragScrollView = GetComponent<UIDragScrollView>();
                }
                return dragScrollView;
            }
        }

        /// <summary>
        /// デストラクタ.
        /// </summary>
        private void OnDestroy()
        {
            // CharacterContainer and CharacterContainerManagerRow both pass the same
            // "CharacterContainer" key string to TextureCacher.ClearByKey when destroyed.
            TextureCacher.ClearByKey(CACHE_KEY);
        }

        /// <summary>
        /// セットアップ.
        /// </summary>
        /// <param name="masterCharacter">マスターキャラクター情報.</param>
        /// <param name="masterCharacterGrade">マスターキャラクター等級.</param>
        /// <param name="masterCharacterClub">マスターキャラクタークラブ.</param>
        /// <param name="onClickCharacterDelegate">クリックデリゲート.</param>
        /// <param name="index">順番.</param>
        public void SetUp(MasterCharacter masterCharacter, MasterCharacterGrade masterCharacterGrade, MasterCharacterClub masterCharacterClub, OnClickCharacterDelegate onClickCharacterDelegate, int index)
        {
            // クリックデリゲート.
            onClickCharacter = onClickCharacterDelegate;

            // データチェック.
            const string FORMAT = "{0} is null.";
            // The checks stop at the first null argument, so only that one is logged. For example,
            // a missing character together with a missing grade logs only masterCharacter.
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
                // The base heights are read on the first SetUp only, even when the data is
                // invalid. Later calls therefore offset from the original Y; reading the shifted
                // position each time would lower an even-index label by another 60 on every call.
                nameLabelY_ = nameLabel.transform.localPosition.y;

                // 一度取得すればOK.
                getLabelPositionFlag_ = true;
            }

            if (validFlag == true)
            {
                SetGradeAndLabelText(masterCharacterGrade.Character_grade, masterCharacterClub.Character_club);
                SetNameLabelText(masterCharacter.Character_name);
                SetCharacter(masterCharacter.Character_id);

                // Even indexes lower both labels by 60 and odd indexes keep the base height. Index
                // 0 gives base-60, index 1 gives base, and index 2 gives base-60 again.
                float offsetY = (index % 2 != 0) ? 0 : -60;

                // ラベルの位置調整.
                gradeAndClubLabel.transform.localPosition = new Vector3(gradeAndClubLabel.transform.localPosition.x, gradeAndClubLabelY_ + offsetY, gradeAndClubLabel.transform.localPosition.z);
                // Only Y is replaced; X and Z are carried over from each label's current position.
                nameLabel.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x, nameLabelY_ + offsetY, nameLabel.transform.localPosition.z);
            }

            // 表示制御.
            Visible = validFlag;
        }

        /// <summary>
        /// 等階級数＋クラブラベルテキストのセット.
        /// </summary>
        /// <param name="gradeText">等階級数.</param>
        /// <param name="labelText">クラブ.</param>
        private void SetGradeAndLabelText(string gradeText, string labelText)
        {
            // The localized format takes the grade as {0} and the club as {1}; a format with
            // other placeholders would throw or drop text.
            string text = string.Format(Localization.Get(LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT), gradeText, labelText);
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
            // The image object is hidden before the load starts and shown again in
            // LoadCompleteCallBack, so the previous character is not visible while the new texture
            // loads.
            character.cachedGameObject.SetActive(false);
            // The id is stored before loading begins, so a click reports the new character even
            // before its texture arrives.
            targetCharacterId = characterId;
            // The texture name is the id padded to three digits: 7 becomes "007", 42 becomes
            // "042", and 1234 stays "1234".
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
            // The string argument is not used; completion alone re-enables the image.
            character.cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// クリックしたらコールバック.
        /// </summary>
        public void NGUICallbackOnClickCharacter()
        {
            if( onClickCharacter != null ) // デリゲートが設定されてたらコール.
            {
                // Reports the id last stored by SetCharacter. After invalid data SetCharacter is
                // skipped, so the earlier id is kept, or 0 on a tile never given valid data.
                onClickCharacter(targetCharacterId);
            }
        }
    }
}
