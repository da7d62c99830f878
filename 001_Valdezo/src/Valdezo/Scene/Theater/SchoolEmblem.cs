/*
 * Shows a school emblem texture through a UITextureCacher assigned in the inspector. It loads the
 * texture whenever SchoolId is set and clears this instance's cache entries on destroy. The cache
 * key joins the constant with this component's hash code, so each emblem keeps its own container.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Scene.Theater
{
    [RequireComponent(typeof(UITexture))]
    public class SchoolEmblem : MonoBehaviour
    {
        private static readonly string CACHE_KEY = "SchoolEmblem";

        private int schoolId = 0;
        public int SchoolId
        {
            get { return this.schoolId; }
            set
            {
                this.schoolId = value;
                this.ChangeImg( this.schoolId );
            }
        }

        private UIWidget cachedWidget = null;
        private UIWidget CachedWidget
        {
            get
            {
                if( this.cachedWidget == null )
                {
                   this.cachedWidget = this.GetComponent<UIWidget>();
                }

                return this.cachedWidget;
            }
        }

        [SerializeField]
        private UITextureCacher iconObj = null;

        /// <summary>
        /// On frame start.
        /// </summary>
        private void Start()
        {
            this.iconObj.depth = this.CachedWidget.depth;
        }
        private string cacheKey = string.Empty;

        private void ChangeImg(int rivalSchoolId)
        {
            if (string.IsNullOrEmpty(this.cacheKey))
            {
                this.cacheKey = CACHE_KEY + this.GetHashCode();
            }

            this.iconObj.ContainerKey_ = this.cacheKey;
            this.iconObj.LoadTexture(string.Empty + rivalSchoolId);
        }

        private void OnDestroy()
        {
            TextureCacher.ClearByKey(this.cacheKey);
        }
    }
}
