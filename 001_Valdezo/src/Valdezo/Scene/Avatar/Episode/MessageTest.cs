/*
 * Runs a small message test between an episode plate and a message plate. On Start, the episode
 * plate is set up in BEGIN mode and the message plate is hidden. When the episode plate reports
 * BEGIN through onCloseEpisodePlate, the plates swap visibility and one random message is shown.
 * Each OnNext callback from the message plate then shows another message, driven by the shared
 * counter setMessageTmpCount. Once the counter passes setMessageEndCount, the message plate is
 * hidden and the episode plate is set up again in END mode.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.Avatar.Episode
{
    //--- It is very simple temporary test. Inspectorからメッセージのテストをしたかったので・・・。
    public class MessageTest : MonoBehaviour
    {
        #region SerializeField
        [SerializeField] private EpisodePlate episodePlate;
        [SerializeField] private MessagePlate messagePlate;
        #endregion

        //--- メッセージの総数。
        [SerializeField] private int setMessageEndCount = 30;
        
        //--- メッセージ生成の一時カウンタ。
        private int setMessageTmpCount;

        //--- OK.
        private bool Valid()
        {
            if (episodePlate == null)
            {
                Valdezo.Debug.Log.Error("episodePlate is not set.");
                return false;
            }

            if (messagePlate == null)
            {
                Valdezo.Debug.Log.Error("messagePlate is not set.");
                return false;
            }

            return true;
        }
        
        //--- インスペクターで値が変更された時に呼ばれる。
        private void OnValidate()
        {
            // Validation runs only in the editor outside play mode. Its result is only logged;
            // nothing else depends on it.
            if (Application.isPlaying)
            {
                return;
            }

            // Inactive objects are skipped, so their unassigned fields do not log errors.
            if (!NGUITools.GetActive(this))  //アクティブかチェック。
            {
                return;
            }

            if (!Valid())
            {
                return;
            }
        }

        private void Start()
        {
            SetUp();
        }

        //--- エピソードプレートの開始ボタン専用。  
        private void SetUp()
        {
            // Only onCloseEpisodePlate is wired for BEGIN mode, and it is what starts the message
            // loop.
            episodePlate.SetUp(EpisodePlate.Mode.BEGIN, new EpisodePlateData(), onCloseEpisodePlate, null);
            messagePlate.SetUp(OnNext, OnSkip, OnMessageEnd);
            // The message plate stays hidden until the episode plate reports BEGIN.
            messagePlate.IsVisible = false;
        }


        private void onNextStoryEpisodePlate(EpisodePlate.Mode mode)
        {
            
        }

        //--- エピソードプレートの開始ボタンを押したらメッセージの表示。
        private void onCloseEpisodePlate(EpisodePlate.Mode mode)
        {
            // END mode also reaches this handler (it is passed again when the plate is set up in
            // END mode), but it is ignored here, so the message loop does not restart.
            if (mode == EpisodePlate.Mode.BEGIN)
            {
                episodePlate.IsVisible = false;
                messagePlate.IsVisible = true;
                SetMessage();
            }
        }

        //--- 次のメッセージに行く。
        private void OnNext()
        {
            SetMessage();
        }

        //--- 最後までメッセージをいったら。
        private void OnMessageEnd()
        {
        }

        private void OnSkip()
        {
        }

        //--- メッセージを作る。
        private void SetMessage()
        {
            // The check is strictly greater-than. With the default of 30, counts 0 through 30 each
            // produce a message, which is 31 messages. The 32nd call ends the run. The counter is
            // never reset.
            if (setMessageTmpCount > setMessageEndCount)  //最後までいったら。
            {
                messagePlate.IsVisible = false;
                // The plate is set up again in END mode. Neither callback restarts messages:
                // onNextStoryEpisodePlate is empty, and onCloseEpisodePlate acts only on BEGIN.
                episodePlate.SetUp(EpisodePlate.Mode.END, new EpisodePlateData(), onNextStoryEpisodePlate, onCloseEpisodePlate);
                return;
            }

            // The body is two random strings joined around one tag from GetRandomSpecialCharacter,
            // which may be empty.
            var message_data = new MessageData(GetNameRandom(), RandomString.GetRandomString(6, 40) + GetRandomSpecialCharacter() + RandomString.GetRandomString(6, 40));
            messagePlate.SetMessage(message_data);
            setMessageTmpCount ++;
        }
        
        //--- ランダムで特殊文字を作る。
        private string GetRandomSpecialCharacter()
        {
            string[] s = {string.Empty, "<last>", "<first>", "<full>", "<nick>", };  //特殊文字の種類。
            // The int overload of Random.Range excludes the upper bound, so each of the five
            // entries can be picked. The empty entry gives a message with no tag.
            return s[UnityEngine.Random.Range(0, s.Length)];
        }
        
        //--- ランダムでキャラクター名を作る(仮です)。
        private string GetNameRandom()
        {
            string[] s = {"椎名心実", "村上文緒", "クロエ・ルメール", "櫻井明音", };  //キャラクター名の種類。
            return s[UnityEngine.Random.Range(0, s.Length)];
        }
    }
}
