using Valdezo.Common;
using Valdezo.Utility;

namespace Valdezo.Scene.Avatar.ScrollView
{
    /// <summary>
    /// アバターSimple(プレイヤー情報含む)のスクロールビュー
    /// </summary>
    public abstract class ScrollViewAvatarSimple<DataType> : Valdezo.Scene.Common.UI.ScrollView.ScrollViewWrapper<ScrollRowAvatarSimple, DataType>
    {
    }
}
