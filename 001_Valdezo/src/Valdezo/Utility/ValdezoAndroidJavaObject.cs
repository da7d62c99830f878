/*
 * Wraps a Java object so that a void Java method taking one int can be resolved once and then
 * called repeatedly by an integer key. LoadMethod_Void_Int looks up the JNI method ID for
 * signature "(I)V" and stores it under the name's string hash, which it returns. Call_Void takes
 * that key, converts its arguments to a JNI array, invokes the method and frees the array. Dispose
 * empties the cache before base disposal.
 */
using Valdezo.Debug;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Valdezo.Utility
{
    /// <summary>
    /// AndroidJavaObjectをラップしたクラス
    /// </summary>
    public class ValdezoAndroidJavaObject : AndroidJavaObject
    {
        private Dictionary<int, IntPtr> methodIdCache = new Dictionary<int, IntPtr>(); //!< メソッドハッシュ検索用ディクショナリ

        public ValdezoAndroidJavaObject(string className, params object[] args) : base(className, args){}

        /// <summary>
        /// メソッド呼び出し処理
        /// </summary>
        /// <returns>メソッド呼び出しのハッシュ値</returns>
        /// <param name="methodName">メソッド名</param>
        public int LoadMethod_Void_Int(string methodName)
        {
            int hash = methodName.GetHashCode();
            // Two names with the same GetHashCode value collide here, so the second is refused
            // with -1 rather than overwriting the first.
            if (methodIdCache.ContainsKey(hash)) // 作成済み
            {
                Log.Error("hash create error");
                return -1;
            }
            var methodID = AndroidJNIHelper.GetMethodID(m_jclass, methodName, "(I)V", false);
            methodIdCache.Add(hash, methodID);
            return hash;
        }

        /// <summary>
        /// メソッド呼び出し処理
        /// </summary>
        /// <param name="methodHash">メソッドハッシュ値</param>
        /// <param name="param">引数</param>
        public void Call_Void(int methodHash, params object[] param)
        {
            if (!methodIdCache.ContainsKey(methodHash))
            {
                Log.Error("call_void error");
                return;
            }
            var jniArgs = AndroidJNIHelper.CreateJNIArgArray(param);
            try
            {
                AndroidJNI.CallVoidMethod(m_jobject, methodIdCache[methodHash], jniArgs);
            }
            finally
            {
                // Runs even if the call throws, so the JNI argument array is always freed.
                AndroidJNIHelper.DeleteJNIArgArray(param, jniArgs);
            }
        }

        protected override void Dispose(bool disposing)
        {
            methodIdCache.Clear();
            base.Dispose(disposing);
        }
    }
}
