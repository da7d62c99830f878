/*
 * Runs a script command through a one-way state machine driven by repeated Update calls. Setup
 * runs once, Exec runs on every call while running, and Cleanup runs once after a subclass sets
 * isEnd. Callers poll IsEnd to see when the command has finished. The static helpers turn loosely
 * typed parameters (strings, boxed integers or byte arrays) into int, float or string values, and
 * they parse floats with the invariant culture.
 */
using System;

namespace LantaNor.EventScript
{
    ///<summary>
    /// スクリプトコマンドベース.
    ///</summary>
    public class ScriptCommandBase
    {
        public bool isRenewal = false;
        
        ///<summary>
        /// 状態.
        ///</summary>
        protected enum State
        {
            /// 初期化.
            Initialize = 0,
            /// 実行中.
            Execute,
            /// 終了処理.
            Terminate,
            /// 未使用.
            Unused,
		};
        
		#region protected member
        /// <summary>
        /// Starts at Initialize and only ever moves forward; once Unused, no branch in Update
        /// matches, so the command does nothing more.
        /// </summary>
        protected State state = State.Initialize;
		protected bool isEnd = false;
		#endregion // protected member

        ///<summary>
        /// コマンド実行判定の実行タイミング.
        ///</summary>
        public void Update()
        {
            // ステートを見て、初期化するなら初期化し、実行中なら実行中の処理、終了するなら終了処理.
            if (state == State.Initialize)
            {
                // Setup and the first Exec run in the same Update call, because the Execute check
                // below sees the state just set.
                Setup();
                state = State.Execute;
            }
            
            if (state == State.Execute)
            {
                Exec();

                // If Exec sets isEnd, the Terminate block below also runs in this same call, so
                // Cleanup follows without waiting for another Update.
                if (isEnd == true)
                {
                    state = State.Terminate;
                }
            }

            if (state == State.Terminate)
            {
                Cleanup();
                state = State.Unused;
            }
        }
        
        ///<summary>
        /// コマンド実行前の初期化処理.
        ///</summary>
        public virtual void Setup()
        {
        }
        
        ///<summary>
        /// コマンド終了前の終了処理.
        ///</summary>
        public virtual void Cleanup()
        {
        }
        
        ///<summary>
        /// コマンド実行時の実行内容.
        ///</summary>	
        public virtual void Exec()
        {
        }
        
        ///<summary>
        /// コマンド実行中のIsEnd判定.
        ///</summary>		
        public bool IsEnd()
        {
            return(isEnd);
        }

        /// int型パラメータ取得関数.
        public static int getIntParameter(object param)
        {
            int ret = 0;
            // Dispatches on the runtime type name, so param must not be null. A boxed value other
            // than string, uint or int fails the unboxing cast in the last branch.
            if (param.GetType().Name == "String")
            {
                ret = int.Parse((string) param);
            }
            else if (param.GetType().Name == "UInt32")
            {
                uint convParam = (uint) param;
                // In the default unchecked context, a uint above int.MaxValue wraps to a negative
                // number: 4294967295 becomes -1.
                ret = (int) convParam;
            }
            else
            {
                ret = (int) param;
            }
			
            return(ret);
        }

        /// float型パラメータ取得関数(参照版)
        public static float getFloatParameter(object param)
        {
            if (param.GetType().Name == "String")
            {
                return(float.Parse((string) param, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                // Anything that is not a string must be a byte array, or the cast throws
                // InvalidCastException.
                string str = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[]) param);
                return(float.Parse(str, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// float型パラメータ取得関数(実引数)
        public static float getFloatParameter(string param)
        {
            return(float.Parse(param, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Overloads are chosen by the argument's static type, so only an object-typed argument
        /// reaches the runtime type checks above.
        /// </summary>
        public static float getFloatParameter(ref byte[] param)
        {
            string str = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(param);
            return(float.Parse(str, System.Globalization.CultureInfo.InvariantCulture));
        }


        /// string型のパラメータ取得関数
        public static string getStringParameter(object param)
        {
            if (param.GetType().Name == "String")
            {
                return((string) param);
            }
            else
            {
                string str = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode((byte[]) param);
                return(str);
            }
        }

        public static string getStringParameter(string param)
        {
            return(param);
        }

        public static string getStringParameter(ref byte[] param)
        {
            string str = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(param);
            return(str);
        }
    }
}
