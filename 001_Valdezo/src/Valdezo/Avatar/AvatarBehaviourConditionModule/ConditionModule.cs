using System;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// This interface is the whole contract. The GetAvatarIdType values below are explicit, so keep
    /// them fixed if they are stored as numbers.
    /// </summary>
    public interface ConditionModuleImpl
    {
        void Initalize();
        AvatarBehaviourPlayData Execute();
        void ResetConditionExecute();
    }

	/// <summary>
	/// 実行するアバター情報を調べ出すさいの条件を指定する時に使う情報を保持する
	/// </summary>
	public enum GetAvatarIdType
	{

		/// <summary>
		/// なし
		/// </summary>
		Invalid = 0,

		/// <summary>
		/// デフォルト衣装か他の衣装かの二択。設定ファイル使用衣装にデフォルト衣装があるならデフォルト衣装を選択
		/// </summary>
		Standard = 1,

		/// <summary>
		/// デフォルト衣装もしくはデフォルト衣装以外の衣装(その中からランダムで決める)。設定ファイル使用衣装にデフォルト衣装があるならデフォルト衣装を選択
		/// </summary>
		StandardOrOther = 2,

		/// <summary>
		/// 衣装IDランダム。デフォルト衣装もデフォルト衣装以外でも何でもランダムで決める。同上。
		/// </summary>
		Random = 3,

	}
}
