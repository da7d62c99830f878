/*
 * Base component that holds playback state for a script runner and runs setup and playback in a
 * fixed order. Setup resets state, stops any earlier setup coroutine, lets the subclass build
 * coroutine through SetupLocal, and runs it. It then sets IsReady_ and fires a one-shot setup-end
 * callback. Exec forwards to ExecLocal, and Cancel stops setup before calling CancelLocal. end_ is
 * static and shared by all instances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
namespace Valdezo.EventScript
{
	//スクリプトの再生を担当するクラスのベース
	public class ScriptExecuteBase : MonoBehaviour
	{
		//通常コマンドが終了通知を返してきたかどうか
		protected bool endNormalCommand_;
		//遅延コマンドが終了通知を返してきたかどうか
		protected bool endDelayCommand_;
		//キャンセルされたかどうか
		protected bool cancel;
		//再生中かどうか
		protected bool playing_;
		//再生ができるかどうか
		public bool IsReady_;
		//再生が終わったかどうか
		public static bool end_;
		//コマンドスキップ中かどうか
		protected bool scriptSkip_;
		//コマンドのインデックス
		protected int index_;

		//通常コマンド
		protected List <ScriptCommand> normalCommands_ = new List <ScriptCommand>();
		//遅延コマンド
		protected List <ScriptCommand> delayCommands_ = new List <ScriptCommand>();
		//スクリプト名
		protected string scriptName_ = string.Empty;
		//セットアップ終了コールバック
		private static System.Action NotificationSetupEnd;
		//実行中が再生できるか
		public bool IsPlaying()
		{
			return playing_;
		}
		//終了したか
		public bool IsEnd()
		{
		    return end_;
		}		
		//キャンセルされたか
		public bool IsCancel()
		{
		    return cancel;
		}
		//スクリプト再生のキャンセル処理
		public void Cancel()
		{
			cancel = true;
			if (coroutine != null) {
				StopCoroutine(coroutine);
			}
			CancelLocal();
		}
		//キャンセル処理
		public virtual void CancelLocal(){}

		/// <summary>
		/// The callback is static, replaced by each call and cleared after it fires once, so it
		/// must be set again before every setup that needs it.
		/// </summary>
		public static void SetNotificationSetupEnd( System.Action setupEnd )
		{
			ScriptExecuteBase.NotificationSetupEnd = setupEnd;
		}

		protected System.Collections.IEnumerator coroutine;
		//スクリプト再生の準備
		public System.Collections.IEnumerator Setup(ScriptGroup group)
		{
			IsReady_ = false;
			endNormalCommand_ = false;
			endDelayCommand_ = false;

			normalCommands_.Clear();
			delayCommands_.Clear();

		    playing_ = true;
		    cancel = false;
		    end_ = false;
			scriptName_ = string.Empty;

			scriptSkip_ = false;

			// Subclasses must assign coroutine in SetupLocal; StartCoroutine runs whatever it
			// holds.
			if( coroutine != null ) {
				StopCoroutine( coroutine );
			}

			SetupLocal( group );
			yield return StartCoroutine( coroutine );

			IsReady_ = true;

			if( ScriptExecuteBase.NotificationSetupEnd != null )
			{
				ScriptExecuteBase.NotificationSetupEnd();
				ScriptExecuteBase.NotificationSetupEnd = null;
			}
		}
		//スクリプト再生準備の個別処理
		public virtual void SetupLocal(ScriptGroup group)
		{

		}
		//スクリプトの再生
		public void Exec()
		{
			ExecLocal();
		}
		//再生の個別処理
		public virtual void ExecLocal()
		{

		}


		//コマンドを表示する
		public void Print()
		{
			for (int i = 0; i < normalCommands_.Count; i++) {
				System.Console.WriteLine(normalCommands_[i].Command);
			}
		}
	}
}
