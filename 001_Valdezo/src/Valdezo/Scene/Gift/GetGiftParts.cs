using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// One received reward in the list of a multi-gift receipt popup.
    /// </summary>
    public class GetGiftParts : ScrollRowBase
    {
        public UILabel label_;

        public GiftStatus GiftStatus_ { get; set; }

        public void SetDepth(int baseDepth)
        {
        }
    }
}
