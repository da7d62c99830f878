/*
 * Persists across scene loads and plays a named voice file through MainSoundManager when
 * PlayVoiceTest is called.
 */
using UnityEngine;

using Valdezo.Scene;
using Valdezo.Utility;


namespace Valdezo.Debug
{
    public class PlayVoiceChecker : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
        }

        public void PlayVoiceTest(string voiceFileName)
        {
            MainSoundManager.Instance_.PlayVoice(voiceFileName);
        }
    }
}
