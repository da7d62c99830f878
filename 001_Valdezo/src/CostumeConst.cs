/*
 * Holds fixed numbers for costume power-up and sale: caps on how many materials can be chosen, a
 * 1.5 multiplier for a same-attribute power-up, and list offsets and clipping sizes for the
 * default costume list and the power-up material list.
 */
using UnityEngine;

public class CostumeConst {
	public const int PowerUpMaterialMaxNum = 10;			//!<アルト強化時に設定できる最大費用数
	public const float PowerUpBonusSameAttribute = 1.5f;	//!<アルト強化時に元の衣装と属性が同じだったときの上昇値

	public const int SellMaterialMaxNum = 10;				//!<アルト売却時に設定できる最大費用数

	// リストクリップ設定用
	public const float DefaultCostumeListOffset 			= 180f;
	public const float PowerUpMaterialSelectListOffset 		= 180f;
	
	public const int DefaultClippingSizeX 					= 1860;		// X方向のクリッピングサイズ
	public const int DefaultClippingSizeY 					= 620;		// Y方向のクリッピングサイズ
	public const int DefaultClippingOffsetX					= 980;		// X方向のオフセットサイズ
	public const int DefaultClippingOffsetY					= 310;		// Y方向のオフセットサイズ
	
	/// <summary>
	/// Both list layouts share the 620 height, and each Y offset is half of it (620 / 2 = 310),
	/// while the X sizes and offsets differ between the two lists.
	/// </summary>
	public const int PowerUpMaterialClippingSizeX 			= 1560;		// X方向のクリッピングサイズ
	public const int PowerUpMaterialClippingSizeY 			= 620;		// Y方向のクリッピングサイズ
	public const int PowerUpMaterialClippingOffsetX			= 1160;		// X方向のオフセットサイズ
	public const int PowerUpMaterialClippingOffsetY			= 310;		// Y方向のオフセットサイズ
}
