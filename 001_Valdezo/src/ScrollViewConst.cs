/// <summary>
/// ChildScrollViewコンポーネントを保持するGameObjectの定数を扱うクラス
/// </summary>
public static class ScrollViewConst {

	/// <summary>
	/// ScrollBarにアイコンを表示させるときの基準となる所持数(通常時)
	/// </summary>
	public static readonly int ScrollBarShowGirlIconMinNormal = 14;
	/// <summary>
	/// ScrollBarにアイコンを表示させるときの基準となる所持数(ガール強化素材選択時)
	/// </summary>
	public static readonly int ScrollBarShowGirlIconMinGirlPowerUpMaterial = 13;
	/// <summary>
	/// ScrollBarにアイコンを表示させるときの基準となる所持数(通常時)
	/// </summary>
	public static readonly int ScrollBarShowCostumeMinNormal = 11;
	/// <summary>
	/// ScrollBarにアイコンを表示させるときの基準となる所持数(所属変更による着替え変更コスチューム選択時)
	/// </summary>
	public static readonly int ScrollBarShowCostumeMinUnitEditCostumeSelect = 7;
	/// <summary>
	/// ScrollBarにアイコンを表示させるときの基準となる所持数(コスチューム強化素材選択時)
	/// </summary>
	public static readonly int ScrollBarShowCostumeMinCostumePowerUpMaterialSelect = 9;

}
