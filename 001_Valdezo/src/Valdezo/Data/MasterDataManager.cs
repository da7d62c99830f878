/*
 * Holds the game's master tables as one Unity-serialized list per record type on a single shared
 * instance, and exposes each list through a static property so callers never touch the instance
 * directly. Every static getter and setter goes through Singleton<MasterDataManager>.Instance, so
 * that instance must be reachable before any table is read or assigned. Getters replace a null
 * field with a new empty list on first read, and setters swap the whole list reference.
 * OnInitialize marks the object to survive scene loads, so tables stored on it stay reachable
 * after a scene change.
 */
using System;
using System.Collections.Generic;

namespace Valdezo.Data
{
/// <summary>
/// Deriving from Singleton with itself as the type argument is what lets the static properties
/// below reach the one instance via Singleton&lt;MasterDataManager&gt;.Instance; passing this to
/// DontDestroyOnLoad in OnInitialize means the class is ultimately a UnityEngine.Object.
/// </summary>
public class MasterDataManager : Singleton<MasterDataManager>
{
    /// <summary>
    /// SerializeField makes Unity serialize this private field, so a list filled in the Inspector
    /// or saved with the object is restored on load; every table field below uses the same
    /// attribute.
    /// </summary>
    [UnityEngine.SerializeField]
    private List<MasterConfig> masterConfig_;
    /// <summary>
    /// Static so call sites need no instance reference, e.g. MasterDataManager.MasterConfig.Count;
    /// each later table property repeats this exact shape.
    /// </summary>
    public static List<MasterConfig> MasterConfig
    {
        // The ?? returns the stored list when it is non-null; otherwise the parenthesised
        // assignment stores a fresh empty list and yields it. Traced: field null on first read, so
        // a new list is stored and returned; a second read returns that same list, so items added
        // through the getter stay in the table.
        get { return Singleton<MasterDataManager>.Instance.masterConfig_ ?? (Singleton<MasterDataManager>.Instance.masterConfig_ = new List<MasterConfig>()); }
        // Stores the caller's reference, not a copy, so later edits to the caller's list show
        // through here. Assigning null is allowed; the next get then replaces it with an empty
        // list.
        set { Singleton<MasterDataManager>.Instance.masterConfig_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterPlayerLevel> masterPlayerLevel_;
    public static List<MasterPlayerLevel> MasterPlayerLevel
    {
        // Because the getter hands back the live List, calling Clear or Remove on the result
        // changes the shared table for every other reader, not a private view.
        get { return Singleton<MasterDataManager>.Instance.masterPlayerLevel_ ?? (Singleton<MasterDataManager>.Instance.masterPlayerLevel_ = new List<MasterPlayerLevel>()); }
        set { Singleton<MasterDataManager>.Instance.masterPlayerLevel_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCharacter> masterCharacter_;
    public static List<MasterCharacter> MasterCharacter
    {
        // Reading this property can write to the serialized field: on the lazy path the getter
        // assigns a new list, so a read is not side-effect free when the field is null.
        get { return Singleton<MasterDataManager>.Instance.masterCharacter_ ?? (Singleton<MasterDataManager>.Instance.masterCharacter_ = new List<MasterCharacter>()); }
        set { Singleton<MasterDataManager>.Instance.masterCharacter_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCard> masterCard_;
    public static List<MasterCard> MasterCard
    {
        // An empty list from this getter can mean the table was never assigned or that it was
        // assigned with no rows; the getter does not distinguish the two.
        get { return Singleton<MasterDataManager>.Instance.masterCard_ ?? (Singleton<MasterDataManager>.Instance.masterCard_ = new List<MasterCard>()); }
        set { Singleton<MasterDataManager>.Instance.masterCard_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCardLevel> masterCardLevel_;
    public static List<MasterCardLevel> MasterCardLevel
    {
        get { return Singleton<MasterDataManager>.Instance.masterCardLevel_ ?? (Singleton<MasterDataManager>.Instance.masterCardLevel_ = new List<MasterCardLevel>()); }
        // Replacing the list does not update references callers already hold: code that cached the
        // old list keeps seeing the old rows until it reads the property again.
        set { Singleton<MasterDataManager>.Instance.masterCardLevel_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCardRarity> masterCardRarity_;
    public static List<MasterCardRarity> MasterCardRarity
    {
        // On the null path Instance is dereferenced twice, once to read the field and once to
        // assign it; on the non-null path only once.
        get { return Singleton<MasterDataManager>.Instance.masterCardRarity_ ?? (Singleton<MasterDataManager>.Instance.masterCardRarity_ = new List<MasterCardRarity>()); }
        set { Singleton<MasterDataManager>.Instance.masterCardRarity_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCardSkill> masterCardSkill_;
    public static List<MasterCardSkill> MasterCardSkill
    {
        // Same lazy-create rule as every table: a null field never reaches the caller, so code
        // iterating the result needs no null check, only an empty-list case.
        get { return Singleton<MasterDataManager>.Instance.masterCardSkill_ ?? (Singleton<MasterDataManager>.Instance.masterCardSkill_ = new List<MasterCardSkill>()); }
        set { Singleton<MasterDataManager>.Instance.masterCardSkill_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterNormalSkill> masterNormalSkill_;
    public static List<MasterNormalSkill> MasterNormalSkill
    {
        get { return Singleton<MasterDataManager>.Instance.masterNormalSkill_ ?? (Singleton<MasterDataManager>.Instance.masterNormalSkill_ = new List<MasterNormalSkill>()); }
        set { Singleton<MasterDataManager>.Instance.masterNormalSkill_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterLeaderSkill> masterLeaderSkill_;
    public static List<MasterLeaderSkill> MasterLeaderSkill
    {
        get { return Singleton<MasterDataManager>.Instance.masterLeaderSkill_ ?? (Singleton<MasterDataManager>.Instance.masterLeaderSkill_ = new List<MasterLeaderSkill>()); }
        set { Singleton<MasterDataManager>.Instance.masterLeaderSkill_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterAvatarChoices> masterAvatarChoices_;
    public static List<MasterAvatarChoices> MasterAvatarChoices
    {
        // Missing spaces around the assignment do not change behaviour; this getter works exactly
        // like the others.
        get { return Singleton<MasterDataManager>.Instance.masterAvatarChoices_ ?? (Singleton<MasterDataManager>.Instance.masterAvatarChoices_=new List<MasterAvatarChoices>()); }
        set { Singleton<MasterDataManager>.Instance.masterAvatarChoices_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterAvatar> masterAvatar_;
    public static List<MasterAvatar> MasterAvatar
    {
        get { return Singleton<MasterDataManager>.Instance.masterAvatar_ ?? (Singleton<MasterDataManager>.Instance.masterAvatar_ = new List<MasterAvatar>()); }
        set { Singleton<MasterDataManager>.Instance.masterAvatar_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterAvatarLevel> masterAvatarLevel_;
    public static List<MasterAvatarLevel> MasterAvatarLevel
    {
        // Rows are kept in the order they were serialized or assigned; nothing here sorts, indexes
        // or deduplicates them, so duplicate entries stay as separate items.
        get { return Singleton<MasterDataManager>.Instance.masterAvatarLevel_ ?? (Singleton<MasterDataManager>.Instance.masterAvatarLevel_ = new List<MasterAvatarLevel>()); }
        set { Singleton<MasterDataManager>.Instance.masterAvatarLevel_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterAvatarLevelup> masterAvatarLevelup_;
    public static List<MasterAvatarLevelup> MasterAvatarLevelup
    {
        get { return Singleton<MasterDataManager>.Instance.masterAvatarLevelup_ ?? (Singleton<MasterDataManager>.Instance.masterAvatarLevelup_ = new List<MasterAvatarLevelup>()); }
        set { Singleton<MasterDataManager>.Instance.masterAvatarLevelup_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterAvatarLevelupMaterial> masterAvatarLevelupMaterial_;
    public static List<MasterAvatarLevelupMaterial> MasterAvatarLevelupMaterial
    {
        // No key or lookup exists at this level; finding a row means scanning the list returned
        // here.
        get { return Singleton<MasterDataManager>.Instance.masterAvatarLevelupMaterial_ ?? (Singleton<MasterDataManager>.Instance.masterAvatarLevelupMaterial_ = new List<MasterAvatarLevelupMaterial>()); }
        set { Singleton<MasterDataManager>.Instance.masterAvatarLevelupMaterial_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostume> masterCostume_;
    public static List<MasterCostume> MasterCostume
    {
        get { return Singleton<MasterDataManager>.Instance.masterCostume_ ?? (Singleton<MasterDataManager>.Instance.masterCostume_ = new List<MasterCostume>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostume_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeSpecifyAvatar> masterCostumeSpecifyAvatar_;
    public static List<MasterCostumeSpecifyAvatar> MasterCostumeSpecifyAvatar
    {
        // Lists are stored as List<T> of the named record type, so only that type's entries can be
        // placed in this table.
        get { return Singleton<MasterDataManager>.Instance.masterCostumeSpecifyAvatar_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeSpecifyAvatar_ = new List<MasterCostumeSpecifyAvatar>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeSpecifyAvatar_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeLevel> masterCostumeLevel_;
    public static List<MasterCostumeLevel> MasterCostumeLevel
    {
        get { return Singleton<MasterDataManager>.Instance.masterCostumeLevel_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeLevel_ = new List<MasterCostumeLevel>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeLevel_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeRarity> masterCostumeRarity_;
    public static List<MasterCostumeRarity> MasterCostumeRarity
    {
        get { return Singleton<MasterDataManager>.Instance.masterCostumeRarity_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeRarity_ = new List<MasterCostumeRarity>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeRarity_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeLimitMoney> masterCostumeLimitMoney_;
    public static List<MasterCostumeLimitMoney> MasterCostumeLimitMoney
    {
        // Setting an empty list and setting null end up alike for readers: both produce an empty
        // table on the next get, but the null case allocates a new list.
        get { return Singleton<MasterDataManager>.Instance.masterCostumeLimitMoney_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeLimitMoney_ = new List<MasterCostumeLimitMoney>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeLimitMoney_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeLimitLevelup> masterCostumeLimitLevelup_;
    public static List<MasterCostumeLimitLevelup> MasterCostumeLimitLevelup
    {
        get { return Singleton<MasterDataManager>.Instance.masterCostumeLimitLevelup_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeLimitLevelup_ = new List<MasterCostumeLimitLevelup>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeLimitLevelup_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeLimitMaterial> masterCostumeLimitMaterial_;
    public static List<MasterCostumeLimitMaterial> MasterCostumeLimitMaterial
    {
        get { return Singleton<MasterDataManager>.Instance.masterCostumeLimitMaterial_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeLimitMaterial_ = new List<MasterCostumeLimitMaterial>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeLimitMaterial_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCostumeSkill> masterCostumeSkill_;
    public static List<MasterCostumeSkill> MasterCostumeSkill
    {
        get { return Singleton<MasterDataManager>.Instance.masterCostumeSkill_ ?? (Singleton<MasterDataManager>.Instance.masterCostumeSkill_ = new List<MasterCostumeSkill>()); }
        set { Singleton<MasterDataManager>.Instance.masterCostumeSkill_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterBlowSkill> masterBlowSkill_;
    public static List<MasterBlowSkill> MasterBlowSkill
    {
        // Like every table, the value lives on the instance rather than in a static field, so a
        // different Instance would expose a different set of lists.
        get { return Singleton<MasterDataManager>.Instance.masterBlowSkill_ ?? (Singleton<MasterDataManager>.Instance.masterBlowSkill_ = new List<MasterBlowSkill>()); }
        set { Singleton<MasterDataManager>.Instance.masterBlowSkill_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterMusic> masterMusic_;
    public static List<MasterMusic> MasterMusic
    {
        get { return Singleton<MasterDataManager>.Instance.masterMusic_ ?? (Singleton<MasterDataManager>.Instance.masterMusic_ = new List<MasterMusic>()); }
        set { Singleton<MasterDataManager>.Instance.masterMusic_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterMusicRelease> masterMusicRelease_;
    public static List<MasterMusicRelease> MasterMusicRelease
    {
        get { return Singleton<MasterDataManager>.Instance.masterMusicRelease_ ?? (Singleton<MasterDataManager>.Instance.masterMusicRelease_ = new List<MasterMusicRelease>()); }
        set { Singleton<MasterDataManager>.Instance.masterMusicRelease_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterStage> masterStage_;
    public static List<MasterStage> MasterStage
    {
        // Whether the stage tables are filled together is not enforced here; each property is
        // assigned and read independently of the others.
        get { return Singleton<MasterDataManager>.Instance.masterStage_ ?? (Singleton<MasterDataManager>.Instance.masterStage_ = new List<MasterStage>()); }
        set { Singleton<MasterDataManager>.Instance.masterStage_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterStageTargetLots> masterStageTargetLots_;
    public static List<MasterStageTargetLots> MasterStageTargetLots
    {
        get { return Singleton<MasterDataManager>.Instance.masterStageTargetLots_ ?? (Singleton<MasterDataManager>.Instance.masterStageTargetLots_ = new List<MasterStageTargetLots>()); }
        set { Singleton<MasterDataManager>.Instance.masterStageTargetLots_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterStageClearLots> masterStageClearLots_;
    public static List<MasterStageClearLots> MasterStageClearLots
    {
        get { return Singleton<MasterDataManager>.Instance.masterStageClearLots_ ?? (Singleton<MasterDataManager>.Instance.masterStageClearLots_ = new List<MasterStageClearLots>()); }
        set { Singleton<MasterDataManager>.Instance.masterStageClearLots_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterStageFirstReward> masterStageFirstReward_;
    public static List<MasterStageFirstReward> MasterStageFirstReward
    {
        get { return Singleton<MasterDataManager>.Instance.masterStageFirstReward_ ?? (Singleton<MasterDataManager>.Instance.masterStageFirstReward_ = new List<MasterStageFirstReward>()); }
        set { Singleton<MasterDataManager>.Instance.masterStageFirstReward_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterStageFriendlyReward> masterStageFriendlyReward_;
    public static List<MasterStageFriendlyReward> MasterStageFriendlyReward
    {
        // Assigning through the setter changes only the in-memory field; nothing in this class
        // writes the data back to disk.
        get { return Singleton<MasterDataManager>.Instance.masterStageFriendlyReward_ ?? (Singleton<MasterDataManager>.Instance.masterStageFriendlyReward_ = new List<MasterStageFriendlyReward>()); }
        set { Singleton<MasterDataManager>.Instance.masterStageFriendlyReward_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterGiftMessageTemplate> masterGiftMessageTemplate_;
    public static List<MasterGiftMessageTemplate> MasterGiftMessageTemplate
    {
        get { return Singleton<MasterDataManager>.Instance.masterGiftMessageTemplate_ ?? (Singleton<MasterDataManager>.Instance.masterGiftMessageTemplate_ = new List<MasterGiftMessageTemplate>()); }
        set { Singleton<MasterDataManager>.Instance.masterGiftMessageTemplate_ = value; }
    }

    [UnityEngine.SerializeField]
    private List<MasterCampaignTop> masterCampaignTop_;
    public static List<MasterCampaignTop> MasterCampaignTop
    {
        // Last table property; it follows the same lazy-create getter and reference-replacing
        // setter as all those above.
        get { return Singleton<MasterDataManager>.Instance.masterCampaignTop_ ?? (Singleton<MasterDataManager>.Instance.masterCampaignTop_ = new List<MasterCampaignTop>()); }
        set { Singleton<MasterDataManager>.Instance.masterCampaignTop_ = value; }
    }

    /// <summary>
    /// Overrides the base hook; the only work done is DontDestroyOnLoad, so no table is loaded,
    /// cleared or checked here, and the lists hold whatever serialization or the setters placed in
    /// them.
    /// </summary>
    public override void OnInitialize()
    {
        // DontDestroyOnLoad keeps the GameObject holding this component alive when a new scene
        // loads, so the instance and its tables survive scene changes; Unity honours this only for
        // a root GameObject.
        UnityEngine.Object.DontDestroyOnLoad(this);
    }
}
}
