/*
 * Debug panel that takes indices set in the inspector and uses them to play a character motion or
 * facial motion, toggle the avatar camera's field of view, or swap the shown avatar's head, body
 * and shoe pieces looked up in CSV data. Each public method is a button handler, and the
 * field-of-view toggle is the only state it keeps between clicks.
 */
using UnityEngine;
using Valdezo.EventScript;
using Valdezo.Data;
using Valdezo.Character;
using Valdezo;
using Valdezo.AvatarRenderTexture;
using Valdezo.Avatar;
using Valdezo.NGUIExtendTools;

public class ScriptCharacterDebug : MonoBehaviour
{
    private bool isAwaked = false;
    
    [SerializeField]
    public int motionIndex = 0;
    [SerializeField]
    public int cameraType = 0;

    /// 表情indexを格納.
    [SerializeField]
    public int facialMotionIndex = 0;
    [SerializeField]
    public int avatarIndex = 0;

    [SerializeField]
    public int headCostumeIndex = 0;
    [SerializeField]
    public int bodyCostumeIndex = 0;
    [SerializeField]
    public int shoeCostumeIndex = 0;

    private bool changeFov = false;

    void Awake()
    {
        if( !isAwaked )
        {
            isAwaked = true;
            // Keeps this panel alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }
    }
    
    public void OnButtonClickMotionPlay()
    {
        ScriptCharacter.Instance.LoadPlayMotion(motionIndex, true);
    }
    
    public void OnButtonClickPlayFacialMotion()
    {
        ScriptCharacter.Instance.SetFacialMotion(facialMotionIndex, 0.1f);
    }

    public void OnButtonClickChangeFov()
    {
        // Alternates on each click: the first click applies the my-page-top setting and the next
        // restores the default.
        if (!changeFov)
        {
            changeFov = true;
            AvatarRenderTextureManager.Instance.avatarCameraManger_.SetMyPageTopFOVSetting();
        }
        else if (changeFov == true)
        {
            changeFov = false;
            AvatarRenderTextureManager.Instance.avatarCameraManger_.ReSetDefaultFOVSetting();
        }
    }

    public void OnButtonClickChangeAvatar()
    {
        // The CSV lookups return text, and int.Parse throws FormatException on an entry that is
        // not a whole number, before any avatar change starts.
        int headIndex = int.Parse(CsvFile.Instance.GetHead(avatarIndex, headCostumeIndex));
        int bodyIndex = int.Parse(CsvFile.Instance.GetBody(avatarIndex, bodyCostumeIndex));
        int shoeIndex = int.Parse(CsvFile.Instance.GetShoe(avatarIndex, shoeCostumeIndex));
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(EventManager2.Instance.ShowAvatar(avatarIndex, headIndex, bodyIndex, shoeIndex, true, null));
    }
}
