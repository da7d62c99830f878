/*
 * Turns taps on the avatar's render texture into reaction scripts. Update looks for a touch that
 * ended while IsEnableTouch allows touches and no NGUI UI lies under it. It then asks
 * AvatarRenderTextureManager to raycast into the avatar and call OnTouch with the part hit.
 * OnTouch picks a script ID from fixed tables by part, by how often that part has been touched and
 * by the shown avatar's level. It stops wait mode, plays the script and restarts wait mode when
 * the script ends. The head and breast counters persist between touches until Initialize resets
 * them.
 */
using UniLinq;
using Valdezo.Data;

namespace Valdezo.Avatar
{
    using UnityEngine;
    using Valdezo.Common;
    using Valdezo.Scene.CommonUI;
    using Valdezo.AvatarRenderTexture;
    using Valdezo.Utility;
    using Valdezo.EventScript;

    public class ContactAvatar : MonoBehaviour
    {
        /// <summary>
        /// Touch counts since the last Initialize, clamped at 21 and 101 so the special 20th and
        /// 100th motions are each reached only once.
        /// </summary>
        private int TouchCountHead;
        private int TouchCountBreast;

        /// <summary>
        /// 頭を20回以上さわった時に2番目に再生されるモーション
        /// </summary>
        private static readonly int TouchListHeadCount20thMotion = AvatarBehaviourConst.Script_150;

        /// <summary>
        /// 胸を100回以上さわった時に2番目に再生されるモーション
        /// </summary>
        private static readonly int TouchListBreastCount100thMotion = AvatarBehaviourConst.Script_137;

        /// <summary>
        /// 頭を3回以下さわった時のモーション
        /// </summary>
        private static readonly int[] Under3TimesScriptIds =
        {
            AvatarBehaviourConst.Script_138,
            AvatarBehaviourConst.Script_139,
            AvatarBehaviourConst.Script_140,
            AvatarBehaviourConst.Script_141,
            AvatarBehaviourConst.Script_142
        };

        /// <summary>
        /// 頭を4回～20回未満さわって、レベルが20未満の時のモーション
        /// </summary>
        private static readonly int[] UnderLevel20ScriptIds =
        {
            AvatarBehaviourConst.Script_144,
            AvatarBehaviourConst.Script_145,
            AvatarBehaviourConst.Script_146
        };

        /// <summary>
        /// 頭を4回～20回未満さわって、レベルが20以上の時のモーション
        /// </summary>
        private static readonly int[] OverLevel20ScriptIds =
        {
            AvatarBehaviourConst.Script_147,
            AvatarBehaviourConst.Script_148,
            AvatarBehaviourConst.Script_149
        };

        /// <summary>
        /// 体をさわった最初の5回のモーション
        /// </summary>
        private static readonly int[] TouchBodyScriptIds = 
        {
            AvatarBehaviourConst.Script_125,
            AvatarBehaviourConst.Script_126,
            AvatarBehaviourConst.Script_127,
            AvatarBehaviourConst.Script_128,
            AvatarBehaviourConst.Script_129
        };

        /// <summary>
        /// 6～100未満、レベルが20未満の時のモーション
        /// </summary>
        private static readonly int[] TouchBodyUnderLevel20ScriptIds =
        {
            AvatarBehaviourConst.Script_131,
            AvatarBehaviourConst.Script_132,
            AvatarBehaviourConst.Script_133
        };
        
        /// <summary>
        /// 6～100未満、レベルが20以上の時のモーション
        /// </summary>
        private static readonly int[] TouchBodyOverLevel20ScriptIds =
        {
            AvatarBehaviourConst.Script_134,
            AvatarBehaviourConst.Script_135,
            AvatarBehaviourConst.Script_136
        };

        /// <summary>
        /// 頭、体以外を触った時のモーション(レベル20未満)
        /// </summary>
        private static readonly int[] TouchNotABodyUnderLevel20ScriptIds = 
        {
            AvatarBehaviourConst.Script_105,
            AvatarBehaviourConst.Script_106,
            AvatarBehaviourConst.Script_107, 
            AvatarBehaviourConst.Script_108, 
            AvatarBehaviourConst.Script_109, 
            AvatarBehaviourConst.Script_110,
            AvatarBehaviourConst.Script_111, 
            AvatarBehaviourConst.Script_112, 
            AvatarBehaviourConst.Script_113,
            AvatarBehaviourConst.Script_114, 
            AvatarBehaviourConst.Script_115,
            AvatarBehaviourConst.Script_116
        };

        /// <summary>
        /// 頭、体以外を触った時のモーション(レベル20以上)
        /// </summary>
        private static readonly int[] TouchNotABodyOverLevel20ScriptIds =
        {
            AvatarBehaviourConst.Script_121,
            AvatarBehaviourConst.Script_122,
            AvatarBehaviourConst.Script_123, 
            AvatarBehaviourConst.Script_124
        };

        /// <summary>
        /// 配列の中のどれかをランダムに1つ返す
        /// </summary>
        /// <param name="array">対象の配列</param>
        private int GetRandomOne(int[] array)
        {
            // Logs and returns 0 on an empty array. Random.Range(0, Length) picks an index from 0
            // to Length-1, each equally likely.
            if(array.Length <= 0)
            {
                Valdezo.Debug.Log.Error("array's Length is 0, Invalid.");
                return 0;
            }
            return array[UnityEngine.Random.Range(0, array.Length)];
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Restarts the touch progressions, so the first-touch tables and the 20th and 100th
            // motions can be reached again.
            TouchCountHead = 0;
            TouchCountBreast = 0;
        }

        /// <summary>
        /// Shown read-only in the Inspector. Awake leaves it true only when an AvatarTexture
        /// component sits on the same GameObject.
        /// </summary>
        [SerializeField][ReadOnly]
        public bool isEnableTouch_;

        private void Awake()
        {
            isEnableTouch_ = true;
            var avatarTexture = GetComponent<AvatarTexture>();
            if (avatarTexture == null)
            {
                isEnableTouch_ = false;
            }
        }

        void Update()
        {
            if (IsEnableTouch())
            {
                // Only the first touch this frame that ended outside UI is handled. The break
                // keeps a second tap in the same frame from raycasting again.
                for (var i = 0; i < Input.touchCount; ++i)
                {
                    var t = Input.GetTouch(i);
                    // A null TargetUITexture means there is no avatar texture to hit, so the
                    // raycast is skipped.
                    if (t.phase == TouchPhase.Ended &&
                        AvatarRenderTextureManager.Instance.TargetUITexture != null && HitRaycastUIParts(t.position) == false)
                    {
                        AvatarRenderTextureManager.Instance.ExecuteRaycast(t.position, OnTouch);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every gate must pass, checked in order, for avatar touches to count. A null Menu_,
        /// DialogsManager_, PopUp_ or MenuDialog_ does not block.
        /// </summary>
        private bool IsEnableTouch()
        {
            //つんつんを有効にするか.
            if (isEnableTouch_ == false)
            {
                return false;
            }

            //つんつんを有効にするか.
            if (AvatarRenderTextureManager.Instance.isEnableTouch_ == false)
            {
                return false;
            }

            //ScriptEngine2再生中.
            if (EventManager2.Instance.IsPlaying() &&
                CommonUIManager.Instance_.AvatarManager_.IsWaitAnimating == false)
            {
                return false;
            }

            //モーダル表示中はAvatarシーン全体のタッチを消す.
            if (CommonUIManager.Instance_.Modal_.IsActive_ == true)
            {
                return false;
            }

            // <Menu> 開いてるなら、もしくは閉じ中ならば、Avatarタッチ処理はスルー
            if (CommonUIManager.Instance_.Menu_ != null)
            {
                // Touch passes this gate only while MenuState_ is true and IsAnimationDone_ is
                // false.
                if (CommonUIManager.Instance_.Menu_.MenuState_ == false ||
                CommonUIManager.Instance_.Menu_.IsAnimationDone_ == true)
                {
                    return false;
                }
            }

            //<Dialog> Dialog表示中ならスルー
            if (CommonUIManager.Instance_.DialogsManager_ != null)
            {
                if (CommonUIManager.Instance_.DialogsManager_.IsDialogActive)
                {
                    return false;
                }
            }

            //<PopUp> PopUp表示中はAvatarシーン全体のタッチを消す.
            if (CommonUIManager.Instance_.PopUp_ != null)
            {
                if (CommonUIManager.Instance_.PopUp_.IsShow())
                {
                    return false;
                }
            }

            //<メニューダイアログ> 開いてるなら、もしくは閉じ中ならば、Avatarタッチ処理はスルー
            if (CommonUIManager.Instance_.MenuDialogController_.MenuDialog_ != null)
            {
                if (CommonUIManager.Instance_.MenuDialogController_.MenuDialog_.IsShow == true)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// タッチしたらモーションを再生
        /// </summary>
        public void OnTouch(AvatarBoxColiderPart part, int type)
        {
            int id = 0;
            var manager = EventManager2.Instance;
            int showAvatarIdx = manager.ShowAvatarIndex;

            // Example: head touches 1 to 3 pick from Under3TimesScriptIds and touch 20 plays the
            // fixed 20th motion. Touches 4 to 19, and from 21 on, pick by level.
            if (part == AvatarBoxColiderPart.Head)
            {
                this.TouchCountHead++;
                if (this.TouchCountHead <= 3)
                {
                    id = GetRandomOne(Under3TimesScriptIds);
                }
                else if (this.TouchCountHead == 20)
                {
                    id = TouchListHeadCount20thMotion;
                }
                else
                {
                     //アバターのレベル取得
                    var level = GetAvatarLevel(showAvatarIdx);
                    // Level 20 or below (level < 21) uses the lower table, and 21 and above the
                    // higher one. An avatar missing from the player data reads as level 0.
                    if (level < 21)
                    {
                        id = GetRandomOne(UnderLevel20ScriptIds);
                    }
                    else if (level >= 21)
                    {
                        id = GetRandomOne(OverLevel20ScriptIds);
                    }
                }

                // Clamping to 21 keeps the counter above 20, so the fixed motion is not repeated
                // and the count cannot overflow. Example: the 22nd touch raises it to 22, and it
                // is set back to 21.
                if (this.TouchCountHead > 20)
                {
                    this.TouchCountHead = 21;
                }
            }
            //体をさわった時
            else if (part == AvatarBoxColiderPart.Breast)
            {
                this.TouchCountBreast++;

                // Example: touches 1 to 5 pick from TouchBodyScriptIds and touch 100 plays the
                // fixed motion. Touches 6 to 99, and from 101 on, pick by level.
                if (this.TouchCountBreast <= 5)
                {
                    id = GetRandomOne(TouchBodyScriptIds);
                }
                else if (this.TouchCountBreast == 100)
                {
                    id = TouchListBreastCount100thMotion;
                }
                else
                {
                    //アバターのレベル取得
                    var level = GetAvatarLevel(showAvatarIdx);
                    if (level < 21)
                    {
                        id = GetRandomOne(TouchBodyUnderLevel20ScriptIds);
                    }
                    else if (level >= 21)
                    {
                        id = GetRandomOne(TouchBodyOverLevel20ScriptIds);
                    }
                }
                // Same clamp as the head counter, held at 101.
                if (this.TouchCountBreast > 100)
                {
                    this.TouchCountBreast = 101;
                }
            }
            else
            {
                //アバターのレベル取得
                var level = GetAvatarLevel(showAvatarIdx);
                // Any other part has no counter and depends only on level.
                if (level < 21)
                {
                    id = GetRandomOne(TouchNotABodyUnderLevel20ScriptIds);
                }
                else
                {
                    id = GetRandomOne(TouchNotABodyOverLevel20ScriptIds);
                }
            }

            //通常のタッチ
            CommonUIManager.Instance_.AvatarManager_.WaitModeStop();
            // Wait mode is stopped first, so idle motions do not start during the reaction.
            // OnScriptEngineEnded turns it back on when the script finishes.
            CommonUIManager.Instance_.AvatarManager_.PlayScript(id, OnScriptEngineEnded);
        }

        /// <summary>
        /// Avatar操作のタッチスクリプト終了時
        /// </summary>
        private void OnScriptEngineEnded()
        {
            // Restarts wait mode through AvatarManager_ once the touch reaction script ends.
            CommonUIManager.Instance_.AvatarManager_.AvatarWaitModeStart();
        }

        private int GetAvatarLevel(int avatar_id)
        {
            // Looks up the level of the player's avatar whose AvatarId equals the given value.
            // FirstOrDefault yields 0 when none matches.
            var _query_01 =
                from AvatarList in DataManager.PlayerData.AvatarList
                where AvatarList.AvatarInfo.AvatarId == avatar_id
                select AvatarList.AvatarInfo.Level;
            var _list_02 = _query_01.FirstOrDefault();
            return _list_02;
        }

        /// <summary>
        /// Reports whether a screen position hits NGUI UI, so a tap on UI drawn over the avatar is
        /// not taken as an avatar touch. It walks every UICamera and returns true on the first
        /// camera whose ray hits qualifying UI.
        /// </summary>
        private bool HitRaycastUIParts(Vector3 inPos)
        {
            BetterList<UICamera> cameras = UICamera.list;
            Camera cam = null;

            // Now we can use a raycast
            for (int i = 0; i < cameras.size; ++i)
            {
                UICamera uiCam = cameras.buffer[i];

                // Skip invalid cameras, or cameras preparing to be deleted
                if (!uiCam.enabled || !NGUITools.GetActive(uiCam.gameObject)) continue;

                cam = uiCam.cachedCamera;

                // Check to ensure the view is within bounds
                Vector3 viewPos = cam.ScreenToViewportPoint(inPos);
                // Positions that map to NaN or fall outside this camera's 0 to 1 viewport cannot
                // hit its UI.
                if (float.IsNaN(viewPos.x) || float.IsNaN(viewPos.y)) continue;
                if (viewPos.x < 0f || viewPos.x > 1f || viewPos.y < 0f || viewPos.y > 1f) continue;

                Ray ray = cam.ScreenPointToRay(inPos);
                // Only layers the camera both renders and takes events on are tested. The distance
                // is rangeDistance when positive, else the clip range; for example near 0.3 and
                // far 1000 give 999.7.
                int mask = cam.cullingMask & (int)uiCam.eventReceiverMask;
                float dist = (uiCam.rangeDistance > 0f) ? uiCam.rangeDistance : cam.farClipPlane - cam.nearClipPlane;

                // For World_3D, any physics hit counts as UI.
                if (uiCam.eventType == UICamera.EventType.World_3D)
                {
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, dist, mask))
                    {
                        return true;
                    }
                }
                else if (uiCam.eventType == UICamera.EventType.UI_3D)
                {
                    // For UI_3D, each hit is filtered before it counts. Cameras with other event
                    // types never report a hit here.
                    RaycastHit[] hits = Physics.RaycastAll(ray, dist, mask);

                    if (hits.Length > 0)
                    {
                        for (int b = 0; b < hits.Length; ++b)
                        {
                            GameObject go = hits[b].collider.gameObject;
                            UIWidget w = go.GetComponent<UIWidget>();

                            if (w != null)
                            {
                                // Invisible widgets, and widgets whose hitCheck rejects the hit
                                // point, are ignored.
                                if (w.isVisible == false || w.hitCheck != null && w.hitCheck(hits[b].point) == false)
                                    continue;
                            }
                            else
                            {
                                UIRect rect = NGUITools.FindInParents<UIRect>(go);

                                // A non-widget collider under an effectively transparent UIRect
                                // (finalAlpha below 0.001) is ignored.
                                if (rect != null && rect.finalAlpha < 0.001f)
                                    continue;
                            }

                            // A depth of int.MaxValue counts as no widget to hit, so only hits
                            // with a real depth return true.
                            if (NGUITools.CalculateRaycastDepth(go) != int.MaxValue)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
