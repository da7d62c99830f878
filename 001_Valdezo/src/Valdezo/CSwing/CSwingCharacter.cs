/*
 * Picks the rows of the loaded swing bone list that match this avatar and song, and adds a dynamic
 * or static bone component to each named descendant. It sorts the dynamic bones by order and hands
 * both lists to a CSwingWork. After that, each LateUpdate advances the shared press-down timer
 * and, unless noCalcFlag is set, updates the bone transforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.CSwing
{
    /// <summary>
    /// キャラクターのゆれもの: SwingBoneList.csv からこのアバター(と楽曲)の行を選び、ボーンに付けて毎フレーム計算する。
    /// 列: アバターID(0は全て), 楽曲リソースID(0以下は全て), ボーン名, 種類(dynamic/static), 形状(SPHERE/CAPSULE/LINE),
    /// 半径, 計算順, 戻る力, 減衰, 重さ, ずれxyz, 始点xyz, 終点xyz
    /// </summary>
    public class CSwingCharacter : MonoBehaviour
    {
        /// <summary>
        /// A row needs fields 0 to 18, because the end point z is read from index 18.
        /// </summary>
        private const int ColumnNum = 19;

        public int avatarId;
        public int musicId;
        /// <summary>計算しない (踊りの演出中など)</summary>
        public bool noCalcFlag;

        private CSwingWork work_;

        void Start()
        {
            List<CSwingDynamicBone> dynamicList = new List<CSwingDynamicBone>();
            List<CSwingStaticBone> staticList = new List<CSwingStaticBone>();
            // The list is read only once, here, so it must be loaded before Start; an empty list
            // leaves the character with no bones.
            foreach (string[] row in CSwingCsv.SwingBoneList)
            {
                AddBone(row, dynamicList, staticList);
            }
            // Sorts by ascending order; bones with equal order have no guaranteed order among
            // themselves.
            dynamicList.Sort((a, b) => a.order - b.order);
            work_ = new CSwingWork();
            work_.UpdateBoneList(dynamicList, staticList);
        }

        void LateUpdate()
        {
            // The timer counts down even while this character skips calculation.
            CSwingManager.Instance.UpdateFixDownTimer(CSwingManager.deltaTime);
            if (noCalcFlag || work_ == null)
            {
                return;
            }
            work_.UpdateTransform(CSwingManager.Instance.fixDownTimer_);
        }

        private void AddBone(string[] row, List<CSwingDynamicBone> dynamicList, List<CSwingStaticBone> staticList)
        {
            int rowAvatarId, rowMusicId;
            // Rows that are too short, or whose two ids are not integers, are ignored.
            if (row.Length < ColumnNum || !int.TryParse(row[0], out rowAvatarId) || !int.TryParse(row[1], out rowMusicId))
            {
                return;
            }
            // A row with avatar 0 and song -1 applies to every avatar and song; a row with avatar
            // 5 and song 3 applies only when avatarId is 5 and musicId is 3.
            if ((rowAvatarId != 0 && rowAvatarId != avatarId) || (rowMusicId > 0 && rowMusicId != musicId))
            {
                return;
            }
            // If no descendant has that name, the row is dropped.
            Transform target = FindBone(transform, row[2]);
            if (target == null)
            {
                return;
            }
            CSwingBone bone;
            // Only the exact, case-sensitive text "dynamic" makes a swinging bone; any other value
            // makes a static one.
            if (row[3] == "dynamic")
            {
                CSwingDynamicBone dynamicBone = target.gameObject.AddComponent<CSwingDynamicBone>();
                // An order that cannot be parsed stays 0, so that bone sorts with the other
                // order-0 bones.
                int.TryParse(row[6], out dynamicBone.order);
                dynamicBone.stiffnessForce = ParseFloat(row[7]);
                dynamicBone.dragForce = ParseFloat(row[8]);
                dynamicBone.mass = ParseFloat(row[9]);
                dynamicList.Add(dynamicBone);
                bone = dynamicBone;
            }
            else
            {
                CSwingStaticBone staticBone = target.gameObject.AddComponent<CSwingStaticBone>();
                staticList.Add(staticBone);
                bone = staticBone;
            }
            // The shape name is matched ignoring case; an unknown name leaves the enum's default
            // value.
            System.Enum.TryParse(row[4], true, out bone.collisionType);
            bone.radius = ParseFloat(row[5]);
            bone.offset = new Vector3(ParseFloat(row[10]), ParseFloat(row[11]), ParseFloat(row[12]));
            bone.startPoint = new Vector3(ParseFloat(row[13]), ParseFloat(row[14]), ParseFloat(row[15]));
            bone.endPoint = new Vector3(ParseFloat(row[16]), ParseFloat(row[17]), ParseFloat(row[18]));
        }

        /// <summary>
        /// Searches depth first among descendants only, not parent itself, and returns the first
        /// match in child order.
        /// </summary>
        private static Transform FindBone(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindBone(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Invariant culture reads "0.5" the same in every locale; empty or bad text gives 0.
        /// </summary>
        private static float ParseFloat(string value)
        {
            float result;
            float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
            return result;
        }
    }
}
