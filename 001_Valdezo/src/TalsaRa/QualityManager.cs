/*
 * Holds one quality level for the whole game, computed once on Awake for the IPHONE_5 device type
 * and read through QualityLevel. Only that device type is graded by the OS string; any other type
 * maps straight to HIGH.
 */
using System;
using UnityEngine;
using TalsaRa;

namespace TalsaRa
{
    public class QualityManager : MonoBehaviourExtendSingleton<QualityManager>
    {
        public Quality _executeLevel;

        protected override void OnAwake()
        {
            DontDestroyOnLoad(this.gameObject);
            SetQualityMaxDevice(QualityMaxDeviceType.IPHONE_5);
        }

        public static void SetQualityMaxDevice(QualityMaxDeviceType type)
        {
            Instance._executeLevel = GetQualityLevel(type);
        }

        public static Quality QualityLevel
        {
            get
            {
                return Instance._executeLevel;
            }
        }

        /// <summary>
        /// デバイスに合わせた要求上限の品質レベルを取得する
        /// </summary>
        /// <returns>対象デバイスにおける、Quality.LOWからQualityMaxまで。Qualityより高い値のことはない</returns>
        public static Quality GetQualityLevel(QualityMaxDeviceType type) 
        {
            if (type == QualityMaxDeviceType.IPHONE_5) 
            {
                return GetQualityLeveliPhone5();
            }

            return Quality.HIGH;
        }

        private static Quality GetQualityLeveliPhone5()
        {
            // OS の API レベルからqualityを返す
            string str = SystemInfo.operatingSystem;

            // Expects an operating-system string containing "API-" followed by two characters.
            // Without the marker, or with fewer than two characters after it, the result is HIGH.
            int idx = str.IndexOf("API-");
            if (idx < 0 || idx + 6 > str.Length)
            {
                return Quality.HIGH;
            }

            // For example, "API-23" parses to 23 and gives HIGH, 15 gives MEDIUM and 10 gives LOW.
            // If the two characters are not digits, int.Parse throws a FormatException.
            int versionNumber = int.Parse(str.Substring(idx + 4, 2));

            // バージョンによってグラフィック設定を変える
            if (versionNumber < 11)
            {
                return Quality.LOW;
            }

            if (versionNumber < 18)
            {
                return Quality.MEDIUM;
            }

            return Quality.HIGH;
        }
    }
}
