/*
 * Drives a progress bar and a finished/total label: Initialize empties both, Progression sets the
 * bar, and FileCount writes the count, each skipping a part not wired in the inspector.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Parts
{
    /// <summary>
    /// ダウンロードゲージ.
    /// Shows the download progress as a bar and a finished/total file count.
    /// </summary>
    public class DownloadGage : MonoBehaviour
    {
        [SerializeField] private UISlider gage_ = null;
        [SerializeField] private UILabel fileCountLabel_ = null;

        private UIWidget cachedUIWidget_;

        public UIWidget CachedUIWidget
        {
            get { return cachedUIWidget_ ?? (cachedUIWidget_ = GetComponent<UIWidget>()); }
        }

        public void Initialize()
        {
            Progression(0f);
            if (fileCountLabel_ != null)
            {
                fileCountLabel_.text = string.Empty;
            }
        }

        public void Progression(float progress)
        {
            if (gage_ != null)
            {
                // Input outside 0..1 is clamped, so 1.3 shows a full bar and -0.2 an empty one.
                gage_.value = Mathf.Clamp01(progress);
            }
        }

        public void FileCount(int successCount, int totalCount, DownloadType downloadType)
        {
            if (fileCountLabel_ != null)
            {
                // With 3 of 10 files done the label reads 3/10.
                fileCountLabel_.text = string.Format("{0}/{1}", successCount, totalCount);
            }
        }
    }
}
