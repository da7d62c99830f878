/*
 * Scene manager for the profile screen. It holds the name-change and self-introduction popups
 * assigned in the inspector and initializes both on awake. ProfileSelfDisplay opens them through
 * the two read-only properties.
 */
using UnityEngine;
using Valdezo.Dialog.Profile;

/// <summary>
/// ユーザープロフィール画面制御を司るマネージャークラス
/// </summary>
public class ProfileSceneManager : Valdezo.Scene.ValdezoSceneManagerBase
{
    /// <summary>
    /// Cache key shared by ProfileInfoBuilder's girl icon and both profile displays, which clear
    /// the textures cached under it when they deactivate.
    /// </summary>
    public static readonly string TextureCacherKeyStr = "ProfileDisplay";

    [SerializeField] private NameChangePopUp nameChangePopUp_;
    public NameChangePopUp NameChangePopUp_ { get { return nameChangePopUp_; } }

    [SerializeField] private ChangeSelfintroductionPopUp changeSelfintroductionPopUp_;
    public ChangeSelfintroductionPopUp ChangeSelfintroductionPopUp_ { get { return changeSelfintroductionPopUp_; } }

    /// <summary>
    /// Awake時の処理
    /// </summary>
    protected override void OnAwake()
    {
        NameChangePopUp_.Initialize();
        ChangeSelfintroductionPopUp_.Initialize();
    }
}
