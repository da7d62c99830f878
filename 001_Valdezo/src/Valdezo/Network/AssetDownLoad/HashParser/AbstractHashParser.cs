//-----------------------------------------------------------------------------
// インクルード.
//-----------------------------------------------------------------------------
using System.Collections.Generic;

namespace Valdezo.Network.AssetDownLoad.HashParser
{
    /// <summary>
    /// Base class for the per-category parsers. The constructor fills nowList_ and pastList_, and
    /// ParseDlList then queues files onto a StartDownLoadCustomeCoroutine through the subclass
    /// hooks.
    /// </summary>
    public abstract class AbstractHashParser
    {
        //-----------------------------------------------------------------------------
        // フィールド.
        //-----------------------------------------------------------------------------

        protected List<DlHash> nowList_;

        /// <summary>
        /// A null past list selects parsePastListNotExist in ParseDlList.
        /// </summary>
        protected List<DlHash> pastList_;

        //-----------------------------------------------------------------------------
        // メソッド.
        //-----------------------------------------------------------------------------
        protected abstract void setDlHashList();

        protected abstract void parsePastListNotExist(StartDownLoadCustomeCoroutine targetCoroutine);

        protected abstract void parseOnPastListExist(StartDownLoadCustomeCoroutine targetCoroutine);

        public AbstractHashParser()
        {
            // This is a virtual call from the base constructor, so it runs before any subclass
            // constructor body; setDlHashList must not rely on subclass fields.
            this.setDlHashList();
        }

        public void ParseDlList(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            if (this.pastList_ == null)
            {
                this.parsePastListNotExist(targetCoroutine);
            }
            else
            {
                this.parseOnPastListExist(targetCoroutine);
            }

        }

        /// <summary>
        /// With Timing "0", a file passes only if its name equals targetDevice_ + "/" + a non-empty
        /// entry of downloadTiming_; for example, device "android" with entry "a.cpk" matches
        /// "android/a.cpk". Any other Timing passes when both the migration flag and the tutorial
        /// flag are false. It also passes when Timing is one character equal to downloadTiming_[0].
        /// </summary>
        protected bool isTiming(DlHash hash, StartDownLoadCustomeCoroutine targetCoroutine)
        {
            if (hash.Timing == "0")
            {
                foreach (string val in targetCoroutine.downloadTiming_)
                {
                    string filename = targetCoroutine.targetDevice_ + "/" + val;
                    if (val.Length > 0 && hash.FileName == filename)
                    {
                        return true;
                    }
                }
            }
            else if ((!Valdezo.Data.DataManager.UserPreference.MigrationFlag && !targetCoroutine.assetDownLoadManager_.tutorialFlag_)
            || (hash.Timing.Length == 1 && targetCoroutine.downloadTiming_[0] == hash.Timing))
            {
                return true;
            }
            return false;
        }

    }
}
