/*
 * Script command that ends in Setup. Its constructor registers SetNextMotionEnd with
 * ScriptCharacter as the end-motions callback, and that callback sets isEnd again when invoked.
 */
using System.Collections.Generic;

namespace Valdezo.EventScript.Command
{
	// アバターの次モーションを中断するコマンド
	public class AvatarMotionEnd : ScriptCommand
	{
		// 実行前の初期化
		public override void Setup()
		{
			isEnd = true;
		}

		// 終了することを確定させてReleaseものを解放する
		public override void Cleanup()
		{

		}
		
		// コマンド終了までExecuteを呼ぶ
		public override void Exec()
		{
		}
		
		public AvatarMotionEnd()
		{
		}

		public AvatarMotionEnd(string cmd, List<string> parameter)
			: base(cmd, parameter)
		{
			isRenewal = true;

			// Registration happens at construction, before Setup runs.
			Singleton<ScriptCharacter>.Instance.SetEndMotions(SetNextMotionEnd);
		}

		public void SetNextMotionEnd()
		{
			isEnd = true;
		}
	}
}
