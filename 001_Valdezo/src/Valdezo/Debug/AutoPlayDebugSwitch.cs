/*
 * Debug toggle that switches the in-game prepare data's GameType_ between AutoPlay and NormalPlay
 * on each press and updates its sprite and label to match.
 */
using UnityEngine;

using Valdezo.Data;
using Valdezo.Scene.InGame;

namespace Valdezo.Debug
{
    public class AutoPlayDebugSwitch : MonoBehaviour
    {
        [SerializeField]
        private UILabel currentStatueLabel_;

        [SerializeField]
        private UISprite sprite_;

        private readonly string AutoPlayOFFStr = "AutoPlay OFF";
        private readonly string AutoPlayONStr = "AutoPlay ON";

        private readonly Color AutoPlayOFFColor = Color.black;
        private readonly Color AutoPlayONColor = Color.red;

        void Awake()
        {
            // Matches the button's look to whatever game type is already stored when the object
            // wakes.
            ChangeButtonInfo( DataManager.InGamePrepareData.GameType_ );
        }

        void OnPress( bool pressed )
        {
            // OnPress is called on both press and release; acting only on press keeps one tap to
            // one toggle.
            if ( !pressed )
            {
                return;
            }


            if ( DataManager.InGamePrepareData.GameType_ == GameType.AutoPlay )
            {
                DataManager.InGamePrepareData.GameType_ = GameType.NormalPlay;
                ChangeButtonInfo( GameType.NormalPlay );
                return;
            }
            DataManager.InGamePrepareData.GameType_ = GameType.AutoPlay;
            ChangeButtonInfo( GameType.AutoPlay );
            return;
        }

        private void ChangeButtonInfo(GameType gameType )
        {
            switch( gameType )
            {
                case GameType.AutoPlay:
                    sprite_.color = Color.white;
                    currentStatueLabel_.text = AutoPlayONStr;
                    currentStatueLabel_.color = AutoPlayONColor;
                    break;

                // Any type other than AutoPlay, including NormalPlay, shows the OFF look: a
                // half-transparent sprite and a black label.
                default:
                    sprite_.color = new Color( 1f, 1f, 1f, 0.5f );
                    currentStatueLabel_.text = AutoPlayOFFStr;
                    currentStatueLabel_.color = AutoPlayOFFColor;
                    break;
            }
        }



    }
}
