/*
 * Debug buttons for the theater screens. Each public handler is wired to a UI control and does one
 * of three things: it toggles a static or singleton debug setting, it steps a private counter
 * through a fixed cycle and applies the new value, or it fades to another display through
 * GameManager. The counters keep their position across clicks, so repeated presses walk through
 * effects, cameras, offsets, text speeds and BGM tracks and then wrap. The private iTween helpers
 * start a tween on this object. iTween delivers each per-frame value, by method name, to the
 * matching Update method, which writes it to the avatar texture, the avatar parent or the
 * render-texture camera.
 */
using GameManager = Valdezo.Scene.GameManager;
using CsvFile = Valdezo.Data.CsvFile;
using BodyHeightType = Valdezo.Utility.BodyHeightType;

using Valdezo.AvatarRenderTexture;
using Valdezo.Character;
using Valdezo.Utility;
using Valdezo.EventScript;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.tutorial;
using Valdezo.Data;
using UnityEngine;

public class TheaterDebug : MonoBehaviour {
    /// <summary>
    /// Cycle counters. nowEffectIndex runs 1 to 27, and preEffectIndex holds the last effect
    /// played, with 0 meaning none yet. cameraIndex runs 0 to 4 and positionIndex indexes the
    /// offset table. messageIndex runs 0 to 6 and bgmIndex runs 1 to 6. backIndex only grows, and
    /// gachaCameraIndex follows 0, 1, 2, -1.
    /// </summary>
    private int nowEffectIndex = 1;
    private int preEffectIndex = 0;
    private int cameraIndex = 0;
    private int positionIndex = 0;
    private int messageIndex = 1;
    private int bgmIndex = 1;
    private int backIndex = 1;
    private int gachaCameraIndex = 0;
    public void Test_OnClickBackground() {
        Debug.Log("Test_OnClickBackground");
        var objDebugPanel = GameObject.Find("DebugPanel");
        // The label shows the id about to be applied, zero-padded to three digits, so backIndex 7
        // gives "Id:007". The index is incremented after use with no upper bound, so every later
        // id is passed to SetById as it is.
        objDebugPanel.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "Id:" + backIndex.ToString("000");
        CommonUIManager.Instance_.Background_.SetById(backIndex);
        ++backIndex;
    }
    public void Test_OnClickOrTap0() {
        Debug.Log("Test_OnClickOrTap");
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TitleTop, Color.black, true);
    }
    public void Test_OnClickDebugDisplay() {
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterDebug, Color.black, true);
    }
    public void Test_OnClickTheaterTop() {
        Debug.Log("Test_OnClickTheaterTop");
        var objScriptDebugButton = GameObject.Find("ScriptDebugButton");
        // Both flags are cleared on every call, so only the mode entered below can leave one of
        // them set.
        Singleton<DebugParam>.Instance.IsGotoTheaterTop = false;
        Singleton<DebugParam>.Instance.IsTutorialAutoPlay = false;
        // Modes advance None, ScriptDebug, Viewer, TutorialAutoPlay, then back to None. The
        // label's depth is raised to 4 when leaving None and dropped to 0 on returning. Its text
        // is not changed on the return to None.
        switch (Singleton<DebugParam>.Instance.Mode) {
        case DebugParam.ModeType.None:
            Singleton<DebugParam>.Instance.Mode = DebugParam.ModeType.ScriptDebug;
            Singleton<DebugParam>.Instance.IsGotoTheaterTop = true;
            objScriptDebugButton.GetComponent<UILabel>().depth = 4;
            objScriptDebugButton.GetComponent<UILabel>().text = "ScriptDebug";
            break;
        case DebugParam.ModeType.ScriptDebug:
            Singleton<DebugParam>.Instance.Mode = DebugParam.ModeType.Viewer;
            Singleton<DebugParam>.Instance.IsGotoViewer = true;
            objScriptDebugButton.GetComponent<UILabel>().text = "Viewer";
            break;
        case DebugParam.ModeType.Viewer:
            Singleton<DebugParam>.Instance.Mode = DebugParam.ModeType.TutorialAutoPlay;
            Singleton<DebugParam>.Instance.IsTutorialAutoPlay = true;
            objScriptDebugButton.GetComponent<UILabel>().text = "TutorialAutoPlay";
            break;
        case DebugParam.ModeType.TutorialAutoPlay:
            Singleton<DebugParam>.Instance.Mode = DebugParam.ModeType.None;
            objScriptDebugButton.GetComponent<UILabel>().depth = 0;
            break;
        }
        return;
    }
    public void OnClickEffectPlay() {
        // The previous effect is stopped before the next one plays, so only one cycled effect runs
        // at a time. On the first press preEffectIndex is 0 and nothing is stopped.
        if (this.preEffectIndex != 0) {
            Singleton<ScriptCharacter>.Instance.StopEffect(this.preEffectIndex);
        }
        Singleton<ScriptCharacter>.Instance.PlayEffect(this.nowEffectIndex);
        this.preEffectIndex = this.nowEffectIndex;
        this.nowEffectIndex++;
        // Wraps after 27: playing effect 27 leaves nowEffectIndex at 28, which is reset to 1 for
        // the next press.
        if (27 < this.nowEffectIndex) {
            this.nowEffectIndex = 1;
        }
    }
    public void OnClickCameraPosition() {
        // The counter is cast straight to the enum, so camera types 0 to 4 are applied in order.
        ScriptCharacter.CameraType type = (ScriptCharacter.CameraType)this.cameraIndex;
        Singleton<ScriptCharacter>.Instance.CmrType = type;
        this.cameraIndex++;
        if (4 < this.cameraIndex) {
            this.cameraIndex = 0;
        }
    }
    public void OnClickPosition() {
        // Horizontal offsets are applied in table order, and positionIndex wraps after the sixth
        // entry back to offset 0.
        int[] offsetArray = new int[] {0, -350, -465, -620, -700, -780};
        Singleton<ScriptCharacter>.Instance.SetAvatarTextureHorizontalOffset(offsetArray[this.positionIndex]);
        this.positionIndex++;
        if (offsetArray.Length <= this.positionIndex) {
            this.positionIndex = 0;
        }
    }
    public void OnClickMessageSpeed() {
        var objDebugButton = GameObject.Find("MessageButton");
        var children = objDebugButton.transform.FindChild("Label");
        // The increment comes before the check and before use, so the first press from the initial
        // 1 applies 2. The sequence is then 2, 3, 4, 5, 6, 0, 1, 2 and so on.
        ++this.messageIndex;
        if (6 < this.messageIndex) {
            this.messageIndex = 0;
        }
        // Writes the stored text-speed option directly rather than a separate debug value.
        DataManager.UserPreference.OptionTextSpeed = this.messageIndex;
        children.GetComponent<UILabel>().text = "MESS" + this.messageIndex.ToString();
    }
    public void PlayBgm() {
        // Slot 0 is empty and is never played, because bgmIndex restarts at 1. Entries 1 to 6 are
        // played in turn.
        var bgmArray = new string[] {
            string.Empty,
	        "bgm_001_title",
	        "bgm_002_home",
	        "bgm_003_gakkyoku_play",
	        "bgm_004_story_top",
	        "bgm_005_center_girl",
	        "bgm_006_kanyuu_gacha"
        };
        MainSoundManager.Instance_.StopBGM();
        MainSoundManager.Instance_.PlayBGM(bgmArray[this.bgmIndex]);
        ++this.bgmIndex;
        // After entry 6 is played, the index returns to 1.
        if (6 < this.bgmIndex) {
            this.bgmIndex = 1;
        }
    }
    public void displayProfile() {
        GameObject chara = GameObject.Find("tutorialObject");
        // Acts only when an object named tutorialObject exists in the scene; otherwise the press
        // does nothing.
        if (chara != null) {
            tutorialScript script = chara.GetComponent<tutorialScript>();
            script.profileRegist("天都かなた", "3年 生徒会長", "鴫野睦", "1年 生徒会書記");
        }
    }
    public void OnClickDebugLabel() {
        // The flag is static, so it is shared by every UniversalCharacter. The button label
        // mirrors it as T or F.
        UniversalCharacter.IsDebugText = !UniversalCharacter.IsDebugText;
        var objDebugButton = GameObject.Find("DebugLabelButton");
        var children = objDebugButton.transform.FindChild("Label");
        if (UniversalCharacter.IsDebugText) {
            children.GetComponent<UILabel>().text = "LABEL:T";
        } else {
            children.GetComponent<UILabel>().text = "LABEL:F";
        }
    }
    public void OnClickFormat() {
        var objDebugButton = GameObject.Find("FormatButton");
        var children = objDebugButton.transform.FindChild("Label");
        // Any value other than 1 switches to 1, which shows the BINARY label; 1 switches to 0,
        // which shows JSON.
        if (ScriptParse.Type == 1) {
            ScriptParse.Type = 0;
            children.GetComponent<UILabel>().text = "JSON";
        } else {
            ScriptParse.Type = 1;
            children.GetComponent<UILabel>().text = "BINARY";
        }
    }
    public void OnClickAutoPlay() {
        Singleton<DebugParam>.Instance.AutoPlay = true;
    }
    public void OnClickAutoPlayStory() {
        // Each auto-play variant sets the common AutoPlay flag plus its own flag, and restarts
        // ScriptIndex and AvatarIndex at 1. None of these handlers clears the flags set by the
        // other variants.
        Singleton<DebugParam>.Instance.AutoPlay = true;
        Singleton<DebugParam>.Instance.AutoPlayStory = true;
        Singleton<DebugParam>.Instance.ScriptIndex = 1;
        Singleton<DebugParam>.Instance.AvatarIndex = 1;
    }
    public void OnClickAutoPlayEpisode() {
        Singleton<DebugParam>.Instance.AutoPlay = true;
        Singleton<DebugParam>.Instance.AutoPlayEpisode = true;
        Singleton<DebugParam>.Instance.ScriptIndex = 1;
        Singleton<DebugParam>.Instance.AvatarIndex = 1;
    }
    public void OnClickAutoPlayAction() {
        Singleton<DebugParam>.Instance.AutoPlay = true;
        Singleton<DebugParam>.Instance.AutoPlayAction = true;
        Singleton<DebugParam>.Instance.ScriptIndex = 1;
        Singleton<DebugParam>.Instance.AvatarIndex = 1;
    }
    public void OnClickOnOff() {
        var objDebugMenu = GameObject.Find("DebugMenu");
        var childrenEpisode = objDebugMenu.transform.FindChild("EpisodeSelect");
        // Each of the four panels is flipped from its own current state and skipped if missing.
        // Panels that start in different states therefore stay opposite to each other.
        if (childrenEpisode != null) {
            childrenEpisode.gameObject.SetActive(!childrenEpisode.gameObject.activeSelf);
        }
        var childrenStory = objDebugMenu.transform.FindChild("StorySelect");
        if (childrenStory != null) {
            childrenStory.gameObject.SetActive(!childrenStory.gameObject.activeSelf);
        }
        var childrenAction = objDebugMenu.transform.FindChild("ActionSelect");
        if (childrenAction != null) {
            childrenAction.gameObject.SetActive(!childrenAction.gameObject.activeSelf);
        }
        var childrenSelect = objDebugMenu.transform.FindChild("DebugSelect");
        if (childrenSelect != null) {
            childrenSelect.gameObject.SetActive(!childrenSelect.gameObject.activeSelf);
        }
    }
    public void Test_OnClickOrTap1() {
        Debug.Log("Test_OnClickOrTap1");
        // The current index is used first and then advanced, repeating the sequence 0, 1, 2, -1.
        // Any other value matches no case and stays fixed.
        Singleton<ScriptCamera>.Instance.ChangeGachaCamera(this.gachaCameraIndex, BodyHeightType.Third);
        switch (this.gachaCameraIndex) {
        case 0:
            this.gachaCameraIndex = 1;
            break;
        case 1:
            this.gachaCameraIndex = 2;
            break;
        case 2:
            this.gachaCameraIndex = -1;
            break;
        case -1:
            this.gachaCameraIndex = 0;
            break;
        }
    }
    public void Test_OnClickOrTap2() {
        Debug.Log("Test_OnClickOrTap2");
        // SetupEffect2 is a coroutine, so it runs on this component and stops if this GameObject
        // is deactivated or destroyed.
        StartCoroutine(Singleton<ScriptCharacter>.Instance.SetupEffect2("cheer_flare"));
    }
    public void Test_OnClickOrTap3() {
        Debug.Log("Test_OnClickOrTap3");

        var StartPosition = new Vector3(0f, 0f, 0f);
        var EndPosition = new Vector3(0f, -0.15f, 1f);
	    float MoveTime = 2f;
        // Tweens the avatar parent from the origin to 0.15 below and 1 unit forward over two
        // seconds.
        SetMoveAvatarPosition(StartPosition, EndPosition, MoveTime);
    }

    private void FadeOutObject(float FadeOutTime) {
        // iTween sends each interpolated alpha, from 1 to 0, to the method named in "onupdate" on
        // this object. That string must therefore match UpdateFadeOutObj exactly.
        iTween.ValueTo(gameObject, iTween.Hash(
                             "from", 1.0f, "to", 0.0f,
                             "time", FadeOutTime,
                             "onupdate", "UpdateFadeOutObj"));
    }

    private void UpdateFadeOutObj(float value) {
        // The Texture child is looked up again on every tween update. Only alpha varies, and RGB
        // is forced to white.
        UITexture avatarTexture = CommonUIManager.Instance_.Avatar_.transform.FindChild("Texture").gameObject.GetComponent<UITexture>();
        var color = new Color(1f, 1f, 1f, value);
        avatarTexture.color = color;
        return;
    }

    private void SetMoveAvatarPosition(Vector3 StartPosition, Vector3 EndPosition, float MoveTime) {
        // Vector3 endpoints make iTween send Vector3 values, which UpdateAvatarPos applies as the
        // avatar parent's world position.
        iTween.ValueTo(gameObject, iTween.Hash(
                             "from", StartPosition, "to", EndPosition,
                             "time", MoveTime,
                             "onupdate", "UpdateAvatarPos"));
    }
    private void UpdateAvatarPos(Vector3 value) {
        AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position = value;
        return;
    }
    private void SetMoveCameraPosition(Vector3 StartPosition, Vector3 EndPosition, float MoveTime) {
        iTween.ValueTo(gameObject, iTween.Hash(
                             "from", StartPosition, "to", EndPosition,
                             "time", MoveTime,
                             "onupdate", "UpdateCameraPos"));
    }

    private void SetMoveAvatarHeight(float StartHeight, float EndHeight, float MoveTime) {
        iTween.ValueTo(gameObject, iTween.Hash(
                             "from", StartHeight, "to", EndHeight,
                             "time", MoveTime,
                             "onupdate", "UpdateAvatarHeight"));
    }
    private void UpdateAvatarHeight(float value) {
        // Only the y component comes from the tween. x and z are overwritten with 0, so any
        // horizontal placement of the avatar parent is lost while this runs.
        var position = new Vector3(0f, value, 0f);
        AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position = position;
        return;
    }

    private void SetMoveAvatarDistance(float StartDistance, float EndDistance, float MoveTime) {
        iTween.ValueTo(gameObject, iTween.Hash(
                             "from", StartDistance, "to", EndDistance,
                             "time", MoveTime,
                             "onupdate", "UpdateAvatarDistance"));
    }
    private void UpdateAvatarDistance(float value) {
        // Like the height tween, this replaces the whole position, so x and y become 0.
        var distance = new Vector3(0f, 0f, value);
        AvatarRenderTextureManager.Instance.avatarParentManager_.transform.position = distance;
        return;
    }

    private void UpdateCameraPos(Vector3 value) {
        // Moves the render-texture camera in world space and is driven by the tween that
        // SetMoveCameraPosition starts.
        AvatarRenderTextureManager.Instance.avatarCameraManger_.renderTexCamera_.transform.position = value;
        return;
    }
    public void Test_OnClickOrTap4() {
        Debug.Log("Test_OnClickOrTap4");
        // Uses the static counter declared at the end of the class, not a parameter. The counter
        // grows without limit and is shared by all instances.
        Singleton<ScriptCharacter>.Instance.SetLipSync(index);
        index++;
    }
    public void Test_OnClickOrTap5() {
        Debug.Log("Test_OnClickOrTap5");
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true);
    }
    public void Test_OnClickOrTap6(int index) {
        Debug.Log("Test_OnClickOrTap6");
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true);
   }
    public void Test_OnDoubleClickOrTap() {
        Debug.Log("Test_OnDoubleClickOrTap");
    }
    public void Test_OnClickDebug(int index) {
        // Always starts script debug entry 1, whatever index is passed in.
        this.StartScriptDebug(1);
    }
    void StartScriptDebug(int index) {
        // The index logged here is whatever ScriptFile.StartDebug left in ScriptIndex.
        ScriptFile.StartDebug(index);
        Debug.Log("debug_" + ScriptFile.ScriptIndex.ToString());
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true);
    }
    void StartScriptStory(int index) {
        // Story scripts are addressed at an offset of 1000, so index 5 selects 1005. Episodes
        // below use 2000, so 5 gives 2005.
        ScriptFile.ScriptIndex = index + 1000;
        Debug.Log("story_" + ScriptFile.ScriptIndex.ToString());
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true);
    }
    void StartScriptEpisode(int index) {
        ScriptFile.ScriptIndex = index + 2000;
        Debug.Log("episode_" + ScriptFile.ScriptIndex.ToString());
        GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true);
    }

    /// <summary>
    /// The field is static, so the lip-sync counter lasts for the life of the process rather than
    /// one component.
    /// </summary>
    private static int index = 0;
}
