/// <summary>
/// Depthに関する定数をまとめたクラス
/// </summary>
public class DepthConst
{
	/// <summary>
	/// 子要素に設定するDepthの定数
	/// </summary>
	public struct Child
	{
		/// <summary>最低限のDepth</summary>
		public const int Default = 0;

#region 混ぜて使うとややこしくなるので定数値と演算子を隠蔽する
		/// <summary>グループごとの値</summary>
		private const int ModalBelow = 100;
		/// <summary>設定できるDepth値の最小値</summary>
		private const int Min = 110;
		/// <summary>設定できるDepth値の最大値</summary>
		private const int Max = 189;
		/// <summary>ローディング、及びフラッシュに使用する最大値</summary>
		private const int ModalTop = 190;

		/// <summary>
		/// Depthの値を取得する
		/// </summary>
		/// <param name="groupNumber">（参照する自身のParentのDepth／100）</param>
		/// <param name="type">自身に設定するDepthの値のタイプ</param>
		/// <returns>Depthの値</returns>
		public static int GetChildDepthValue(int groupNumber, ChildDepthType type)
		{
			// A negative group number returns Default (0) at once, with no group offset added.
			if (groupNumber < 0)
			{
		        return Default;
			}
			
	        // Each group owns a band of 100 depth values; for group 15 (a Dialog parent at 1500
	        // divided by 100), add is 1500. A groupNumber above int.MaxValue / 100 wraps around in
	        // the default unchecked context.
	        int add = groupNumber * ModalBelow;
	        switch(type)
	        {
	            // ModalBelow is the lowest value in a group's band, 100 + add (1600 for group 15),
	            // and sits below the Min to Max range.
	            case ChildDepthType.ModalBelow:
	                return ModalBelow  + add;

	            // Min gives 110 + add (1610 for group 15), the lowest depth for ordinary children.
	            case ChildDepthType.Min:
	                return Min + add;

	            // Max gives 189 + add (1689 for group 15), so Min to Max leaves 80 values for
	            // ordinary children.
	            case ChildDepthType.Max:
	                return Max + add;

	            // ModalTop gives 190 + add (1690 for group 15): above every Max in the same group,
	            // yet below the next group's ModalBelow (1700).
	            case ChildDepthType.ModalTop:
	                return ModalTop  + add;

	            // A ChildDepthType value with no case here, for example one cast from an
	            // out-of-range int, returns Default (0) with no group offset.
	            default:
	                return Default;
	        }
		}
#endregion
	}

	/// <summary>
	/// 子要素に設定するDepthのタイプ
	/// </summary>
	public enum ChildDepthType
	{
		/// <summary>Parentのすぐ後ろ</summary>
	    ModalBelow,

	    /// <summary>グループ内で可能な最小値</summary>
	    Min,

	    /// <summary>グループ内で可能な最大値</summary>
	    Max,
	    
	    /// <summary>ModalOnly用</summary>
	    ModalTop,
	}

	/// <summary>
	/// 親要素に設定するDepthの値
	/// </summary>
	public enum Parent
	{
		/// <summary>特定のパネル内でしか用いない独自設定時に使用</summary>
	    None = -1,

	    /// <summary>標準設定</summary>
	    Normal = 0,
	    
		/// <summary>ダイアログ以外の最小値</summary>
	    Default = 1000,

		/// <summary>ホーム画面の特定のボタン押下時に表示するダイアログ画面</summary>
		HomeDialogs = 1000,

	    /// <summary>ダイアログ</summary>
	    Dialog = 1500,

		/// <summary>アバター詳細スライダー</summary>
		AvatarDetailSlider = 1600,

		/// <summary>基本はモーダル最前面</summary>
		PriorityDialog = 2000,

	    /// <summary>最大値</summary>
	    MaxValue = 3000,
	}

	/// <summary>
	/// 汎用アイコンのDepth設定定数
	/// </summary>
	public struct Icon
	{
		/// <summary>
		/// 衣装アイコン用
		/// </summary>
		public struct Costume
	    {
			/// <summary>ベース</summary>
			public static readonly int BaseDepth = 3;

			/// <summary>枠</summary>
			public static readonly int FrameSprite = 1;
			
			/// <summary>全体図</summary>
			public static readonly int CostumeSprite = 0;
			
			/// <summary>選択アイコン</summary>
			public static readonly int SelectSprite = 7;
					
			/// <summary>選択アイコン番号</summary>
			public static readonly int SelectNumberSprite = 8;

			/// <summary>レアリティ</summary>
			public static readonly int RaritySprite = 5;
			
			/// <summary>ユニットアイコン</summary>
			public static readonly int UnitSprite = 5;
			
			/// <summary>星アイコン</summary>
			public static readonly int StarSprite = 5;

			/// <summary>保護アイコン</summary>
			public static readonly int ProtectSprite = 5;
			
			/// <summary>使用機会アイコン</summary>
			public static readonly int UseSprite = 5;
			
			/// <summary>指定機会アイコン</summary>
			public static readonly int TargetSprite = 5;
			
			/// <summary>ポイント表記のベース</summary>
			public static readonly int PointBaseLabel = 5;

			/// <summary>アビリティのベース</summary>
			public static readonly int AbilityBaseLabel = 5;

			/// <summary>アビリティの本文</summary>		
			public static readonly int AbilityMainLabel = 6;

			/// <summary>ポイント表記の本文</summary>
			public static readonly int PointMainLabel = 6;
			
			/// <summary>New表記</summary>
			public static readonly int NewSprite = 6;
		}
	}
}
