/*
 * Runs an avatar's idle cycle for the screen given by a WaitType. A main wait script is replayed,
 * and after a random number of its completions (1 to 5) one random extra wait script plays once
 * before the main script resumes. WaitModeStart enables the component, resets the shared flags and
 * counter, rolls the target count and picks the script pack for the type. Update then decides each
 * frame what, if anything, to request, and the end callbacks of the played scripts update the
 * flags and the completion counter. WaitModeStop disables the component and clears that state, so
 * WaitModeStart must be called again to resume.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Avatar
{
    /// <summary>
    /// アバターの待機モーションを管理するクラス.
    /// </summary>
    public class AvatarWaitMotionManager : MonoBehaviour
    {
        /// <summary>
        /// Script IDs for one screen. A MainWaitScriptId of 0 means no main motion is played, and
        /// an empty WaitScriptIds means no extra motion is ever picked.
        /// </summary>
        private class WaitScriptPack
        {
            public WaitScriptPack(int mainWaitScriptId, int[] waitScriptIds, bool isMainRoopMotion = false)
            {
                MainWaitScriptId = mainWaitScriptId;
                WaitScriptIds = waitScriptIds;
                IsMainRoopMotion = isMainRoopMotion;
            }

            public int MainWaitScriptId { get; private set; }       //! メインの待機モーションのScriptID
            public int[] WaitScriptIds { get; private set; }        //! ランダムで再生する待機モーションのScriptID群
            /// <summary>
            /// When true, WaitMotionEnd leaves the main-motion flag set after the main script ends,
            /// so Update does not request the main script again.
            /// </summary>
            public bool IsMainRoopMotion { get; private set; }      //! 待機モーションを繰り返して再生するかどうか.
        }

        /// <summary>
        /// 待機モーションの読み込み場所の種類.
        /// </summary>
        public enum WaitType
        {
            INVALID = 0,
            Home,                       //! ホーム画面の待機モーション.
            AvatarDetail,               //! アバター詳細の待機モーション.
            AvatarDressUp,              //! アバターきせかえ.
            Costume,                    //! 衣装確認.
            AvatarEpisodeList,          //! 読みもの一覧画面.
            AvatarVoiceList,            //! ボイス一覧画面.
            FormUnitChangeCostume,      //! 着せ替え確認.
            Profile,                    //! プロフィール表示画面.
            AvatarSecret,               //! シークレット読みもの確認画面.
        }

        /// <summary>
        /// Maps each screen type to its script pack. INVALID has no entry, so starting with it
        /// leaves the pack null and nothing plays. The entries with the loop flag have no extra
        /// motions and only ever play their main script.
        /// </summary>
        private static readonly Dictionary<WaitType, WaitScriptPack> waitScriptPackList = new Dictionary<WaitType, WaitScriptPack>()
        {
            { WaitType.Home,                       new WaitScriptPack(AvatarBehaviourConst.Script_79, new int[]{ AvatarBehaviourConst.Script_80, AvatarBehaviourConst.Script_81, AvatarBehaviourConst.Script_82, AvatarBehaviourConst.Script_83, AvatarBehaviourConst.Script_84, AvatarBehaviourConst.Script_85, AvatarBehaviourConst.Script_86, AvatarBehaviourConst.Script_87 }) },
            { WaitType.AvatarDetail,               new WaitScriptPack(AvatarBehaviourConst.Script_96, new int[]{ AvatarBehaviourConst.Script_97, AvatarBehaviourConst.Script_98, AvatarBehaviourConst.Script_99, AvatarBehaviourConst.Script_100, AvatarBehaviourConst.Script_101, AvatarBehaviourConst.Script_102, AvatarBehaviourConst.Script_103, AvatarBehaviourConst.Script_104 }) },
            { WaitType.AvatarDressUp,              new WaitScriptPack(AvatarBehaviourConst.Script_259, new int[]{ AvatarBehaviourConst.Script_202, AvatarBehaviourConst.Script_203, AvatarBehaviourConst.Script_204 }) },
            { WaitType.Costume,                    new WaitScriptPack(AvatarBehaviourConst.Script_259, new int[]{ AvatarBehaviourConst.Script_260, AvatarBehaviourConst.Script_261, AvatarBehaviourConst.Script_262, AvatarBehaviourConst.Script_263 }) },
            { WaitType.AvatarEpisodeList,          new WaitScriptPack(AvatarBehaviourConst.Script_199, new int[]{}, true) },
            { WaitType.AvatarVoiceList,            new WaitScriptPack(AvatarBehaviourConst.Script_198, new int[]{}, true) },
            { WaitType.FormUnitChangeCostume,      new WaitScriptPack(AvatarBehaviourConst.Script_224, new int[]{}, true) },
            { WaitType.Profile,                    new WaitScriptPack(AvatarBehaviourConst.Script_221, new int[]{}, true) },
            { WaitType.AvatarSecret,               new WaitScriptPack(AvatarBehaviourConst.Script_199, new int[]{}, true) },
        };

        /// <summary>
        /// Inclusive bounds for the number of main-script completions before an extra motion.
        /// CalcRandomNextMotionCount adds 1 to the max because the integer Random.Range excludes
        /// its upper bound.
        /// </summary>
        private int WaitRandomMinMotionCount = 1;       //! 待機モーションしだすまでの最低回数.
        private int WaitRandomMaxMotionCount = 5;       //! 待機モーションしだすまでの最大回数.

        private WaitType waitType;                              //! 現在動作中の待機モーションの読み込み場所の種類.
        private WaitScriptPack targetWaitScriptPack = null;     //! 現在動作中の待機モーション.

        //実際に待機モーションしてるかどうかを判定する用のフラグ.
        private bool isMotionEndWaiting = false;        //! 待機モーションしてるかどうかを判定する用のフラグ.
        /// <summary>
        /// isMotionEndWaiting is set while an extra motion waits for its end callback.
        /// isPlayMainWaitMotion is set from the request of the main script until it ends, or stays
        /// set for looping packs. Only Initialize, the execute methods and WaitMotionEnd change
        /// them.
        /// </summary>
        private bool isPlayMainWaitMotion = false;      //! メイン待機状態モーションしているかどうか判定する用のフラグ.

        /// <summary>
        /// Target and progress, both counted in completed main scripts. WaitMotionEndMain raises
        /// the progress, and Update resets it to 0 once it reaches the target.
        /// </summary>
        private float WaitMotionCount;          //! 待機モーションしだすまでの回数.
        private float WaitMotionCountTmp;       //! 現在の待機モーションのカウント.

        /// <summary>
        /// 待機モーションが有効になっているかどうか.
        /// 注意.
        /// 待機モーションはアバターの制御であり、MonoBehaviourのenabled state変数の状態とは無関係なので注意.
        /// このIsWaitEnableで判断すること.
        /// </summary>
        public bool IsWaitEnable { get; private set; }      

        /// <summary>
        /// アバターが待機アニメーション中かどうか.
        /// </summary>
        public bool IsWaitAnimating
        {
            get
            {
                return isMotionEndWaiting || isPlayMainWaitMotion;
            }
        }

        /// <summary>
        /// Nothing is requested while an extra motion is pending, while a scenario is playing, or
        /// while the avatar plays some other motion. Otherwise an extra motion is chosen once the
        /// counter reaches its target; if it has not, the main script is requested when it is not
        /// flagged as playing.
        /// </summary>
        private void Update()
        {
            if(IsWaitEnable) //注意:MonoBehaviourのenabledステートとは無関係なのでこのIsWaitEnableを見ること.
            {
                //注意:一度開始したモーションは強制的に再生が完了するまで再生するため常にUpdateは回る.

                //現在待機モーションしてたらスルー.
                if (isMotionEndWaiting)
                {
                    return;
                }

                //シナリオ再生中の場合はスルー
                if(CommonUIManager.Instance_.AvatarManager_.IsPlayingAvatarBehaviourPlayManager())
                {
                    return;
                }

                //再生中であればスルー.
                if (isPlayMainWaitMotion == false && CommonUIManager.Instance_.AvatarManager_.IsAvatarPlayMotion())
                {
                    return;
                }

                // Example: with WaitMotionCount 3, the main script ends three times and the
                // counter goes 1, 2, 3. On the next frame the counter resets to 0 and one extra
                // motion plays. When that ends, the main flag is clear and the main script is
                // requested again.
                if (WaitMotionCountTmp >= WaitMotionCount)
                {
                    WaitMotionCountTmp = 0;
                    WaitMotionExecute();
                }
                //定期的ななって待機モーションが再生できない場合があるためReplayしてみる
                else if (isPlayMainWaitMotion == false && targetWaitScriptPack != null && targetWaitScriptPack.MainWaitScriptId != 0) 
                {
                    WaitMainMotionExecute();
                }
            }
        }

        /// <summary>
        /// Clears both flags, the counter and the pack, but not WaitMotionCount or waitType.
        /// WaitModeStart sets those afresh.
        /// </summary>
        private void Initialize()
        {
            //実際に待機モーションしてるかどうかを判定する用のフラグ.
            isMotionEndWaiting = false; //!< 待機モーションしてるかどうかを判定する用のフラグ.
            isPlayMainWaitMotion = false; //!< メイン待機状態モーションしているかどうか判定する用のフラグ.

            WaitMotionCountTmp = 0;
            targetWaitScriptPack = null;
        }

        /// <summary>
        /// 現在のWaitTypeを取得.
        /// </summary>
        /// <returns></returns>
        public WaitType GetWaitType()
        {
            return waitType;
        }

        /// <summary>
        /// WaitTypeから対応する待機モーションデータを取得
        /// </summary>
        /// <param name="targetWaitType"></param>
        /// <returns></returns>
        private WaitScriptPack GetWaitScriptPack(WaitType targetWaitType)
        {
            // Returns null for any type with no entry, which makes both execute methods and
            // WaitMotionEnd return early.
            if(waitScriptPackList.ContainsKey(targetWaitType))
            {
                return waitScriptPackList[targetWaitType];
            }

            return null;
        }

        /// <summary>
        /// アバター待機状態開始.
        /// </summary>
        public void WaitModeStart(WaitType waitType)
        {
            enabled = true; //注意:ここでMonoBehaviourのenabledフラグONにしないとUpdateが回らない.
                            //他の画面でもこのコンポーネントがONになってしまって回る可能性あるけどたぶん大丈夫だろう.
                            
            //初期化.
            Initialize();

            // IsWaitEnable, not the component's enabled flag, gates Update's logic. Both are set
            // together here and cleared together in WaitModeStop.
            IsWaitEnable = true;

            //初回の待機モーションまでのカウントの乱数生成.
            CalcRandomNextMotionCount();

            //現在の待機タイプの保存.
            this.waitType = waitType;

            //現在の待機タイプから対応する待機モーションスクリプト群を入手しておく.
            targetWaitScriptPack = GetWaitScriptPack(waitType);
        }

        /// <summary>
        /// アバター待機状態終了.
        /// </summary>
        public void WaitModeStop()
        {
            enabled = false; //注意:ここでMonoBehaviourのenabledフラグOFFにしないと他の画面でもこのコンポーネントがONになってしまっている.

            // Initialize then nulls the pack, so an end callback from a script still playing finds
            // it null in WaitMotionEnd and leaves the flags cleared.
            IsWaitEnable = false;

            //初期化.
            Initialize();
        }

        /// <summary>
        /// 次の待機モーション開始までの回数を乱数によって算出.
        /// </summary>
        private void CalcRandomNextMotionCount()
        {
            // Example: Random.Range(1, 6) yields 1 to 5, and the int result is stored in a float.
            WaitMotionCount = UnityEngine.Random.Range(WaitRandomMinMotionCount, WaitRandomMaxMotionCount + 1);
        }

        /// <summary>
        /// 待機モーションするかどうか. ここで待機モーショするかしないかをランダムで決めているわけではない
        /// </summary>
        private void WaitMotionExecute()
        {
            if (targetWaitScriptPack == null)
            {
                return;
            }

            // Looping packs have no extra motions and stop here, after Update has already reset
            // the counter to 0.
            if (targetWaitScriptPack.WaitScriptIds == null ||
                targetWaitScriptPack.WaitScriptIds.Length <= 0)
            {
                return;
            }

            int scriptID = GetRandomeOne(targetWaitScriptPack.WaitScriptIds);

            var manager = EventScript.EventManager2.Instance;
            int showAvatarIdx = manager.ShowAvatarIndex;
            // The script runs for the avatar index currently shown by EventManager2. Its end is
            // routed to WaitMotionEndOther, which does not count toward the next extra motion.
            var playData = new AvatarBehaviourPlayData(scriptID, showAvatarIdx);
            playData.playEndCallBack = WaitMotionEndOther;

            isMotionEndWaiting = true;
            isPlayMainWaitMotion = false;//絶対メインではない.
                                         
            Valdezo.Scene.GameManager.Instance_.PlayScript(playData);

            // Rerolled after each extra motion, so the gap before the next one varies.
            CalcRandomNextMotionCount();
        }

        /// <summary>
        /// メインの待機状態モーションを実行する.
        /// </summary>
        private void WaitMainMotionExecute()
        {
            if (targetWaitScriptPack == null)
            {
                return;
            }

            var scriptId = targetWaitScriptPack.MainWaitScriptId;
            if (scriptId == 0)
            {
                return;
            }

            var manager = EventScript.EventManager2.Instance;

            int showAvatarIdx = manager.ShowAvatarIndex;
            var playData = new AvatarBehaviourPlayData(scriptId, showAvatarIdx);
            // Its end goes to WaitMotionEndMain, which counts one completion.
            playData.playEndCallBack = WaitMotionEndMain;

            isMotionEndWaiting = false;//絶対特殊な待機モーションではない.絶対メイン.
            isPlayMainWaitMotion = true;

            Valdezo.Scene.GameManager.Instance_.PlayScript(playData);
        }

        /// <summary>
        /// メインの待機モーション終了.
        /// </summary>
        private void WaitMotionEndMain()
        {
            // The increment comes before WaitMotionEnd's null-pack check, so it also runs when the
            // pack has been cleared.
            WaitMotionCountTmp++; //メインの場合カウントアップ.

            WaitMotionEnd();
        }

        /// <summary>
        /// サブの待機モーション終了.
        /// </summary>
        private void WaitMotionEndOther()
        {
            WaitMotionEnd();
        }

        private void WaitMotionEnd()
        {
            if (targetWaitScriptPack == null)
            {
                return;
            }

            isMotionEndWaiting = false;

            // For looping packs the main flag stays set, so Update neither replays the main script
            // nor applies the avatar-busy check.
            if (targetWaitScriptPack.IsMainRoopMotion)
            {

            }
            else
            {
                isPlayMainWaitMotion = false;
            }
        }

        private void IdleMotion()
        {
        }

        private int GetRandomeOne(int[] array)
        {
            // Logs and returns 0 on an empty array; WaitMotionExecute checks the length before
            // calling. Random.Range(0, Length) gives an index from 0 to Length-1, each equally
            // likely.
            if (array.Length <= 0)
            {
                Debug.Log.Error("array.Length <= 0");
                return 0;
            }

            return array[UnityEngine.Random.Range(0, array.Length)];
        }
    }

}//! Valdezo.Avatar
