/*
 * Maps a character's BodyHeightType to two scale factors, one for the body and one for the head,
 * taken from the constants below. Each head factor is the reciprocal of its body factor, for
 * example 1 / 0.93 ≈ 1.0752689 and 1 / 1.08 ≈ 0.9259259, so body times head stays about 1. Any
 * value outside First to Fifth is logged as an error and falls back to 1.0, the Third scale.
 */
using Valdezo.Utility;

/// <summary>
/// モデル情報定数クラス
/// </summary>
public static class ModelInfomationConst {

	// MasterDataのModelInformationで扱う項目名.
	public const string Head_Scale_GP = "HEAD_SCALE_GP";
	public const string Body_Scale_GP = "BODY_SCALE_GP";

	// 各キャラクターの身長ごとに定義された、身体の各部位の拡縮スケール

	// 身長ショートタイプ(1)
	public const float ModelInfo_BodyScaleGP_TypeFirst = 0.930f;
	public const float ModelInfo_HeadScaleGP_TypeFirst = 1.0752689f;
	// 身長ショートタイプ(2)
	public const float ModelInfo_BodyScaleGP_TypeSecond = 0.965f;
	public const float ModelInfo_HeadScaleGP_TypeSecond = 1.0362694f;
	// 身長ショートタイプ(3)
	public const float ModelInfo_BodyScaleGP_TypeThird = 1.0f;
	public const float ModelInfo_HeadScaleGP_TypeThird = 1.0f;
	// 身長ショートタイプ(4)
	public const float ModelInfo_BodyScaleGP_TypeFourth = 1.04f;
	public const float ModelInfo_HeadScaleGP_TypeFourth = 0.9615385f;
	// 身長ショートタイプ(5)
	public const float ModelInfo_BodyScaleGP_TypeFifth = 1.08f;
	public const float ModelInfo_HeadScaleGP_TypeFifth = 0.9259259f;

	/// <summary>
	/// 各キャラクターの身長ごとに定義された、身体の各部位の拡縮スケールを返します。
	/// </summary>
	/// <param name="bodyHeightType">身長を表したタイプ.</param>
	/// <returns>身体の各部位の拡縮スケール. bodyHeightTypeが不正な場合はType3のスケールが返る</returns>
	public static float GetBodyScaleGPFromBodyHeightType(BodyHeightType bodyHeightType){
		switch (bodyHeightType) {
		case BodyHeightType.First: return ModelInfomationConst.ModelInfo_BodyScaleGP_TypeFirst;
		case BodyHeightType.Second: return ModelInfomationConst.ModelInfo_BodyScaleGP_TypeSecond;
		// Third returns the literal 1.0f instead of ModelInfo_BodyScaleGP_TypeThird; both are 1.0
		// now, so editing that constant alone would not change this result.
		case BodyHeightType.Third: return 1.0f;
		case BodyHeightType.Fourth: return ModelInfomationConst.ModelInfo_BodyScaleGP_TypeFourth;
		case BodyHeightType.Fifth: return ModelInfomationConst.ModelInfo_BodyScaleGP_TypeFifth;
		}
		// This line is reached only for a value that no case matches, such as an integer cast to
		// BodyHeightType outside First to Fifth.
		Valdezo.Debug.Log.Error("bodyHeightTypeの値が不正です");
		return 1.0f;
	}
	
	/// <summary>
	/// 各キャラクターの身長ごとに定義された、顔の拡縮スケールを返します。
	/// </summary>
	/// <param name="bodyHeightType">身長を表したタイプ.</param>
	/// <returns>顔の拡縮スケール. bodyHeightTypeが不正な場合はType3のスケールが返る</returns>
	public static float GetHeadScaleGPFromBodyHeightType(BodyHeightType bodyHeightType){
		switch (bodyHeightType) {
		case BodyHeightType.First: return ModelInfomationConst.ModelInfo_HeadScaleGP_TypeFirst;
		case BodyHeightType.Second: return ModelInfomationConst.ModelInfo_HeadScaleGP_TypeSecond;
		// As with the body scale, Third here returns 1.0f directly rather than
		// ModelInfo_HeadScaleGP_TypeThird.
		case BodyHeightType.Third: return 1.0f;
		case BodyHeightType.Fourth: return ModelInfomationConst.ModelInfo_HeadScaleGP_TypeFourth;
		case BodyHeightType.Fifth: return ModelInfomationConst.ModelInfo_HeadScaleGP_TypeFifth;
		}
		Valdezo.Debug.Log.Error("bodyHeightTypeの値が不正です");
		return 1.0f;
	}
}
