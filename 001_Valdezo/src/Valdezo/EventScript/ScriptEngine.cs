/*
 * Runs one scenario script: the bytes are parsed into groups, and a named group is handed to the
 * ScriptExecute component found in the scene. Exec then advances it, and the status queries
 * forward to that executor. Call order matters: Initialize, then Setup with the script bytes, then
 * the SetGroup coroutine, then Exec until IsEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace Valdezo.EventScript {
    using Debug = Valdezo.Debug.Log;
    //シナリオの実行
    internal class ScriptEngine : MonoBehaviour {

        //スクリプト
        ScriptParse parse_ = new ScriptParse();
        ScriptExecute execute_ = new ScriptExecute();

        // 実行完了したかどうか
        public bool isSuccess = false;

        //constructor
        public ScriptEngine(ref byte[] bt) {
            parse_.setup(ref bt, ScriptParse.ParseType.ParseAll);
            isSuccess = false;
        }

        //初期化
        public void Initialize() {
            // The executor becomes the ScriptExecute component on the scene object of that name,
            // so that object must exist.
            GameObject exeObj = GameObject.Find("ScriptExecute");
            this.execute_ = exeObj.GetComponent<ScriptExecute>();

            // Anything parsed in the constructor is discarded here, so Setup has to run after
            // Initialize for GetScriptGroup to find a group.
            parse_ = new ScriptParse();
        }

        /*	設定
		*
		*	@param	bt	スクリプトデータ
		*	@param	type	解析種別
		*/
        public void Setup(ref byte[] bt, ScriptParse.ParseType type = ScriptParse.ParseType.ParseAll) {
            float time = Time.realtimeSinceStartup;                                                 //解析時間開始

            parse_.setup(ref bt, type);                                                             //スクリプト解析
            // Every new parse resets isSuccess to false; only SetGroup sets it true again.
            isSuccess = false;

            time = Time.realtimeSinceStartup - time;                                                //解析時間終了
        }

        //スクリプトセット
        public IEnumerator SetGroup(string str, ScriptParse.ParseType type = ScriptParse.ParseType.ParseAll) {
            Debug.DebugIM(str);
            //解析器からScriptGroupを取得する
            ScriptGroup group = parse_.GetScriptGroup(str, type);
            if (group != null) {
                //スクリプト実行器にセット
                yield return StartCoroutine(execute_.Setup(group));
            }
            else {
                Debug.Error("Script not found : " + str);
                yield break; // 後の処理に進まないよう return
            }

            // After the executor's setup coroutine finishes, this yields one frame at a time until
            // IsReady_ turns true, and only then sets isSuccess, so callers can poll it. When the
            // group is missing, the coroutine has already ended and isSuccess stays false.
            while (!execute_.IsReady_) {
                yield return 0;
            }
            isSuccess = true;
        }

        /// <summary>
        /// 指定したスクリプトが既に読み込まれているかチェックします。
        /// </summary>
        /// <param name="str"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool IsExistGroup(string str, ScriptParse.ParseType type = ScriptParse.ParseType.ParseAll) {
            Debug.DebugIM(str);
            //解析器からScriptGroupを取得する
            ScriptGroup group = parse_.GetScriptGroup(str, type);
            // Same lookup as SetGroup, but the executor is left untouched.
            if (group == null) {
                return false;
            }
            else {
                return true;
            }
        }

        public IEnumerator DownloadGachaCostume(bool isNotCheackUpdate, string str, ScriptParse.ParseType type = ScriptParse.ParseType.ParseAll, bool flag = false) {
            //解析器からScriptGroupを取得する
            ScriptGroup group = parse_.GetScriptGroup(str, type);
            // Same lookup as SetGroup, but the group goes to the executor's costume download
            // routine and isSuccess is not changed.
            if (group != null) {
                //スクリプト実行器にセット
                yield return StartCoroutine(execute_.DownloadGachaCostume(isNotCheackUpdate, group, flag));
            }
            else {
                Debug.Error("Script not found : " + str);
                yield break; // 後の処理に進まないよう return
            }
        }

        //キャンセル
        public void Cancel() {
            execute_.Cancel();
        }

        /*	出力
		*/
        public void Print() {
            execute_.Print();
        }

        /*	実行
		*/
        public void Exec() {
            // Does nothing when there is no executor or it has ended, so it can keep being called
            // each frame after the script finishes.
            if (execute_ != null && !execute_.IsEnd()) {
                execute_.Exec();
            }
        }

        // 実行完了したかどうか取得する
        public bool IsEnd() {
            return execute_.IsEnd();
        }

        // キャンセルされたかどうか取得する
        public bool IsCancel() {
            return execute_.IsCancel();
        }

        // エントリポイント実行中かどうか
        public bool IsPlaying() {

            return execute_.IsPlaying();
        }

        // 読み込みが完了していて実行可能かどうか
        public bool IsReady() {
            return execute_.IsReady_;
        }
    }
}
