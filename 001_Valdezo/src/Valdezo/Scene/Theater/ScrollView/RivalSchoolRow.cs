/*
 * Fills one row of the rival school scroll list from a MasterRivalSchool record. SetUp picks one
 * of three display states: enabled when the school id appears in the owning scroll view's enabled
 * list, disabled when the record's Display_status is 1, and coming soon otherwise. SetUpContainer
 * then shows either the school container, at full or 0.4 alpha, or the coming-soon container. The
 * emblem, character icon, name and new badge are written into the school container. The nested
 * containers wrap inspector references and switch visibility by toggling their GameObjects.
 */
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Theater;
using System;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Theater.ScrollView
{
    /// <summary>
    /// ライバル校ScrollView行.
    /// </summary>
    public sealed class RivalSchoolRow : ScrollRowBase
    {
        /// <summary>
        /// 取り扱いコンテナー。
        /// </summary>
        public enum ContainerType
        {
            /// <summary>
            /// ２次元彼女あり。
            /// </summary>
            School_Enable,

            /// <summary>
            /// ２次元彼女なし。
            /// </summary>
            School_Disable,

            /// <summary>
            /// 既存の学校ID対象外（開発中）
            /// </summary>
            CommingSoon 
        };

        /// <summary>
        /// Groups the inspector references for a school entry. Its methods are thin setters over
        /// those references.
        /// </summary>
        [Serializable]
        private sealed class SchoolContainer
        {
            [SerializeField]
            private UIWidget container = null;

            [SerializeField]
            private SchoolEmblem schoolEmblem = null;

            [SerializeField]
            private SchoolCharacterIcon schoolCharacterIcon = null;

            [SerializeField]
            private UILabel schoolNameLabel = null;

            [SerializeField]
            private UIWidget newIcon = null;

            private bool visible;

            /// <summary>
            /// Setting Visible also activates or deactivates the container's GameObject, so the
            /// stored flag and the scene state change together.
            /// </summary>
            public bool Visible
            {
                get
                {
                    return this.visible;
                }

                set
                {
                    this.visible = value;
                    this.container.cachedGameObject.SetActive( this.visible );
                }
            }

            /// <summary>
            /// Returns false at the first missing emblem, character icon, name label or new icon. A
            /// missing container is logged but does not by itself make the check fail.
            /// </summary>
            public bool Valid()
            {
                if( this.container == null )
                {
                    Log.Error( "container is not set." );
                }

                if( this.schoolEmblem == null )
                {
                    Log.Error( "schoolEmblem is not set." );
                    return false;
                }

                if( this.schoolCharacterIcon == null )
                {
                    Log.Error( "schoolCharacterIcon is not set." );
                    return false;
                }

                if( this.schoolNameLabel == null )
                {
                    Log.Error( "schoolNameLabel is not set." );
                    return false;
                }

                if( this.newIcon == null )
                {
                    Log.Error( "newIcon is not set." );
                    return false;
                }

                return true;
            }

            public void SetAlpha( float alpha )
            {
                this.container.alpha = alpha;
            }

            public void SetsShoolEmblem( int schoolId )
            {
                this.schoolEmblem.SchoolId = schoolId;
            }

            public void SetSchoolCharacterIcon( int schoolId )
            {
                this.schoolCharacterIcon.SchoolId = schoolId;
            }

            public void SetSchoolNameLabel(string schoolNameText)
            {
                this.schoolNameLabel.text = schoolNameText;
            }

            public void SeNewIconVisiblity(bool isVsisible)
            {
                this.newIcon.cachedGameObject.SetActive(isVsisible);
            }
        }

        [Serializable]
        private sealed class CommingSoonContainer
        {
            [SerializeField]
            private UIWidget container = null;

            private bool visible;

            public bool Visible
            {
                get
                {
                    return this.visible;
                }

                set
                {
                    this.visible = value;
                    this.container.cachedGameObject.SetActive( this.visible );
                }
            }

            /// <summary>
            /// Logs when the container reference is missing, but returns true in every case.
            /// </summary>
            public bool Valid()
            {
                if( this.container == null )
                {
                    Log.Error( "container is not set." );
                }

                return true;
            }
        }
        /// <summary>
        /// This field is not serialized, so the owning list must assign it before SetUp, which
        /// reads its enableRivalSchoolList.
        /// </summary>
        [NonSerialized]
        public ScrollViewSchoolList scrollView = null;

        public ContainerType containerType = ContainerType.School_Enable;

        [SerializeField]
        private SchoolContainer schoolContainer = null;

        [SerializeField]
        private CommingSoonContainer commingSoonContainer = null;

        public string imageLoadKey = string.Empty;
        private bool Valid()
        {
            if ( !this.schoolContainer.Valid() )
            {
                Log.Error ( "schoolContainer is not valid." );
                return false;
            }

            if ( !this.commingSoonContainer.Valid () )
            {
                Log.Error ( "commingSoonContainer is not valid." );
                return false;
            }

            return true;
        }

        /// <summary>
        /// On value changed.
        /// </summary>
        private void OnValidate()
        {
            // Runs only in the editor outside play mode and only for an active row, so missing
            // references are reported through Log.Error. The result of Valid is not used.
            if( !UnityEngine.Application.isPlaying && NGUITools.GetActive(this) )
            {
                this.Valid();
            }
        }

        public void SetUp(MasterRivalSchool masterRivalSchool)
        {
            if (masterRivalSchool == null)
            {
                Log.Debug("masterRivalSchool is null.");
                return;
            }

            ContainerType type = ContainerType.School_Enable;
            
            // Membership is matched by School_id. For example, a school absent from the enabled
            // list with Display_status 1 becomes School_Disable, and with any other status it
            // becomes CommingSoon.
            if ( scrollView.enableRivalSchoolList.Find( (MasterRivalSchool obj) => {
                return obj.School_id == masterRivalSchool.School_id;
            } ) != null ) {
                type = ContainerType.School_Enable;
            } else if ( masterRivalSchool.Display_status == 1 ) {
                type = ContainerType.School_Disable;                
            } else {
                type = ContainerType.CommingSoon;
            }

            this.SetUpContainer (type);            

            // The school container is filled in all three states, even when SetUpContainer has
            // hidden it for coming-soon rows.
            this.schoolContainer.SetsShoolEmblem(masterRivalSchool.School_id);
            this.SetSchollCharacterIcon(masterRivalSchool.School_id);
            this.schoolContainer.SetSchoolNameLabel(masterRivalSchool.Name);
            
            var isVisibleNewIcon = false;
            // Only enabled schools can show the new badge, based on BrowseUtility.IsNew for the
            // rival school browse category. Other rows always hide it.
            if ( ContainerType.School_Enable == type ) {
                isVisibleNewIcon = Utility.BrowseUtility.IsNew ( masterRivalSchool.School_id, Utility.Browse.Rivalschool );                
            }
            this.schoolContainer.SeNewIconVisiblity ( isVisibleNewIcon );
        }

        /// <summary>
        /// 表示するものに合わせてアクティブ切り替え.
        /// </summary>
        /// <param name="type"></param>
        private void SetUpContainer( ContainerType type )
        {
            if (type == ContainerType.School_Enable)
            {
                this.schoolContainer.Visible = true;
                this.schoolContainer.SetAlpha(1.0f);
                this.commingSoonContainer.Visible = false;
            }
            else if (type == ContainerType.School_Disable)
            {
                this.schoolContainer.Visible = true;
                this.schoolContainer.SetAlpha(0.4f);
                this.commingSoonContainer.Visible = false;
            }
            else if (type == ContainerType.CommingSoon)
            {
                this.schoolContainer.Visible = false;
                this.commingSoonContainer.Visible = true;
            }
            else
            {
                // Reached only for a value outside the three enum members. Both containers are
                // hidden.
                Log.Error("ContainerType is invalid.");
                this.schoolContainer.Visible = false;
                this.commingSoonContainer.Visible = false;
            }

            // The chosen state is stored in the public containerType field after the containers
            // are switched.
            this.containerType = type;
        }

        /// <summary>
        /// SetUp also uses this public method. It forwards the id to the school container's
        /// character icon, which loads its texture at once.
        /// </summary>
        public void SetSchollCharacterIcon(int schoolId)
        {
            this.schoolContainer.SetSchoolCharacterIcon(schoolId);
        }
    }
}
