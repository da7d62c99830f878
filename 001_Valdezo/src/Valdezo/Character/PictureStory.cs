/*
 * Drives a pool of six serialized character widgets for a picture-story sequence. Each
 * (characterId, characosId) pair is mapped to a widget on first use. When all six are taken, the
 * least recently used hidden widget is recycled. Every per-character command resolves its widget
 * through GetCharacter, which loads the character on a miss. SequenceStart records how many steps
 * a sequence expects; fade, move, scale and angle commands call SequenceStep when they finish.
 * SequenceStep fires the motion-complete callback once that count is reached. Initialize empties
 * the map and marks every widget free, and RevertInitPosition and SetVisible park widgets at the
 * initial position with the default depth.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Character
{
    /// <summary>
    /// ピクチャーストーリー
    /// </summary>
    /// シーンにおいているキャラクタ(universalCharacter[])を制御する
    /// キャラクタは一人の場合もある
    /// キャラクタをDictionaryで管理、characterId, characosIdで個別に制御できる
    /// シーケンスコール用のコールバック(motionComplete)を用意している
    ///   動作完了にコールされる
    public class PictureStory : MonoBehaviour
    {
        /// <summary>
        /// Wraps one widget with a visibility flag and a use stamp. All containers draw their
        /// stamps from one shared counter, so comparing LastUseCount across containers orders them
        /// by most recent use.
        /// </summary>
        private class PictureContainer
        {
            public bool isVisible { get; private set; }
            public int LastUseCount { get; private set; }
            private UniversalCharacter Picture;
            /// <summary>
            /// Shared by every container and never reset in this class, including by Initialize.
            /// </summary>
            private static int count = 0;

            public PictureContainer(UniversalCharacter picture)
            {
                this.UseCountUp();
                this.Picture = picture;
            }

            /// <summary>
            /// Passing false reads the widget without refreshing its stamp; eviction and the bulk
            /// loops do this so they don't disturb the use order.
            /// </summary>
            public UniversalCharacter GetPicture(bool isUse = true)
            {
                if (isUse) { this.UseCountUp(); }
                return this.Picture;
            }

            private void UseCountUp()
            {
                count++;
                this.LastUseCount = count;
            }

            /// <summary>
            /// Drops the stamp to 1, the lowest value the counter hands out, so this container
            /// becomes the first choice for eviction.
            /// </summary>
            public void ReadyDestory()
            {
                this.LastUseCount = 1;
            }

            public void SetVisible(bool isVisible)
            {
                this.isVisible = isVisible;
            }
        }


        /// 初期座標はすべて共通
        private static readonly Vector3 INIT_POSITION = new Vector3(0, 3000, 0);

        //最大のキャラクタ数
        private const int MAX_PICTURE_COUNT = 6;
        /// <summary>
        /// Depth restored by RevertInitPosition and when a character is hidden.
        /// </summary>
        private static readonly int DEFAULT_DEPTH = 3;
        /// <summary>
        /// Packs the two ids into one dictionary key as characterId * 10000 + characosId; decoding
        /// in SetVisibleAll only round-trips while characosId stays between 0 and 9999.
        /// </summary>
        private static readonly int CREATE_NUM_CHARA = 10000;

        /// <summary>
        /// Only checked for presence by Valid.
        /// </summary>
        [SerializeField]
        [Header("キャラクタの親widget")]
        private UIWidget characterContainer;

        /// <summary>
        /// Must contain exactly MAX_PICTURE_COUNT non-null widgets (see Valid); this is the pool
        /// GetCharacter draws from.
        /// </summary>
        [Header("キャラクタtexture配列")]
        [SerializeField]
        private List<UniversalCharacter> characterTextureList;

        //シーケンス中のキャラクタを管理するDictionary
        private Dictionary<int, PictureContainer> pictureDict = new Dictionary<int, PictureContainer>();

        public delegate void AllLoadCompleteCallbackDelegate();

        //コールバック用の関数型
        public delegate void MotionCompleteCallbackDelegate(int SequenceId);

        /// <summary>
        /// LoadCallBack invokes this at most once and then clears it.
        /// </summary>
        private AllLoadCompleteCallbackDelegate allLoadCompleteCallback;

        //シーケンスのカウンター
        private int StepCount;
        /// <summary>
        /// Counts steps completed in the current sequence; SequenceStart resets it, and
        /// SequenceStep compares it with StepCount.
        /// </summary>
        private int StepCountTmp;

        //コールバック用の関数ポインタ
        private MotionCompleteCallbackDelegate motionCompleteCallback;

        //シーケンスのid
        private int SequenceId = -1;

        //表示の管理
        private bool visible = true;

        /// <summary>
        /// Returns the serialized list itself, so changes made through it affect the pool.
        /// </summary>
        public List<UniversalCharacter> GetCharacterTextureList() { return this.characterTextureList; }

        /// <summary>
        /// visible
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            // Also activates or deactivates the whole GameObject.
            set { this.visible = value; gameObject.SetActive(visible); }
        }

        /// <summary>
        /// Logs the first problem found and returns false.
        /// </summary>
        private bool Valid()
        {
            if (characterContainer == null)
            {
                Valdezo.Debug.Log.Error("characterContainer is not set.");
                return false;
            }

            if (characterTextureList.Count != MAX_PICTURE_COUNT)
            {
                Valdezo.Debug.Log.Error("characterTextureList length is not valid.");
                return false;
            }

            foreach (var item in characterTextureList)
            {
                if (item == null)
                {
                    Valdezo.Debug.Log.Error("characterTextureList contain null object.");
                    return false;
                }
            }

            return true;
        }

        // inspectorから変数が値を変更された時に呼ばれる
        private void OnValidate()
        {
            // Validation runs only in edit mode and only while the object is active.
            if (Application.isPlaying) return;
            if (!NGUITools.GetActive(this)) return;
            this.Valid();
        }

        private int GetCharacterKey(int characterId, int characosId)
        {
            // For example, characterId 12 with characosId 3 gives 120003.
            return characterId * CREATE_NUM_CHARA + characosId;
        }

        public UniversalCharacter GetUniversalCharacter(int characterId, int characosId)
        {
            return GetCharacter(characterId, characosId);
        }

        /// <summary>
        /// Returns null for a pair that was never used or whose widget was taken by eviction or
        /// cleared by Initialize.
        /// </summary>
        private PictureContainer GetPictureContainer(int characterId, int characosId)
        {
            if (pictureDict.ContainsKey(GetCharacterKey(characterId, characosId)))
            {
                return pictureDict[GetCharacterKey(characterId, characosId)];
            }
            return null;
        }
        
        /// <summary>
        /// A hit refreshes the container's stamp. On a miss, a widget is picked from the pool.
        /// While fewer than six are mapped, it is the first one with a non-positive
        /// targetCharacterId. When the pool is full, it is the hidden container with the lowest
        /// stamp, or the lowest overall if none is hidden. That widget is then reloaded for the new
        /// pair and registered under its key.
        /// </summary>
        private UniversalCharacter GetCharacter(int characterId, int characosId)
        {
            PictureContainer container = GetPictureContainer(characterId, characosId);
            if (container != null)
            {
                return container.GetPicture();
            }

            #region PictureContainerがNullのとき

            UniversalCharacter target = null;

            if (pictureDict.Count == MAX_PICTURE_COUNT)
            {
                int key = -1;
                // Starting bound above any stamp the counter realistically reaches, so the first
                // eligible container always replaces it.
                int lastUseCount = 99999999;
                foreach (var item in pictureDict)
                {
                    //表示してるものは破棄対象外
                    if (item.Value.isVisible) { continue; }
                    //使い終わったキャラクタの中で一番古いキャラクタを探す
                    if (item.Value.LastUseCount < lastUseCount)
                    {
                        lastUseCount = item.Value.LastUseCount;
                        target = item.Value.GetPicture(false);
                        key = item.Key;
                    }
                }

                // Reached only when every container is visible; the least recently used one is
                // then evicted even though it is on screen.
                if (key == -1)
                {
                    Valdezo.Debug.Log.Error("visible == false object is nothing...");
                    lastUseCount = 99999999;
                    foreach (var item in pictureDict)
                    {
                        //使い終わったキャラクタの中で一番古いキャラクタを探す
                        if (item.Value.LastUseCount < lastUseCount)
                        {
                            lastUseCount = item.Value.LastUseCount;
                            target = item.Value.GetPicture(false);
                            key = item.Key;
                        }
                    }
                }

                // The old mapping is removed so the widget can be re-registered under the new pair
                // below.
                if (key > 0)
                {
                    this.pictureDict.Remove(key);
                }
                else
                {
                    Valdezo.Debug.Log.Error("Not find picture...");
                }
            }
            else
            {
                // Initialize sets every widget's targetCharacterId to -1, so those count as free
                // here.
                foreach (var item in this.characterTextureList)
                {
                    //すでにロード済み、表示しているかどうか
                    if (item.targetCharacterId > 0) { continue; }
                    target = item;
                    break;
                }
            }

            #endregion

            if (target == null)
            {
                Valdezo.Debug.Log.Error("characterId is not set up, OR , And over the number of characterTextureList which has been prepared.");
                return null;
            }

            // The widget stays inactive until LoadCharacter's completion callback re-enables it.
            target.cachedGameObject.SetActive(false);
            target.IsMixMode = true;
            target.LoadCharacter(characterId, characosId,
            () =>
            {
                target.cachedGameObject.SetActive(true);
            });

            // The new container's constructor gives it a fresh stamp, marking it as the most
            // recently used.
            this.pictureDict.Add(GetCharacterKey(characterId, characosId), new PictureContainer(target));
            return target;
        }

        //ピクチャーストーリーの初期化
        public void Initialize()
        {
            // Clearing the map without resetting the shared stamp counter is harmless, because
            // stamps are only compared with each other.
            this.pictureDict.Clear();
            foreach (UniversalCharacter item in this.characterTextureList)
            {
                item.targetCharacterId = -1;
            }
        }

        private void LoadCallBack()
        {
            if (allLoadCompleteCallback != null)
            {
                // The callback is cleared after it runs, so it fires at most once per assignment.
                allLoadCompleteCallback();
                allLoadCompleteCallback = null;
            }
        }

        //シーケンススタート
        public void SequenceStart(int sequenceId, int stepCount, MotionCompleteCallbackDelegate motionCompleteCallback)
        {
            // For example, stepCount 3 fires the callback on the third SequenceStep. A stepCount
            // of 0 or less fires it on the first step.
            this.motionCompleteCallback = motionCompleteCallback;
            this.StepCountTmp = 0;
            this.SequenceId = sequenceId;
            this.StepCount = stepCount;
        }

        //シーケンスステップ進行
        private void SequenceStep()
        {
            this.StepCountTmp++;
            //シーケンスの制動数と現在保有カウンターが同数になった時 > モーションが終了したと判断する
            if (this.StepCountTmp >= this.StepCount)
            {
                //コールバックが存在するなら実行
                if (motionCompleteCallback != null)
                {
                    this.motionCompleteCallback(SequenceId);
                }
                // Cleared after firing, so later steps do nothing until the next SequenceStart.
                this.motionCompleteCallback = null;
            }
        }

        //位置を初期地に戻す
        public void RevertInitPosition()
        {
            //タイムアウト等考慮してSetActiveする前にアニメを強制終了
            TweenCompleteAll();

            foreach (KeyValuePair<int, PictureContainer> item in pictureDict)
            {
                // Read without refreshing the stamp, so resetting positions does not change
                // eviction order.
                UniversalCharacter universalCharacter = item.Value.GetPicture(false);
                
                //スケールも初期値に戻してしあげいく
                universalCharacter.cachedTransform.localScale = Vector3.one;

                //ちらつくので位置情報を先にセットしてから描画する
                universalCharacter.cachedTransform.localPosition = INIT_POSITION;

                //オブジェクトの角度を初期化
                universalCharacter.cachedTransform.eulerAngles = Vector3.zero;

                //デプスを初期値に
                SetDepth(universalCharacter, DEFAULT_DEPTH);
            }
        }

        public void SetVisibleAll(bool isVisible)
        {
            foreach (KeyValuePair<int, PictureContainer> item in pictureDict)
            {
                // Integer division and remainder reverse the key packing, e.g. 120003 gives 12 and
                // 3. SetVisible changes only the container and not the dictionary, so this
                // enumeration stays valid.
                int characterId = Mathf.FloorToInt(item.Key / CREATE_NUM_CHARA);
                int characosId = item.Key % CREATE_NUM_CHARA;
                SetVisible(characterId, characosId, isVisible);
            }
        }

        //TweenをFinishする
        public void TweenCompleteAll()
        {
            foreach (KeyValuePair<int, PictureContainer> item in pictureDict)
            {
                // Stamps are left untouched, so completing every tween does not change eviction
                // order.
                item.Value.GetPicture(false).TweenAllComplete();
            }
        }

        //characterIdで指定したキャラクタのTweenComplete
        public void TweenComplete(int characterId, int characosId)
        {
            // Going through GetCharacter means an unmapped pair is first loaded into a widget.
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                target.TweenAllComplete();
            }
        }

        //キャラクタの表示、非表示メソッド
        public void SetVisible(int characterId, int characosId, bool isVisible)
        {
            // Hiding also drops the stamp so this widget is evicted first, and parks it at
            // INIT_POSITION with the default depth. Showing only sets the flag.
            PictureContainer container = this.GetPictureContainer(characterId, characosId);
            if (container != null)
            {
                if (!isVisible)
                {
                    container.ReadyDestory();
                    UniversalCharacter picture = container.GetPicture(false);
                    picture.cachedTransform.localPosition = INIT_POSITION;
                    this.SetDepth(picture, DEFAULT_DEPTH);
                }
                container.SetVisible(isVisible);
            }
        }

        //characterIdで指定したキャラクタのフェードイン
        public void FadeIn(int characterId, int characosId)
        {
            // GetCharacter runs first, so the container exists when it is looked up. Marking it
            // visible before the fade keeps the first eviction pass from choosing it.
            UniversalCharacter target = GetCharacter(characterId, characosId);
            PictureContainer container = GetPictureContainer(characterId, characosId);
            container.SetVisible(true);
            if (target != null)
            {
                target.FadeIn(
                                () => { SequenceStep(); });
            }
        }

        //characterIdで指定したキャラクタのフェードアウト
        public void FadeOut(int characterId, int characosId)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            PictureContainer container = GetPictureContainer(characterId, characosId);
            if (target != null)
            {
                target.FadeOut(
                                () =>
                                {
                                    // The container is looked up again because the pair may have
                                    // been evicted during the fade; in that case no step is
                                    // counted.
                                    PictureContainer c = GetPictureContainer(characterId, characosId);
                                    if (c != null)
                                    {
                                        c.SetVisible(false);
                                        c.ReadyDestory();
                                        SequenceStep();
                                    }
                                });
            }
        }

        //キャラクタを指定の座標に移動
        public void Move(int characterId, int characosId, Vector3 point)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                target.cachedTransform.localPosition = point;
            }
            // The step is counted at once, even when no widget was resolved.
            SequenceStep();
        }

        //キャラクタを第一引数の座標から第二引数の座標に移動
        public void Move(int characterId, int characosId, Vector3 fromPoint, Vector3 toPoint)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                // The step is counted when the move tween finishes.
                target.Move(() => { SequenceStep(); }, fromPoint, toPoint);
            }
        }

        //キャラクタを現在地から指定の場所まで移動
        public void MoveTo(int characterId, int characosId, Vector3 toPoint)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                // The tween starts from the widget's current local position.
                target.Move(() => { SequenceStep(); }, target.cachedTransform.localPosition, toPoint);
            }
        }

        //キャラクタの拡大率変更
        public void Scale(int characterId, int characosId, Vector3 scale, int topOffset = 0)
        {
            // The offset scales topOffset by the widget's height relative to
            // ORIGINAL_HEIGHT_CHARACTER, truncated to an int. For example, if height is half that
            // constant, topOffset 100 gives 50, and the pivot is placed 50 below half the height.
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                //topOffsetがマイナスの時は足下を基準として画像を拡大縮小、プラスの時は頭の上のオフセットを基準として先のオフセットの状態から画像を拡大縮小
                int offset = (int)(((float)target.height / UniversalCharacter.ORIGINAL_HEIGHT_CHARACTER) * topOffset);

                //EasyScaleを0にしても小さくなりすぎるので自前で拡大縮小を行うようにして対処
                //scalePointを使用する
                //EasyScaleの拡大率を戻す
                //特定(?)のpictureだけがおかしな大きさで表示されてしまうので、この対処を取った
                target.characterSimpleTexture.CachedEasyScale.EasyScaleValue = 1.0f;
                 
                //位置の調整
                target.characterSimpleTexture.CachedTransform.localPosition =
                     new Vector3(0.0f, 0.0f, target.characterSimpleTexture.CachedTransform.localPosition.z);

                //scalePointのの初期化(初期化しないと常時scaleが反映されてしまう)
                //scalePointがキャラの中心位置になるように
                //Yに入れてる数はキャラクタの中心になる
                target.scalePoint.cachedTransform.localPosition = new Vector3(0.0f, target.height / 2 - offset, 0.0f);
                //スケールリセット
                target.scalePoint.cachedTransform.localScale = Vector3.one;

                //reparent
                target.characterSimpleTexture.CachedTransform.parent = target.scalePoint.cachedTransform;
                // While the texture is a child of the scale point, this scale pivots it about the
                // scale point. Setting Transform.parent keeps world position, rotation and scale,
                // so after reparenting back the texture keeps the size and offset produced here.
                target.scalePoint.cachedTransform.localScale = scale;
                //reparent
                target.characterSimpleTexture.CachedTransform.parent = target.cachedTransform;
            }
            // The step is counted at once, even when no widget was resolved.
            SequenceStep();
        }

        //キャラクタのデプスをキャラクタ配列中で最大値に設定する
        public void SetDepthForground(int characterId, int characosId)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                // One above the highest depth across the whole pool, hidden widgets included.
                SetDepth(target, GetMaxDepth() + 1);
            }
        }
        public void SetDepthBackground(int characterId, int characosId)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                // One below the lowest depth across the whole pool.
                SetDepth(target, GetMinDepth() - 1);
            }
        }

        private int GetMaxDepth()
        {
            int result = -9999;
            foreach (UniversalCharacter item in this.characterTextureList)
            {
                if (result < item.depth)
                {
                    result = item.depth;
                }
            }
            return result;
        }

        private int GetMinDepth()
        {
            int result = 9999;
            foreach (UniversalCharacter item in this.characterTextureList)
            {
                if (result > item.depth)
                {
                    result = item.depth;
                }
            }
            return result;
        }

        //キャラクタの表示階層を変更する
        private void SetDepth(int characterId, int characosId, int depth)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                SetDepth(target, depth);
            }
        }
        /// <summary>
        /// Every depth change in this class goes through this overload.
        /// </summary>
        private void SetDepth(UniversalCharacter universalCharacter, int depth)
        {
            //UI階層の指定
            universalCharacter.depth = depth;
        }

        //キャラクタの角度を指定の角度に設定する
        public void Angle(int characterId, int characosId, float angles)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                // Sets the world rotation to Z only, discarding any X or Y rotation.
                target.cachedTransform.eulerAngles = new Vector3(0.0f, 0.0f, angles);
            }
            SequenceStep();
        }

        public void ChangeFace(int characterId, int characosId, int facialId)
        {
            UniversalCharacter target = GetCharacter(characterId, characosId);
            if (target != null)
            {
                // Unlike the move commands, a face change counts no sequence step.
                target.LoadFace(facialId, characosId);
            }
        }
    }
}
