/*
 * Routes messages through a singleton that adds a timestamp header before handing them to
 * Debug.Log. While the component is enabled, it also listens to Application.logMessageReceived,
 * and HandleLog formats each entry it receives.
 */
using System;
using System.Text;
using System.Linq;
using UnityEngine;
using Valdezo.Utility;

namespace TalsaRa
{
    public class SimpleLogger : MonoBehaviourSingleton<SimpleLogger>
    {
        public void OnEnable ()
        {
            Application.logMessageReceived += HandleLog;
        }
        
        public void OnDisable ()
        {
            Application.logMessageReceived -= HandleLog;
        }

        void HandleLog (string logString, string stackTrace, LogType type)
        {
            
            var log = System.DateTime.UtcNow.ToString("HH:mm:ss") + " " + type.ToString () + " :\t" + logString;
            // Any type other than plain Log, such as Warning, Error, Assert or Exception, gets its
            // stack trace added as an indented block.
            if (type != LogType.Log) {
                //従来 スタックトレースの表示を追加
                log = log + "\n\tstackTrace :\n" + stackTrace;
            }
            
        }

        private void _Log(object message)
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("=== ").Append(TimeUtility.ConvertUnixToJST(TimeUtility.GetLocalUnix()).ToString()).Append(" ===").AppendLine();
            stb.Append(message);
            Debug.Log(stb.ToString());
            
        }
        public static void Log(object message)
        {
            Instance._Log(message);
        }
    }
}
