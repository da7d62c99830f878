/*
 * Holds game-wide constants and builds per-platform asset-bundle path prefixes once, when the
 * class is first used. Each prefix is the AssetBundleURLHead base, then a platform folder, then
 * Texture plus a category folder, then a trailing slash. The Android and IPhone fields precompute
 * this for character-card thumbnails, character cards and cloth thumbnails, so callers pick a
 * field instead of building paths.
 */
using UnityEngine;

namespace Valdezo.Utility
{
public class Config {

    public const float kMaxScore = 999999f;

    public const float kMaxSkill = 1000f;

    /// <summary>
    /// One frame at 60 frames per second, about 0.0167 seconds.
    /// </summary>
    public const float kOneFrameTime = 1f / 60f;

    public const float kJustTimeInterval = 1f;

    /// <summary> メンバー数 </summary>
	public static readonly int MemberNumber = 9;

    /// <summary> グループスロット最大数 </summary>
    public static readonly int GroupSlotMaxNumber = 5;

    /// <summary> AB拡張子 .unity3d</summary>
    public static readonly string AssetBundleFileExtension = ".unity3d";

    /// <summary> AB URLヘッド</summary>
    public static readonly string AssetBundleURLHead = "http://assetserver.example:8080/dev/unity/devuser/";

    /// <summary> Androidヘッド"Android" </summary>
    public static readonly string ANDROID = "Android";

    /// <summary> IOSヘッド"ios" </summary>
    public static readonly string IOS = "ios";

    /// <summary> テクスチャ用部分 "Texture" </summary>
    public static readonly string TEXTURE = "Texture";

    /// <summary> キャラクターカードサムネイル用部分 "CharacterCardThumbnail" </summary>
    public static readonly string CharacterCardThumbnail = "CharacterCardThumbnail";

    /// <summary> 衣装サムネイル用部分 "ClothThumbnail" </summary>
    public static readonly string ClothThumbnail = "ClothThumbnail";

    /// <summary> キャラクターカード用部分 "CharacterCard" </summary>
    public static readonly string CharacterCard = "CharacterCard";

    /// <summary> キャラクターカードサムネイルURL </summary>
    private static readonly string CharacterCardThumbnailAssetBundleURLPart = TEXTURE + "/" + CharacterCardThumbnail;

    /// <summary> 衣装サムネイルURL </summary>
    private static readonly string ClothThumbnailAssetBundleURLPart = TEXTURE + "/" + ClothThumbnail;

    /// <summary> キャラクターカード </summary>
    private static readonly string CharacterCardAssetBundleURLPart = TEXTURE + "/" + CharacterCard;

    /// <summary> キャラクターカードサムネイルURL </summary>
    public static readonly string Android_CharacterCardThumbnailAssetBundleURLHead = GetCharacterCardThumbnailAssetBundleURLPart(RuntimePlatform.Android);

    /// <summary> キャラクターカードサムネイルURL </summary>
    public static readonly string IPhone_CharacterCardThumbnailAssetBundleURLHead = GetCharacterCardThumbnailAssetBundleURLPart(RuntimePlatform.IPhonePlayer);

    /// <summary> キャラクターカード </summary>
    public static readonly string Android_CharacterCardAssetBundleURLHead = GetCharacterCardAssetBundlePart(RuntimePlatform.Android);

    /// <summary> キャラクターカード </summary>
    public static readonly string IPhone_CharacterCardAssetBundleURLHead = GetCharacterCardAssetBundlePart(RuntimePlatform.IPhonePlayer);

    /// <summary> 衣装サムネイルURL </summary>
    public static readonly string Android_ClothThumbnailAssetBundleURLHead = GetClothThumbnailAssetBundleURLPart(RuntimePlatform.Android);

    /// <summary> 衣装サムネイルURL </summary>
    public static readonly string IPhone_ClothThumbnailAssetBundleURLHead = GetClothThumbnailAssetBundleURLPart(RuntimePlatform.IPhonePlayer);

    /// <summary>
    /// Static readonly initializers run in textual order, so the part strings and
    /// AssetBundleURLHead used by these builders are declared above the fields that call them.
    /// Moving them below those fields would have them read before they are set, leaving those
    /// segments out of the prefixes.
    /// </summary>
    private static string GetCharacterCardThumbnailAssetBundleURLPart(RuntimePlatform platform)
    {
        string path = GetAssetBundleURLPartByPlatform(platform);
        // Example for Android: the base, then "Android/", then "Texture/CharacterCardThumbnail",
        // then "/".
        path = path + CharacterCardThumbnailAssetBundleURLPart + "/";
        return path;
    }

    private static string GetCharacterCardAssetBundlePart(RuntimePlatform platform)
    {
        string path = GetAssetBundleURLPartByPlatform(platform);
        path = path + CharacterCardAssetBundleURLPart + "/";
        return path;
    }

    private static string GetClothThumbnailAssetBundleURLPart(RuntimePlatform platform)
    {
        string path = GetAssetBundleURLPartByPlatform(platform);
        path = path + ClothThumbnailAssetBundleURLPart + "/";
        return path;
    }

    /// <summary>
    /// Android appends "Android/", and iPhone and the macOS editor both append "ios/". Any other
    /// platform gets the base alone, with no platform folder.
    /// </summary>
    private static string GetAssetBundleURLPartByPlatform(RuntimePlatform platform)
    {
        string path = AssetBundleURLHead;
        if (platform == RuntimePlatform.Android)
        {
            path = path + ANDROID + "/";
        }
        else if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.OSXEditor)
        {
            path = path + IOS + "/";
        }

        return path;
    }
}
}
