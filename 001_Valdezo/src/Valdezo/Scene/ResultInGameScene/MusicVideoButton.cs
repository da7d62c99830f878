using UnityEngine;
using Valdezo.Utility.MusicVideo;

namespace Valdezo.Scene.ResultInGameScene
{
    /// <summary>
    /// Music video button of a song row: hidden when the song has no video, locked until the video
    /// is released.
    /// </summary>
    public class MusicVideoButton : MonoBehaviour
    {
        [SerializeField]
        private UIButton button_ = null;

        [SerializeField]
        private GameObject lockObject_ = null;

        public UIButton Button_ { get { return button_; } }

        public void SetReleaseState(MusicVideoUtility.ReleaseState state)
        {
            gameObject.SetActive(state != MusicVideoUtility.ReleaseState.None);
            button_.isEnabled = state == MusicVideoUtility.ReleaseState.Release;
            lockObject_.SetActive(state == MusicVideoUtility.ReleaseState.Unreleased);
        }
    }
}
