/*
 * AvatarBoardPlate fills the avatar info board from a PlayerAvatarInfo through a nested,
 * serialized ViewContainer of five labels. It sets the character name, avatar level, CV, grade and
 * club. Level and CV go through the LocalizeTextByFormat extension; the other three are assigned
 * as plain text. The values are read from MasterAvatar, AvatarInfo and the character's CV, grade
 * and club master records.
 */
using UnityEngine;
using Valdezo.NGUIExtendTools;
using Valdezo.Debug;

namespace Valdezo.Scene.Avatar.Parts
{
    /// <summary>
    /// DisallowMultipleComponent keeps a single board per GameObject.
    /// </summary>
    [RequireComponent(typeof(UIWidget))]
    [DisallowMultipleComponent]
    public sealed class AvatarBoardPlate : MonoBehaviour
    {
        #region SerializeField
        /// @brief キャラ表示ビュー要素格納クラス
        [SerializeField] private ViewContainer viewContainer;
        #endregion

        #region PublicMethod
        /// @brief キャラ情報のセットアップ
        /// @param playerAvatarInfo
        public void SetUp(PlayerAvatarInfo playerAvatarInfo)
        {
            // A null info is logged and returns early, so the labels keep whatever they showed
            // before.
            if(playerAvatarInfo == null)
            {
                Log.Error("playerAvatarInfo is null.");
                return;
            }
           
            // Each label is set independently from a different nested record.
            viewContainer.SetCharacterName(playerAvatarInfo.MasterAvatar.Name);
            // The level number is handed to the label's format rather than written directly.
            viewContainer.SetAvatarLevel(playerAvatarInfo.AvatarInfo.Level);
            viewContainer.SetCVName(playerAvatarInfo.PlayerCharacterInfo.MasterCharacterCv.Character_cv);
            viewContainer.SetGrade(playerAvatarInfo.PlayerCharacterInfo.MasterCharacterGrade.Character_grade);
            viewContainer.SetClub(playerAvatarInfo.PlayerCharacterInfo.MasterCharacterClub.Character_club);
        }

        #endregion

        #region InnerClass
        /// @brief キャラ表示ビュー要素格納クラス
        [System.Serializable]
        private class ViewContainer
        {
            #region SerializeField
            /// @brief キャラクター名用ラベル
            [Header("キャラクタネームのUILabel")][SerializeField] private UILabel labelCharacterName;

            /// @brief アバターレベル用ラベル
            [Header("アバターレベルのUILabel")][SerializeField] private UILabel labelAvatarLevel;

            /// @brief キャラクターのCV用ラベル
            [Header("CV")][SerializeField] private UILabel labelCVName;

            /// @brief 学年用ラベル
            [Header("学年")][SerializeField] private UILabel labelGrade;

            /// @brief 部活用ラベル
            [Header("部活")][SerializeField] private UILabel labelClub;

            #endregion

            #region PublicMethod
            /// @briefビュー要素格納クラスの妥当性確認
            /// @return ビュー要素格納クラスが妥当な場合はtrue
            public bool Valid()
            {
                // Checks labels in declaration order and reports only the first unset one.
                if (labelCharacterName == null)
                {
                    Log.Error("labelCharacterName is not set.");
                    return false;
                }

                if (labelAvatarLevel == null)
                {
                    Log.Error("labelAvatarLevel is not set.");
                    return false;
                }

                if (labelCVName == null)
                {
                    Log.Error("labelCVName is not set.");
                    return false;
                }

                if (labelGrade == null)
                {
                    Log.Error("labelGrade is not set.");
                    return false;
                }

                if (labelClub == null)
                {
                    Log.Error("labelClub is not set.");
                    return false;
                }

                return true;
            }

            /// @brief キャラ名設定
            /// @param キャラ名
            public void SetCharacterName(string charactorName)
            {
                // Plain assignment with no localization.
                labelCharacterName.text = charactorName;
            }

            /// @brief キャラレベル設定
            /// @param レベル値
            public void SetAvatarLevel(int levelNum)
            {
                // The level is passed as a format argument through LocalizeTextByFormat.
                labelAvatarLevel.LocalizeTextByFormat(levelNum);
            }

            /// @brief キャラCV設定
            /// @param CV名
            public void SetCVName(string cvName)
            {
                // The CV name also goes through LocalizeTextByFormat, unlike grade and club.
                labelCVName.LocalizeTextByFormat(cvName);
            }

            /// @brief キャラ学年設定
            /// @param 学年
            public void SetGrade(string gradeText)
            {
                // Plain assignment with no localization.
                labelGrade.text = gradeText ;
            }

            /// @brief キャラ部活設定
            /// @param 部活
            public void SetClub(string clubText)
            {
                // Plain assignment with no localization.
                labelClub.text = clubText;
            }

            #endregion
        }
        #endregion
    }
}
