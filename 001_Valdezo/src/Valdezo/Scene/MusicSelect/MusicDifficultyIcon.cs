/*
 * Difficulty badge made of a frame sprite, a face sprite and a localized label. Setting BaseDepth
 * or MyDifficulty redraws only the part that changed, and only when the value actually differs.
 * Reflesh redraws both parts. In the editor, OnValidate calls Reflesh while not playing and while
 * the object is active, so inspector edits show up immediately. Sprite and label keys are built
 * from fixed prefixes plus the difficulty name.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.MusicSelect
{
    public class MusicDifficultyIcon : MonoBehaviour
    {
        private static readonly string FACE_ICON_NAME_BASE = "sprite/PlayMusic_FaceIcon_";
        private static readonly string LABEL_NAME_BASE = "Difficulty_";
        /// <summary>
        /// Only Expert shifts the face sprite 14 units on x; every other difficulty resets x to 0.
        /// </summary>
        private static readonly int EXPERT_FACE_OFFSET = 14;

        [SerializeField]
        private UISprite frameSprite_;
        [SerializeField]
        private UILabel difficultyLabel_;
        [SerializeField]
        private UISprite difficultySprite_;

        [SerializeField]
        private int baseDepth_ = 0;
        public int BaseDepth
        {
            set
            {
                // Assigning the current value does nothing, so call Reflesh to force a redraw.
                if (baseDepth_ != value)
                {                    
                    baseDepth_ = value;
                    ChangeDepth();
                }
            }
            get
            {
                return baseDepth_;
            }
        }
        [SerializeField]
        private Difficulty myDifficulty_ = Difficulty.Easy;
        public Difficulty MyDifficulty
        {
            set
            {
                // Same guard as BaseDepth: ChangeImage runs only on an actual change.
                if (myDifficulty_ != value)
                {                    
                    myDifficulty_ = value;
                    ChangeImage();
                }
            }
            get
            {
                return myDifficulty_;
            }
        }

        private bool Valid()
        {
            // Returns true unconditionally, so the OnValidate gate depends only on play state and
            // active state.
            return true;
        }

        private void OnValidate()
        {
            // Runs only in the editor outside play mode, and only while the object is active.
            if (Application.isPlaying == false && NGUITools.GetActive(this))
            {
                if (Valid())
                {
                    Reflesh();
                }
            }
        }

        public void Reflesh()
        {
            ChangeDepth();
            ChangeImage();
        }

        /// <summary>
        /// 深度設定
        /// </summary>
        private void ChangeDepth()
        {
            frameSprite_.depth = baseDepth_;
            // The face sprite and label sit one above the frame. For example, a base of 5 gives
            // the frame depth 5 and the sprite and label depth 6.
            difficultySprite_.depth = baseDepth_ + 1;
            difficultyLabel_.depth = baseDepth_ + 1;
        }

        /// <summary>
        /// 難易度に応じて画像を変更する
        /// </summary>
        private void ChangeImage()
        {
            string spriteName = FACE_ICON_NAME_BASE;
            string labelName = LABEL_NAME_BASE;
            int offset = 0;


            // A difficulty other than these four leaves the bare prefixes as sprite and label
            // keys, with offset 0.
            if (myDifficulty_ == Utility.Difficulty.Easy)
            {
                spriteName += "Easy";
                labelName += "Easy";
            }
            else if (myDifficulty_ == Utility.Difficulty.Normal)
            {
                spriteName += "Normal";
                labelName += "Normal";
            }
            else if (myDifficulty_ == Utility.Difficulty.Hard)
            {
                spriteName += "Hard";
                labelName += "Hard";
            }
            else if (myDifficulty_ == Utility.Difficulty.Expert)
            {
                spriteName += "Expert";
                labelName += "Expert";
                offset = EXPERT_FACE_OFFSET;
            }

            difficultySprite_.spriteName = spriteName;
            // Only x changes; y and z keep their current values.
            difficultySprite_.transform.localPosition = new Vector3(offset, difficultySprite_.transform.localPosition.y, difficultySprite_.transform.localPosition.z);
            // Resizes the sprite to its native pixel size, because the four faces may differ in
            // size.
            difficultySprite_.MakePixelPerfect();
            difficultyLabel_.text = Localization.Get(labelName);
        }
    }
}
