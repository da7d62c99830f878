/*
 * Shared constants and stateless helpers for live play. The constants cover frame timing, lane
 * counts, score correction rates, continue timing, clear animation keys and colours. The methods
 * map an enum or a count to a rate, colour, string or display; they also search for child
 * components, compute a squared distance, clamp decimals and check target crossing. A lookup that
 * hits an unlisted value either logs an error and returns a marker (-1, 0, null, ERROR_CODE or
 * None), or quietly returns white, an empty string or a default, so callers must check results.
 */
namespace Valdezo.Scene.InGame
{
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using DG.Tweening.Core;
    using Valdezo.Utility;
    
    using UnityEngine;
    
    using log = Valdezo.Debug.Log;

    public static class InGameUtility
    {
        #region 定数

        /// <summary>
        /// Frame lengths in seconds at 30 and 60 fps, about 0.0333 and 0.0167.
        /// </summary>
        public const float OneFrameIntervalIn30 = 1 / 30f;
        public const float OneFrameIntervalIn60 = 1 / 60f;

        /// <summary>
        /// 90 degrees in radians, about 1.5708.
        /// </summary>
        public const float Rad90 = 90 * Mathf.Deg2Rad;

        public const int MaxLine = 9;
        public const int MaxGirlLine = 8;

        public const int Beat = 4;

        public const float FlontNoteBasePosZ = -9;
        public const float AfterNoteBasePosZ = -7.5f;

        public const decimal AvatarLikeMusicCorrectionRate = 0.1m;

        public const decimal SameAttrCorrectionRate = 0.4m;

        public const decimal TotalAdjuctCoefficient = 0.0103m;

        public const decimal MirrorBonusRate = 1.05m;

        // コンティニュー関係
        public const float ContinueSec = 3.0f;
        /// <summary>
        /// The same continue duration as ContinueSec, in milliseconds, so both must change
        /// together.
        /// </summary>
        public const int ContinueMilliSec = 3000;
        /// <summary>
        /// Returned by GetUseStoneByContinue and GetRequestPlayId on failure, so callers must test
        /// for it before using the value as a count or id.
        /// </summary>
        public const int ERROR_CODE = -9999;
        public const float ContinueInitVolume = 0f;

        /// <summary>
        /// クリアアニメーションのキー
        /// </summary>
        public const string FullComboAndMirrorClearAnimation = "GameClear_FF";
        /// <summary>
        /// Each key is returned by GetClearAnimationKey for one ClearAnimationMode.
        /// </summary>
        public const string RankSSClearAnimation = "GameClear_SS";
        public const string FullComboClearAnimation = "GameClear_Full_2";
        public const string NormalClearAnimation = "GameClear_Normal_2";

        /// <summary>
        /// スキルゲージ危険表示率
        /// </summary>
        public const float IPowerDangerRate = 0.2f;
        /// <summary>
        /// スキルゲージ警告表示率
        /// </summary>
        public const float IPowerWarningRate = 0.4f;

        public const int MaxMirrorBallRate = 10000;

        /// <summary>
        /// 16:9の画面サイズ
        /// </summary>
        public static readonly Vector2 ScreenSizeInDafaultLayer16_9 = new Vector3(9.6f, 5.4f);

        /// <summary>
        /// ライブ開始時のノーツのスケール値
        /// </summary>
        public static readonly Vector3 NoteStartScale = new Vector3(0.15f, 0.15f, 1);

        /// <summary>
        /// ログイン前にライブ演出へ遷移したとき手前に表示されるUIを隠すための座標値
        /// </summary>
        public static readonly Vector2 UIHidePos = new Vector2(5000, 5000);

        public static readonly Color PinkColor = new Color(1, 0.4f, 1, 1);
        public static readonly Color OrangeColor = new Color(1, 0.75f, 0.25f, 1);
        public static readonly Color GreenColor = new Color(0.25f, 1, 0.15f, 1);
        public static readonly Color BlueColor = new Color(0.3f, 0.75f, 0.25f, 1);
        public static readonly Color YellowColor = new Color(1,1, 0.3f, 1);

        /// <summary>
        /// Rank gauge colours returned by GetScoreGaugeSingleColor, one per rank from None to S.
        /// </summary>
        public static readonly Color ScoreGaugeRankNoneColor = new Color(253 / 255f, 1, 204 / 255f);

        public static readonly Color ScoreGaugeRankCColor = new Color(246 / 255f, 1, 0);

        public static readonly Color ScoreGaugeRankBColor = new Color(0, 1, 30 / 255f);

        public static readonly Color ScoreGaugeRankAColor = new Color(0, 240 / 255f, 1);

        public static readonly Color ScoreGaugeRankSColor = new Color(1, 57 / 255f, 174 / 255f);

        /// <summary>
        /// The SS centre and edge colours are not among those GetScoreGaugeSingleColor returns.
        /// </summary>
        public static readonly Color ScoreGaugeRankSSCenterColor = new Color(246 / 255f, 1, 0);

        public static readonly Color[] ScoreGaugeRankSSEdgeColor = new Color[]
        {
            new Color(1f, 0.09803922f, 0.6862745f),
            new Color(0.9803922f, 0.2431373f, 0.6901961f),
            new Color(0.9568627f, 0.2705882f, 0.7098039f),
            new Color(0.9215686f, 0.3058824f, 0.7333333f),
            new Color(0.8823529f, 0.345098f, 0.7647059f),
            new Color(0.8431373f, 0.3843137f, 0.7921569f),
            new Color(0.8039216f, 0.4235294f, 0.8196079f),
            new Color(0.7568628f, 0.4745098f, 0.8509804f),
            new Color(0.7137255f, 0.5137255f, 0.8823529f),
            new Color(0.6666667f, 0.5686275f, 0.9137255f),
            new Color(0.627451f, 0.6117647f, 0.9372549f),
            new Color(0.5921569f, 0.654902f, 0.9568627f),
            new Color(0.5568628f, 0.6980392f, 0.9647059f),
            new Color(0.5294118f, 0.7411765f, 0.9647059f),
            new Color(0.5058824f, 0.7764706f, 0.9647059f),
            new Color(0.4901961f, 0.8078431f, 0.9647059f),
            new Color(0.4862745f, 0.8313726f, 0.9647059f),
            new Color(0.4901961f, 0.8588235f, 0.9372549f),
            new Color(0.5019608f, 0.8784314f, 0.8901961f),
            new Color(0.5254902f, 0.8941177f, 0.8392157f),
            new Color(0.5529412f, 0.9137255f, 0.7725490f),
            new Color(0.5921569f, 0.9294118f, 0.6901961f),
            new Color(0.6313726f, 0.9450980f, 0.6078431f),
            new Color(0.6784314f, 0.9568627f, 0.5254902f),
            new Color(0.7215686f, 0.9647059f, 0.4392157f),
            new Color(0.7647059f, 0.9764706f, 0.3607843f),
            new Color(0.8078431f, 0.9803922f, 0.2745098f),
            new Color(0.8509804f, 0.9882353f, 0.2f),
            new Color(0.8862745f, 0.9921569f, 0.1411765f),
            new Color(0.9215686f, 0.9960784f, 0.07843138f),
            new Color(0.9411765f, 0.9960784f, 0.03529412f),
            new Color(0.9568627f, 1, 0.007843138f)
        };

        /// <summary>
        /// Tap colours per attribute when the tap's attribute matches, with DiffAttrTapColor
        /// holding the other case; an attribute missing from either table gets white in
        /// GetTapColor.
        /// </summary>
        private static readonly Dictionary<ValdezoAttribute, Color> SameAttrTapColor = new Dictionary<ValdezoAttribute, Color>()
        {
            {ValdezoAttribute.Blue,   new Color(0, 0.584f, 1)},
            {ValdezoAttribute.Green,  new Color(0.063f, 0.78f, 0.161f)},
            {ValdezoAttribute.Yellow, new Color(0.831f, 0.824f, 0.09f)},
            {ValdezoAttribute.Orange, new Color(1, 0.471f, 0)},
            {ValdezoAttribute.Pink,   new Color(0.922f, 0.204f, 0.545f)},
        };

        private static readonly Dictionary<ValdezoAttribute, Color> DiffAttrTapColor = new Dictionary<ValdezoAttribute, Color>()
        {
            {ValdezoAttribute.Blue,   new Color(0.639f, 0.851f, 1)},
            {ValdezoAttribute.Green,  new Color(0.584f, 1, 0.639f)},
            {ValdezoAttribute.Yellow, new Color(1, 1, 0.608f)},
            {ValdezoAttribute.Orange, new Color(1, 0.808f, 0.639f)},
            {ValdezoAttribute.Pink,   new Color(1, 0.686f, 0.831f)},
        };

        #endregion

        #region メソッド

        /// <summary>
        /// 指定したコンポーネントを親オブジェクトから、なければ指定した名前の子オブジェクトから取得する。
        /// </summary>
        /// <typeparam name="T">取得したい型</typeparam>
        /// <param name="objName">オブジェクト名</param>
        /// <param name="parent">親オブジェクト</param>
        public static T FindChildAndOneParent<T>(string objName, Transform parent) where T : Component
        {
            // The parent's own component wins whatever its name, and only then are children
            // searched by name.
            T obj = parent.gameObject.GetComponent<T>();
            if (obj != null)
            {
                return obj;
            }

            return FindChild<T>(objName, parent);
        }

        /// <summary>
        /// 指定したオブジェクトから指定した型の子コンポーネントを再帰的に検索する。
        /// </summary>
        /// <param name="objName">オブジェクト名</param>
        /// <param name="parent">親オブジェクト</param>
        public static T FindChild<T>(string objName, Transform parent) where T : Component
        {
            // The search is depth-first and checks each child's subtree before the child itself,
            // so with nested objects both named objName, the deeper one is returned. Among
            // siblings, the first in hierarchy order wins, and the result is null if nothing
            // matches.
            foreach (Transform child in parent)
            {
                T obj = FindChild<T>(objName, child);
                if (obj != null)
                {
                    return obj;
                }

                if (!child.gameObject.name.Equals(objName))
                {
                    continue;
                }

                obj = child.GetComponent<T>();
                if (obj != null)
                {
                    return obj;
                }
            }

            return null;
        }

        /// <summary>
        /// 2点の距離を求める関数(ルートなし)
        /// </summary>
        /// <param name="v1">2点の距離を求めたいベクトル1つ目</param>
        /// <param name="v2">2点の距離を求めたいベクトル2つ目</param>
        public static float CalcDistanceSquared(Vector2 v1, Vector2 v2)
        {
            // The square root is skipped, so results must be compared with a squared radius; (0,0)
            // and (3,4) give 25.
            return Mathf.Pow(v2.x - v1.x, 2) + Mathf.Pow(v2.y - v1.y, 2);
        }

        /// <summary>
        /// 判定結果に対して、基礎パワーポイントを算出する
        /// </summary>
        /// <param name="result">判定タイミング</param>
        public static decimal CalcBasePowerPoint(NoteResultType result)
        {
            // Only Bad and Miss cost power, with Miss costing twice as much; every other result
            // gives 0.
            switch (result)
            {
            case NoteResultType.Bad:  return -200;
            case NoteResultType.Miss: return -400;
            default:                  return 0;
            }
        }

        public static Color GetAttrColor(ValdezoAttribute attr)
        {
            // Unlisted attributes get white.
            switch (attr)
            {
            case ValdezoAttribute.Pink:   return PinkColor;
            case ValdezoAttribute.Blue:   return BlueColor;
            case ValdezoAttribute.Yellow: return YellowColor;
            case ValdezoAttribute.Orange: return OrangeColor;
            case ValdezoAttribute.Green:  return GreenColor;
            default:                   return Color.white;
            }
        }

        public static string GetAttrInitialName(int attr)
        {
            // The int overload casts and defers, so the same checks apply to it.
            return GetAttrInitialName((ValdezoAttribute)attr);
        }

        /// <summary>
        /// 属性の名称に使われるアルファベット一文字を返す
        /// </summary>
        /// <param name="attr">属性</param>
        public static string GetAttrInitialName(ValdezoAttribute attr)
        {
            // Values below 1 log an error and give an empty string, while any value of 1 or more
            // that is not one of the five listed gets "_W".
            if ((int)attr < 1)
            {
                Valdezo.Debug.Log.Error("不適切な属性 : " + attr);
                return string.Empty;
            }
            switch (attr)
            {
            case ValdezoAttribute.Pink:   return "_P";
            case ValdezoAttribute.Blue:   return "_B";
            case ValdezoAttribute.Yellow: return "_Y";
            case ValdezoAttribute.Orange: return "_O";
            case ValdezoAttribute.Green:  return "_G";
            default:                   return "_W";
            }
        }

        /// <summary>
        /// Maps the three recognize-up skill types onto RecognizeUpType, and any other type gives
        /// None.
        /// </summary>
        public static RecognizeUpType GetRecognizeUpType(CardSkillType type)
        {
            switch (type)
            {
            case CardSkillType.RecognizeUpSmall:  return RecognizeUpType.Small;
            case CardSkillType.RecognizeUpMiddle: return RecognizeUpType.Middle;
            case CardSkillType.RecognizeUpLarge:  return RecognizeUpType.Large;
            default:                              return RecognizeUpType.None;
            }
        }

        /// <summary>
        /// The same mapping for blow types, so skills and blows share one RecognizeUpType scale.
        /// </summary>
        public static RecognizeUpType GetRecognizeUpType(BlowType type)
        {
            switch (type)
            {
            case BlowType.RecognizeUpSmall:  return RecognizeUpType.Small;
            case BlowType.RecognizeUpMiddle: return RecognizeUpType.Middle;
            case BlowType.RecognizeUpLarge:  return RecognizeUpType.Large;
            default:                         return RecognizeUpType.None;
            }
        }

        /// <summary>
        /// フレンドランクから補正値計算用の補正割合を返す
        /// </summary>
        /// <param name="heartNum">フレンドランク</param>
        public static decimal GetFriendlyCorrectionRate(int heartNum)
        {
            // Values 1 to 5 give 0.04 per heart, so 3 gives 0.12; anything else logs and returns
            // -1, which callers must not use as a rate.
            switch (heartNum)
            {
            case 1:  return 0.04m;
            case 2:  return 0.08m;
            case 3:  return 0.12m;
            case 4:  return 0.16m;
            case 5:  return 0.20m;
            default:
                log.Error("該当しないハート個数 heartNum : " + heartNum);
                return -1;
            }
        }

        /// <summary>
        /// 所持アバター数から補正値計算用の補正割合を返す
        /// </summary>
        /// <param name="friendlyRank">所持アバター数</param>
        public static decimal GetPossessionAvatarCorrectionRate(int friendlyRank)
        {
            // Each step adds 0.0005 up to 19, so 7 gives 0.0035; 20 or more, and also any negative
            // value, fall to the default of 0.0100.
            switch (friendlyRank)
            {
            case 0: return 0m;
            case 1: return 0.0005m;
            case 2: return 0.0010m;
            case 3: return 0.0015m;
            case 4: return 0.0020m;
            case 5: return 0.0025m;
            case 6: return 0.0030m;
            case 7: return 0.0035m;
            case 8: return 0.0040m;
            case 9: return 0.0045m;
            case 10: return 0.0050m;
            case 11: return 0.0055m;
            case 12: return 0.0060m;
            case 13: return 0.0065m;
            case 14: return 0.0070m;
            case 15: return 0.0075m;
            case 16: return 0.0080m;
            case 17: return 0.0085m;
            case 18: return 0.0090m;
            case 19: return 0.0095m;
            default: return 0.0100m;
            }   
        }

        /// <summary>
        /// ノーツタイプから補正値計算用の発生点数補正値の補正割合を返す
        /// </summary>
        /// <param name="noteType">ノーツタイプ</param>
        public static decimal GetNoteTypeCorrectionRate(NoteType noteType)
        {
            // Normal and Synchronized score at the base rate, Long and LongFlont at 25% more, and
            // other types log and give 0.
            switch (noteType)
            {
            case NoteType.Normal:
            case NoteType.Synchronized:      return 1.00m;
            case NoteType.Long:
            case NoteType.LongFlont:         return 1.25m;
            default:
                log.Error("存在しないノートタイプ : " + noteType);
                return 0;
            }
        }

        /// <summary>
        /// 判定結果から補正値計算の発生点数補正値の補正割合を返す
        /// </summary>
        /// <param name="resultType">判定タイプ</param>
        public static decimal GetResultTypeCorrectionRate(NoteResultType resultType)
        {
            // Miss gives 0 without logging; only values outside the five results log.
            switch (resultType)
            {
            case NoteResultType.Perfect: return 1.00m;
            case NoteResultType.Great:   return 0.88m;
            case NoteResultType.Good:    return 0.80m;
            case NoteResultType.Bad:     return 0.40m;
            case NoteResultType.Miss:    return 0m;
            default:
                log.Error("存在しない判定タイプ : " + resultType);
                return 0;
            }
        }

        /// <summary>
        /// 現在のコンボ数から補正値計算の補正割合を返す
        /// </summary>
        /// <param name="combo">コンボ</param>
        public static decimal GetComboCorrectionRate(int combo)
        {
            // The bounds are inclusive: combo 50 gives 1.00, 51 gives 1.10, 800 gives 1.30 and 801
            // or more gives 1.35, while zero and negative combos give 1.00.
            if (combo <= 50)  return 1.00m;
            if (combo <= 100) return 1.10m;
            if (combo <= 200) return 1.15m;
            if (combo <= 400) return 1.20m;
            if (combo <= 600) return 1.25m;
            if (combo <= 800) return 1.30m;

            return 1.35m;
        }

        /// <summary>
        /// 認識強化 判定調整 UP判定を返す。
        /// </summary>
        /// <param name="before">一つ前の判定</param>
        /// <param name="after">現在の判定</param>
        public static RecognizeUpType GetRecognizeUp(NoteResultType before, NoteResultType after)
        {
            // Only three upgrades count (Good to Perfect is Large, Good to Great is Small, Great
            // to Perfect is Middle), and unchanged or lowered results give None.
            if (before == NoteResultType.Good && after == NoteResultType.Perfect)
                return RecognizeUpType.Large;
            if (before == NoteResultType.Good && after == NoteResultType.Great)
                return RecognizeUpType.Small;
            if (before == NoteResultType.Great && after == NoteResultType.Perfect)
                return RecognizeUpType.Middle;
            return RecognizeUpType.None;
        }

        /// <summary>
        /// StageResultをStringに変換
        /// </summary>
        public static string ConvertStageResultToStr(StageResult stageResult)
        {
            // Unlisted results, None included, give an empty string.
            switch (stageResult)
            {
                case StageResult.GameStart:
                    return "start";
                case StageResult.GameClear:
                    return "clear";
                case StageResult.GameOver:
                    return "gameOver";
                case StageResult.GameRetire: 
                    return "retire";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// プレイタイプをStringに変換　API参照
        /// </summary>
        public static string ConvertPlayTypeToStr(PlayType playType)
        {
            // Only five play types have strings, so the Soul play types and any other value give
            // an empty string.
            switch (playType)
            {
            case PlayType.Normal:
                return "normal";
            case PlayType.Daily:
                return "daily";
            case PlayType.Tutorial:
                return "tutorial";
            case PlayType.Event:
                return "event";
            case PlayType.Special:
                return "special";
            default:
                return string.Empty;
            }
        }

        /// <summary>
        /// 指定した範囲に値をクランプする
        /// </summary>
        /// <param name="d">クランプする値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static decimal Clamp(decimal d, decimal min, decimal max)
        {
            if (d < min) return min;
            if (d > max) return max;
            return d;
        }
        /// <summary>
        /// Clamp01(1.2) gives 1 and Clamp01(-0.5) gives 0, while 0.3 is returned unchanged.
        /// </summary>
        public static decimal Clamp01(decimal d)
        {
            return Clamp(d, 0, 1);
        }

        /// <summary>
        /// コンティニュー時のライブ再開に必要なストーン数を返す
        /// </summary>
        public static int GetUseStoneByContinue()
        {
            // The stone count is stored as text in a master config row and parsed here.
            MasterConfig masterConfig = FindData.GetMasterConfig(100);
            if (masterConfig == null)
            {
                log.Error("masterConfigが見つからない");
                return ERROR_CODE;
            }

            // A missing row and text that is not an integer both log and return ERROR_CODE, so a
            // return of -9999 means unknown, not a cost.
            try
            {
                return int.Parse(masterConfig.Param);
            }
            catch (Exception e)
            {
                log.Exception(e);
            }
            return ERROR_CODE;
        }

        /// <summary>
        /// TAPエフェクトの色を取り出す
        /// </summary>
        public static Color GetTapColor(ValdezoAttribute attribute, bool isSameAttribute)
        {
            // TryGetValue sets color to default (clear black) on a miss, so white is set again then.
            Color color = Color.white;
            // The flag chooses the table, and the attribute then picks the colour within it.
            if (isSameAttribute)
            {
                if (!SameAttrTapColor.TryGetValue(attribute, out color)) color = Color.white;
            }
            else
            {
                if (!DiffAttrTapColor.TryGetValue(attribute, out color)) color = Color.white;
            }
            return color;
        }

        /// <summary>
        /// 目標値に達したか
        /// </summary>
        /// <param name="target">目標値</param>
        /// <param name="add">加算値</param>
        /// <param name="current">現在値</param>
        public static bool IsOverTarget(int target, int add, int current)
        {
            // True only when this addition is what crossed target: before it, the value was below
            // target, and after it, at or above target. With target 50 and add 3, current 52 gives
            // 49 < 50 and 50 <= 52, so true; current 49 gives false, and current 55 gives false
            // because 52 was already past 50. One addition can cross several targets, so
            // MarathonEventCombo re-checks with the next target after each hit.
            bool result01 = current - add < target;
            bool result02 = target <= current;

            return result01 && result02;
        }

        /// <summary>
        /// クリアアニメーション時に必要となるキーを取得
        /// </summary>
        /// <param name="mode">クリアアニメションモード</param>
        public static string GetClearAnimationKey(ClearAnimationMode mode)
        {
            // Unlisted modes log and return null, so callers must handle a null key.
            switch (mode)
            {
            case ClearAnimationMode.Normal:
                return NormalClearAnimation;
            case ClearAnimationMode.FullCombo:
                return FullComboClearAnimation;
            case ClearAnimationMode.ScoreRankSS:
                return RankSSClearAnimation;
            case ClearAnimationMode.FullComboAndMirrorBonus:
                return FullComboAndMirrorClearAnimation;
            default:
                log.Error("Mode値が登録されていないものです : " + mode);
                return null;
            }
        }

        /// <summary>
        /// スコアゲージに存在するランク色を取得
        /// </summary>
        public static Color GetScoreGaugeSingleColor(ScoreRank scoreRank)
        {
            // Covers None through S, and any other rank gets white.
            switch (scoreRank)
                {
                case ScoreRank.None: return ScoreGaugeRankNoneColor;
                case ScoreRank.C: return ScoreGaugeRankCColor;
                case ScoreRank.B: return ScoreGaugeRankBColor;
                case ScoreRank.A: return ScoreGaugeRankAColor;
                case ScoreRank.S: return ScoreGaugeRankSColor;
                default: return Color.white;
                }
        }

        /// <summary>
        /// ゲーム終了時における遷移先モードを取得
        /// </summary>
        /// <param name="inGameType">インゲームタイプ</param>
        /// <param name="stageResult">ゲーム終了結果</param>
        /// <param name="isHighScore">ハイスコア更新かどうか</param>
        public static GameManager.Displays GetTargetDisplay(InGameType inGameType, StageResult stageResult, bool isHighScore)
        {
            // Play and Soul share one rule, while TestPlay and any other unlisted type log and
            // give None.
            switch (inGameType)
            {
            case InGameType.Marathon:
                return GetTargetDisplayMarathon(stageResult);
            case InGameType.Ghost:
                return GetTargetDisplayGhost(stageResult);
            case InGameType.Debug:
                return GetTargetDisplayDebug(stageResult);
            case InGameType.Play:
            case InGameType.Soul:
                return GetTargetDisplayPlay(stageResult, isHighScore);
            default:
                Valdezo.Debug.Log.Error("遷移先決定についてエラー");
                return GameManager.Displays.None;
            }
        }

        /// <summary>
        /// 通常プレイにおけるゲーム終了時の遷移先を取得
        /// </summary>
        /// <param name="result">ゲーム終了結果</param>
        /// <param name="isHighScore">ハイスコアかどうか</param>
        private static GameManager.Displays GetTargetDisplayPlay(StageResult result, bool isHighScore)
        {
            // None logs and gives None, and any other result that is not a clear goes to
            // MusicSelectRotate; a clear goes to NewRecord when isHighScore is set, otherwise to
            // GameResult1.
            if (result == StageResult.None)
            {
                log.Error("Error");
                return GameManager.Displays.None;
            }
            if (result != StageResult.GameClear)
            {
                return GameManager.Displays.MusicSelectRotate;
            }
            if (isHighScore)
            {
                return GameManager.Displays.NewRecord;
            }
            return GameManager.Displays.GameResult1;
        }

        /// <summary>
        /// デバッグプレイにおける、ゲーム終了時の遷移先を取得
        /// </summary>
        /// <param name="stageResult">ゲーム終了結果</param>
        private static GameManager.Displays GetTargetDisplayDebug(StageResult stageResult)
        {
            // The result is ignored, so debug play always returns to music select.
            return GameManager.Displays.MusicSelect;
        }

        /// <summary>
        /// マラソン（システムガシャ）プレイにおけるゲーム終了時の遷移先を取得
        /// </summary>
        /// <param name="stageResult">ゲーム終了結果</param>
        private static GameManager.Displays GetTargetDisplayMarathon(StageResult stageResult)
        {
            // Any result other than a clear, None included, returns to EventTop.
            if (stageResult != StageResult.GameClear)
            {
                return GameManager.Displays.EventTop;
            }
            return GameManager.Displays.GameResult1;
        }

        /// <summary>
        /// ゴースト（期間限定ガシャキャラチャレンジ）プレイにおけるゲーム終了時の遷移先を取得
        /// </summary>
        /// <param name="stageResult">ゲーム終了結果</param>
        private static GameManager.Displays GetTargetDisplayGhost(StageResult stageResult)
        {
            // Ghost follows the same shape: a non-clear result goes to EventGhostTop and a clear
            // goes to the challenge result.
            if (stageResult != StageResult.GameClear)
            {
                return GameManager.Displays.EventGhostTop;
            }
            return GameManager.Displays.EventGhostChallengeResult;
        }

        /// <summary>
        /// リタイヤかゲームオーバーか
        /// </summary>
        public static bool IsGameOverOrRetire(StageResult stageResult)
        {
            return stageResult == StageResult.GameRetire || stageResult == StageResult.GameOver;
        }

        public static AVAudioSessionRouteChangeReason ConvertToReason(string reason)
        {
            // reason を一度数値に変換する
            int reasonNumber;

            // Two checks apply: the text must parse as an int (so "abc" fails), then the number
            // must be a defined member of the enum, and either failure logs and gives Error.
            if (!int.TryParse(reason, out reasonNumber))
            {
                // 不正な文字列
                log.Error("不正な文字列 : " + reason);

                return AVAudioSessionRouteChangeReason.Error;
            }

            // 存在するIDかどうか確認する
            if (!Enum.IsDefined(typeof(AVAudioSessionRouteChangeReason), reasonNumber))
            {
                // 不正なID
                log.Error("不正なID : " + reasonNumber);

                return AVAudioSessionRouteChangeReason.Error;
            }

            // Enum.ToObject converts the already checked number into the enum value.
            return (AVAudioSessionRouteChangeReason)Enum.ToObject(typeof(AVAudioSessionRouteChangeReason), reasonNumber);
        }

        /// <summary>
        /// プレイid取得
        /// </summary>
        public static int GetRequestPlayId(InGamePrepareData inGamePrepareData)
        {
            // Forwards the prepare data's play type, music id, difficulty and event id.
            return GetRequestPlayId(inGamePrepareData.PlayType_, inGamePrepareData.MusicId_, inGamePrepareData.Difficulty_, inGamePrepareData.EventId_);
        }

        /// <summary>
        /// プレイid取得
        /// </summary>
        /// <param name="playType">プレイタイプ</param>
        /// <param name="musicId">楽曲ID</param>
        /// <param name="difficulty">難易度ID</param>
        /// <param name="eventId">イベントID</param>
        public static int GetRequestPlayId(PlayType playType, int musicId, int difficulty, int eventId)
        {
            // Daily looks up the daily id for the music and difficulty, giving ERROR_CODE if it is
            // absent; Event and the four Soul types use eventId as is, and every other type,
            // Normal included, gives 0.
            switch (playType)
            {
            case PlayType.Daily:
                DailyMusicInfo dailyInfo = FindData.GetDailyMusicInfo(musicId, difficulty);
                if (dailyInfo == null)
                {
                    log.Error("GetRequestPlayId() DailyMusicInfo is not found! (musicId: " + musicId + ", difficulty: " + difficulty + ")");
                    return ERROR_CODE;
                }
                return dailyInfo.DailyId;
            case PlayType.Event: 
            case PlayType.SoulNormal:
            case PlayType.SoulDaily:
            case PlayType.SoulSpecial:
            case PlayType.SoulTask:
                return eventId;
            }

            return 0;
        }

       
        #endregion
    }
}
