/*
 * Shows a school character texture through a UITextureCacher under a cache key unique to this
 * component instance, loading a new texture whenever SchoolId is set. The key is built on the
 * first load and used again on destroy to clear the cached entries.
 */
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.Scene.Theater
{
    public class SchoolCharacterIcon : MonoBehaviour
    {
        private static readonly string CACHE_KEY = "SchollCharacterIcon";

        private int schoolId = 0;
        public int SchoolId
        {
            get { return this.schoolId; }
            set
            {
                this.schoolId = value;
                this.ChangeImg(this.schoolId);
            }
        }

        private UIWidget cachedWidget = null;
        private UIWidget CachedWidget
        {
            get
            {
                if (this.cachedWidget == null)
                {
                   this.cachedWidget = this.GetComponent<UIWidget>();
                }

                return this.cachedWidget;
            }
        }

        private UITextureCacher iconObj = null;

        /// <summary>
        /// On frame start.
        /// </summary>
        private void Start()
        {
            this.iconObj = GetComponent<UITextureCacher>();
            this.iconObj.depth = this.CachedWidget.depth;
        }
        private string cacheKey = string.Empty;
        private void ChangeImg(int rivalSchoolId)
        {
            if (string.IsNullOrEmpty(this.cacheKey))
            {
                this.cacheKey = CACHE_KEY + this.GetHashCode();
            }

            // SchoolId can be set before Start runs, so the cacher is also looked up here when
            // Start has not yet fetched it.
            if (this.iconObj == null)
            {
                this.iconObj = GetComponent<UITextureCacher>();                
            }

            this.iconObj.ContainerKey_ = this.cacheKey;
            // The texture name is the school id as text, so id 3 loads "3".
            this.iconObj.LoadTexture(string.Empty + rivalSchoolId);
        }

        private void OnDestroy()
        {
            TextureCacher.ClearByKey(this.cacheKey);
        }
    }
}
