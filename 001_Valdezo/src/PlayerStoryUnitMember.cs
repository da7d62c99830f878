/// <summary>
/// Holds one story-unit member's master records side by side: the unit-member entry plus the
/// character record and its voice, grade, class, constellation, blood-type and club records. Each
/// record is a serialized private field behind a plain get/set property. Nothing here fetches,
/// checks or links the records. Whoever fills the object must assign all eight so they describe the
/// same character, and any record left unset reads back as null.
/// </summary>
[System.Serializable]
public class PlayerStoryUnitMember
{
    /// <summary>
    /// These serialized fields are what Unity stores and shows in the Inspector. The properties
    /// below read and write these same fields directly, so a value set through either path is seen
    /// by the other.
    /// </summary>
    [UnityEngine.SerializeField]
    private MasterStoryUnitMember masterStoryUnitMember;
    [UnityEngine.SerializeField]
    private MasterCharacter masterCharacter;
    [UnityEngine.SerializeField]
    private MasterCharacterCv masterCharacterCv;
    [UnityEngine.SerializeField]
    private MasterCharacterGrade masterCharacterGrade;
    [UnityEngine.SerializeField]
    private MasterCharacterClass masterCharacterClass;
    [UnityEngine.SerializeField]
    private MasterCharacterConstellation masterCharacterConstellation;
    [UnityEngine.SerializeField]
    private MasterCharacterBlood masterCharacterBlood;
    [UnityEngine.SerializeField]
    private MasterCharacterClub masterCharacterClub;


    /// <summary>
    /// ストーリーユニットのキャラクターデータ情報
    /// </summary>
    public MasterStoryUnitMember MasterStoryUnitMember
    {
        get
        {
            return masterStoryUnitMember;
        }
        // Setters store the reference as given, with no null check and no cross-check against
        // masterCharacter, so keeping the records consistent rests on the caller.
        set
        {
            masterStoryUnitMember = value;
        }
    }

    /// <summary>
    /// キャラクター情報
    /// </summary>
    public MasterCharacter MasterCharacter
    {
        get
        {
            return masterCharacter;
        }
        set
        {
            masterCharacter = value;
        }
    }

    /// <summary>
    /// キャラクターCV情報
    /// </summary>
    public MasterCharacterCv MasterCharacterCv
    {
        get
        {
            return masterCharacterCv;
        }
        set
        {
            masterCharacterCv = value;
        }
    }

    /// <summary>
    /// キャラクターグレード情報
    /// </summary>
    public MasterCharacterGrade MasterCharacterGrade
    {
        get
        {
            return masterCharacterGrade;
        }
        set
        {
            masterCharacterGrade = value;
        }
    }

    /// <summary>
    /// キャラクタークラス情報
    /// </summary>
    public MasterCharacterClass MasterCharacterClass
    {
        get
        {
            return masterCharacterClass;
        }
        set
        {
            masterCharacterClass = value;
        }
    }

    /// <summary>
    /// キャラクター星座情報
    /// </summary>
    public MasterCharacterConstellation MasterCharacterConstellation
    {
        get
        {
            return masterCharacterConstellation;
        }
        set
        {
            masterCharacterConstellation = value;
        }
    }

    /// <summary>
    /// キャラクター血液型情報
    /// </summary>
    public MasterCharacterBlood MasterCharacterBlood
    {
        get
        {
            return masterCharacterBlood;
        }
        set
        {
            masterCharacterBlood = value;
        }
    }

    /// <summary>
    /// キャラクター部活情報
    /// </summary>
    public MasterCharacterClub MasterCharacterClub
    {
        get
        {
            return masterCharacterClub;
        }
        set
        {
            masterCharacterClub = value;
        }
    }
}
