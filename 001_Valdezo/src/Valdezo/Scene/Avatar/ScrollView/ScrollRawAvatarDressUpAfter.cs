/*
 * Scroll row for the post-dress-up list, exposing its background sprite and label as public
 * fields.
 */
using Valdezo.Scene.Common.UI.ScrollView;
namespace Valdezo.Scene.Avatar.ScrollView
{
	/// <summary>
	/// アバター着せ替えシーンの着せ替え後スクロールのセルの見た目に関わるスクリプト
	/// </summary>
	public class ScrollRawAvatarDressUpAfter : ScrollRowBase
	{
		#region 変数 

		public UISprite background_;
		public UILabel label_;

		#endregion
	}
}
