using System.Collections;
using PictureStory = Valdezo.Character.PictureStory;
using UnityEngine;
using Valdezo.Scene;
using Valdezo.EventScript;
using Valdezo.Scene.Avatar.Episode;

/// <summary>
/// The display a story script plays on: it holds the message plate, the episode plate, the skip
/// button and the 2D picture story the script commands use, and starts the script once shown.
/// </summary>
public class TheaterMainDisplay : DisplayBase {
    #region Class Override Property
    protected override GameManager.Displays Displays_ {
        get { return GameManager.Displays.TheaterMain; }
    }
    #endregion
    #region Component Property
    [SerializeField] private PictureStory pictureStory_;
    [SerializeField] private MessagePlate messagePlate_;
    [SerializeField] private EpisodePlate episodePlate_;
    [SerializeField] private UIButton skipButton_;
    #endregion
    #region Class Method
    public GameObject GetPictureStory() { return pictureStory_.gameObject; }
    public GameObject GetMessagePlate() { return messagePlate_.gameObject; }
    public GameObject GetEpisodePlate() { return episodePlate_.gameObject; }
    public GameObject GetSkipButton() { return skipButton_.gameObject; }

    protected override void OnAwake() {
        EventDelegate.Set(skipButton_.onClick, NguiCallbackOnClickSkipButton);
    }

    public override IEnumerator OnDeactivateStart() {
        yield break;
    }

    public override IEnumerator OnDeactivateComplete() {
        yield break;
    }

    /// <summary>
    /// Registers this display for the message command, binds the picture story to the 2D script
    /// character, hands the background to the background commands and empties the message plate.
    /// </summary>
    public override IEnumerator OnActivateStart() {
        GameObject self = gameObject;
        GameManager.Instance_.gameObjectReference.Remove("TheaterMainDisplay");
        GameManager.Instance_.gameObjectReference.Add("TheaterMainDisplay", ref self);

        Singleton<ScriptCharacter2d>.Instance.Setup(pictureStory_);
        Valdezo.EventScript.Command.SetBackStage.Background_ = Background_;
        EventManager2.Instance.Setup();
        yield break;
    }

    /// <summary> The script set by ScriptFile.StartEvent starts once the display is shown. </summary>
    public override IEnumerator OnActivateComplete() {
        EventManager2.Instance.EventStart();
        StartCoroutine(WaitScriptEnd());
        yield break;
    }

    /// <summary>
    /// Once the script has played to its end, goes on to the display it was started for, or with
    /// none back to the display it was started from.
    /// </summary>
    private IEnumerator WaitScriptEnd() {
        while (!EventManager2.Instance.IsPlaying()) {
            yield return null;
        }
        while (!EventManager2.Instance.IsEnd()) {
            yield return null;
        }
        GameManager.Displays next = EventManager2.Instance.GetNextDisplay();
        GameManager.Instance_.FadeTransitionDisplay(next != GameManager.Displays.None ? next : GameManager.Instance_.OneAgoDisplay_, Color.black);
    }

    public void NguiCallbackOnClickSkipButton() {
        EventManager2.Instance.Skip();
    }
    #endregion
}
