using Valdezo.Debug;

namespace Valdezo.Utility
{
    /// <summary>
    /// CSVで使用している数値をGiftItemTypeに変換するConverter
    /// </summary>
    /// <remarks>
    /// CSVでは文字列の○○Typeが数値として定義されている。 これをGiftItemTypeとしてリテラルで使えるようにする。
    /// そのために文字列→列挙型への変換を行うクラス群を作成する。
    /// 新たに○○Typeを作成するたびに同様のクラスを作っておく
    /// </remarks>
    public class GiftItemTypeConverter
    {
        #region enumMethod

        /// <summary>
        /// 数字から変換
        /// </summary>
        /// <param name="id">enumの内容</param>
        /// <returns>変換結果</returns>
        public static GiftItemType ConvertGiftItemTypeFromStringNum(string id)
        {
            // int.Parse throws on null, empty or non-numeric text, so callers must pass a clean
            // digit string; "12" becomes GachaPt through the int overload.
            var intKey = int.Parse(id);
            var ogEnum = ConvertGiftItemTypeFromInt(intKey);
            return ogEnum;
        }

        /// <summary>
        /// int値から変換
        /// </summary>
        /// <param name="id">enumの内容</param>
        /// <returns>変換結果</returns>
        /// <remarks>
        /// enumに規定しているのがintのため、キャストで変換できるがチェックをするために変換処理を経る。
        /// </remarks>
        public static GiftItemType ConvertGiftItemTypeFromInt(int id)
        {
            // Codes 4, 5, 8, 9 and 24 have no case, so they fall to None like any other unknown
            // number.
            switch (id)
            {
            // Code 0 is a real value, Empty, distinct from None, which only marks an unrecognised
            // code.
            case 0: return GiftItemType.Empty;     //空
            case 1: return GiftItemType.Card;     //カード
            case 2: return GiftItemType.Costume;     //衣装
            case 3: return GiftItemType.Gal;     //ガル
            case 6: return GiftItemType.AvatarMaterial;     //アバター育成素材
            case 7: return GiftItemType.CostumeOverLimitMaterial;     //衣装上限枠拡張
            case 10: return GiftItemType.Avatar;     //アバター
            case 11: return GiftItemType.LuckStone;     //ラックストーン
            case 12: return GiftItemType.GachaPt;     //ガチャPt
            case 13: return GiftItemType.FriendHoldLimit;     //フレンド保持上限枠拡張
            case 14: return GiftItemType.AvatarHoldLimit;     //アバター保持上限枠拡張
            case 15: return GiftItemType.CardHoldLimit;     //カード保持上限枠拡張
            case 16: return GiftItemType.CostumeHoldLimit;     //衣装保持上限枠拡張
            case 17: return GiftItemType.PlayerLpMax;     //プレイヤーLPMAX
            case 18: return GiftItemType.MusicStage;     //楽曲ステージ
            case 19: return GiftItemType.NewAvatarInvitationPossible;     //アバター新規招待可能
            case 20: return GiftItemType.Story;     //ストーリー
            case 21: return GiftItemType.Episode;     //エピソード
            case 22: return GiftItemType.StoryUnit;     //ストーリーユニット
            case 23: return GiftItemType.GoodFriendRelation;     //なかよし関係
            case 25: return GiftItemType.Item;     //アイテム
            case 26: return GiftItemType.LoveCrystal;     //ラブクリスタル
            // Code 27 maps in here, and ConvertIntFromGiftItemType maps LuckStoneAdditional back
            // to 27, so the round trip holds for this value.
            case 27: return GiftItemType.LuckStoneAdditional;     //ラックストーン追加分
            default: return GiftItemType.None;     //指定なし
            }
        }

        /// <summary>
        /// 数値に変換
        /// </summary>
        /// <param name="type">enumの内容</param>
        /// <returns>変換結果</returns>
        public static int ConvertIntFromGiftItemType(GiftItemType type)
        {
            // Must stay the inverse of ConvertGiftItemTypeFromInt; a value added to one switch
            // needs the matching case in the other.
            switch (type)
            {
            case GiftItemType.Empty: return 0;    //空
            case GiftItemType.Card: return 1;    //カード
            case GiftItemType.Costume: return 2;    //衣装
            case GiftItemType.Gal: return 3;    //ガル
            case GiftItemType.AvatarMaterial: return 6;    //アバター育成素材
            case GiftItemType.CostumeOverLimitMaterial: return 7;    //衣装上限枠拡張
            case GiftItemType.Avatar: return 10;    //アバター
            case GiftItemType.LuckStone: return 11;    //ラックストーン
            case GiftItemType.GachaPt: return 12;    //ガチャPt
            case GiftItemType.FriendHoldLimit: return 13;    //フレンド保持上限枠拡張
            case GiftItemType.AvatarHoldLimit: return 14;    //アバター保持上限枠拡張
            case GiftItemType.CardHoldLimit: return 15;    //カード保持上限枠拡張
            case GiftItemType.CostumeHoldLimit: return 16;    //衣装保持上限枠拡張
            case GiftItemType.PlayerLpMax: return 17;    //プレイヤーLPMAX
            case GiftItemType.MusicStage: return 18;    //楽曲ステージ
            case GiftItemType.NewAvatarInvitationPossible: return 19;    //アバター新規招待可能
            case GiftItemType.Story: return 20;    //ストーリー
            case GiftItemType.Episode: return 21;    //エピソード
            case GiftItemType.StoryUnit: return 22;    //ストーリーユニット
            case GiftItemType.GoodFriendRelation: return 23;    //なかよし関係
            case GiftItemType.Item: return 25;    //アイテム
            case GiftItemType.LoveCrystal: return 26;    //ラブクリスタル
            case GiftItemType.LuckStoneAdditional: return 27;    //ラックストーン追加分
            // None lands here, logs an error and gives -1, so callers
            // should treat a negative result as unmapped.
            default:
                Log.Error("EnumConverter Error : GiftItemType is not defined.");
                return -1;
            }
        }

        /// <summary>
        /// 名前に変換
        /// </summary>
        /// <param name="type">enumの内容</param>
        /// <returns>変換結果</returns>
        public static string ConvertNameFromGiftItemType(GiftItemType type)
        {
            // Display names can differ from the enum meaning, for example GachaPt is shown as a
            // friend point and AvatarMaterial under its own item name.
            switch (type)
            {
            // Empty gives an empty name rather than the "Error" fallback used for unknown values.
            case GiftItemType.Empty: return string.Empty; //空
            case GiftItemType.Card: return "カード"; //カード
            case GiftItemType.Costume: return "衣装"; //衣装
            case GiftItemType.Gal: return "ガル";     //ガル
            case GiftItemType.AvatarMaterial: return "メンズハート"; //アバター育成素材
            case GiftItemType.CostumeOverLimitMaterial: return "ミラクルセンス"; //衣装上限枠拡張
            case GiftItemType.Avatar: return "アバター"; //アバター
            case GiftItemType.LuckStone: return "ラックストーン(無償分)"; //ラックストーン
            case GiftItemType.LuckStoneAdditional: return "ラックストーン(有償分)"; //ラックストーン(有償)
            case GiftItemType.GachaPt: return "フレンドポイント"; //ガチャPt
            case GiftItemType.FriendHoldLimit: return "フレンド追加枠"; //フレンド保持上限枠拡張
            case GiftItemType.AvatarHoldLimit: return "アバター招待枠"; //アバター保持上限枠拡張
            case GiftItemType.CardHoldLimit: return "カード保有枠"; //カード保持上限枠拡張
            case GiftItemType.CostumeHoldLimit: return "衣装保有枠"; //衣装保持上限枠拡張
            case GiftItemType.PlayerLpMax: return "プレイヤー体力最大値"; //プレイヤーLPMAX
            case GiftItemType.MusicStage: return "楽曲ステージ"; //楽曲ステージ
            case GiftItemType.NewAvatarInvitationPossible: return "招待可能アバター"; //アバター新規招待可能
            case GiftItemType.Story: return "限定ストーリー"; //ストーリー
            case GiftItemType.Episode: return "なかよしエピソード"; //エピソード
            case GiftItemType.StoryUnit: return "ストーリーユニット"; //ストーリーユニット
            case GiftItemType.GoodFriendRelation: return "なかよし関係"; //なかよし関係
            case GiftItemType.Item: return "アイテム"; //アイテム
            case GiftItemType.LoveCrystal: return "ラブクリスタル"; //ラブクリスタル
            default:
                Log.Error("EnumConverter Error : GiftItemType is not defined.");
                return "Error";
            }
        }

        /// <summary>
        /// 数値の後につける単語に変換
        /// </summary>
        /// <param name="type">enumの内容</param>
        /// <returns>変換結果</returns>
        public static string ConvertNumCaptionFromGiftItemType(GiftItemType type)
        {
            // The unit word is appended after a count; an empty string means the count is shown
            // with no unit.
            switch (type)
            {
            case GiftItemType.Empty: return string.Empty; //空
            case GiftItemType.Card: return "枚"; //カード
            case GiftItemType.Costume: return "着"; //衣装
            case GiftItemType.Gal: return "ガル"; //ガル
            case GiftItemType.AvatarMaterial: return "個"; //アバター育成素材
            case GiftItemType.CostumeOverLimitMaterial: return "個"; //衣装上限枠拡張
            case GiftItemType.Avatar: return string.Empty; //アバター
            case GiftItemType.LuckStone: return "個"; //ラックストーン
            case GiftItemType.GachaPt: return "Pt"; //ガチャPt
            case GiftItemType.FriendHoldLimit: return "枠"; //フレンド保持上限枠拡張
            case GiftItemType.AvatarHoldLimit: return "枠"; //アバター保持上限枠拡張
            case GiftItemType.CardHoldLimit: return "枠"; //カード保持上限枠拡張
            case GiftItemType.CostumeHoldLimit: return "枠"; //衣装保持上限枠拡張
            case GiftItemType.PlayerLpMax: return string.Empty; //プレイヤーLPMAX
            case GiftItemType.MusicStage: return "ステージ"; //楽曲ステージ
            // NewAvatarInvitationPossible counts in levels, not items.
            case GiftItemType.NewAvatarInvitationPossible: return "レベル"; //アバター新規招待可能
            case GiftItemType.Story: return string.Empty; //ストーリー
            case GiftItemType.Episode: return string.Empty; //エピソード
            case GiftItemType.StoryUnit: return string.Empty; //ストーリーユニット
            case GiftItemType.GoodFriendRelation: return string.Empty; //なかよし関係
            case GiftItemType.Item: return string.Empty; //アイテム
            case GiftItemType.LuckStoneAdditional: return "個"; //ラックストーン(有償)
            case GiftItemType.LoveCrystal: return "個"; //ラブクリスタル
            default:
                Log.Error("EnumConverter Error : GiftItemType is not defined.");
                return "Error";
            }
        }

        #endregion
    }
}
