/*
 * Starts event scripts of many kinds, runs them frame by frame and loads the avatar models they
 * show, as a singleton that is kept alive across scene loads. A start call passes the type,
 * avatar, script and type indices to the static ScriptFile.StartEvent and sets the message mode on
 * both ScriptExecute and Command.Message. It then either runs manager_.Setup in the current
 * display through EventStart, or fades to the TheaterMain display. Update forwards each frame to
 * manager_.Exec, and EventEnd, Cancel and the state queries also go through manager_, so
 * OnInitialize must run before any of them. The avatar coroutines share ShowAvatarIndex and the
 * ScriptCharacter singleton: each picks costume ids, releases or reuses loaded avatars, and waits
 * for model setup to finish before its callback runs.
 */
namespace Valdezo.EventScript
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using
  UnityEngine;
  using Valdezo.Avatar;
  using Valdezo.AvatarRenderTexture;
  using Valdezo.Data;
  using Valdezo.Debug;
  using Valdezo.Scene;
  using Valdezo.Scene.Avatar.Episode;
  using Valdezo.Scene.CommonUI;
  using Valdezo.Utility;

  /// <summary>
  /// イベントマネージャー.
  /// </summary>
  public class EventManager2 : Singleton<EventManager2>
  {
    //eのチュートリアルデータ退避用
    private int tutorialData;

    public class TutorialData
    {
      public int avatarId;
    }

    /// <summary>
    /// ScriptFile component that OnInitialize adds to this GameObject. Per-frame execution, setup,
    /// download, cancel, cleanup and the end/playing queries all go through it. It stays null until
    /// OnInitialize runs, which is why IsEvent and EventExec test it for null.
    /// </summary>
    private ScriptFile manager_;

    /// <summary>
    /// The message plate_.
    /// </summary>
    private Valdezo.Scene.Avatar.Episode.MessagePlate messagePlate_;

    /// <summary>
    /// The show avatar coroutine.
    /// </summary>
    private IEnumerator showAvatarsCoroutine;


    /// <summary>
    /// イベントタイプ.
    /// </summary>
    public enum EventType
    {
      Debug = 0,
      Episode,
      Avatar,
      Story,
      Tutorial,
      Campaign,
      LoginBonus,
      AvatarInstruction,
      Gacha,
      Event,
      AddCostume,
      EventMenu,
      CampaignMenu,
      AvatarEvent,
    };

    public Valdezo.Scene.CommonUI.Marquee SecondMarquee_
    {
      get
      {
        return secondMarquee_;
      }
      set
      {
        secondMarquee_ = value;
      }
    }
    
    private Valdezo.Scene.CommonUI.Marquee secondMarquee_;

    /// <summary>
    /// Avatar id most recently handed to ScriptCharacter.SetupAvatar. Each ShowAvatar variant
    /// writes it just before that call and passes it back as the argument. OnInitialize starts it
    /// at 1, and ShowAvatarFromPlayerAvatarId can set it to 0 when the player avatar is not found.
    /// </summary>
    public int ShowAvatarIndex
    {
      get;
      set;
    }

    /// <summary>
    /// 初期化処理.
    /// </summary>
    public override void OnInitialize()
    {
      // Loads the prefab from Resources, instantiates it at the origin and parents it under this
      // singleton. Because of that parenting it stays alive together with this object once
      // DontDestroyOnLoad has run below.
      GameObject objSample = (GameObject)Resources.Load("Prefab/EventManager");
      GameObject objInstance = Instantiate(objSample, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
      objInstance.name = "EventManager";
      objInstance.transform.SetParent(EventManager2.Instance.transform);
      
      AvatarRenderTextureManager.Instance.isCalculateRectangle_ = false;
      
      // The ScriptFile component is created and initialized here, before anything else can call
      // manager_. StartScript, IsPlaying, IsEnd and Cancel dereference it without a null check.
      manager_ = gameObject.AddComponent<ScriptFile>();
      manager_.Initialize();
      
      // ダウンロードにアバターの情報が必要なので
      ShowAvatarIndex = 1;
      // Preserving this component keeps its whole GameObject across scene loads, together with the
      // child EventManager instance and the ScriptFile component. Event state therefore carries
      // over from one scene to the next.
      DontDestroyOnLoad(this);
    }

    public void InitializeLoader()
    {
    }

    /// <summary>
    /// tutorialData holds the id from the last Set call. Get returns 0 before any Set and after
    /// ClearTutorialSelectedAvatarId, so 0 reads as no selection.
    /// </summary>
    public void SetTutorialSelectedAvatarId(int avatarId)
    {
      tutorialData = avatarId;
    }
    public int GetTutorialSelectedAvatarId()
    {
      return tutorialData;
    }
    public void ClearTutorialSelectedAvatarId()
    {
      tutorialData = 0;
    }
    /// <summary>
    /// Looks up TheaterMainDisplay by object name and caches its MessagePlate component. It then
    /// loads an empty MessageData into the plate and hides it. If the display or its component is
    /// absent, messagePlate_ keeps its earlier value, which starts as null. EventEnd reads
    /// messagePlate_, so Setup has to have found the display first.
    /// </summary>
    public void Setup()
    {
      GameObject obj = GameObject.Find("TheaterMainDisplay");
      if (obj != null && obj.GetComponent<TheaterMainDisplay>() != null)
      {
        var msgPlate = obj.GetComponent<TheaterMainDisplay>().GetMessagePlate();
        var data = new MessageData(string.Empty, string.Empty);
        messagePlate_ = msgPlate.GetComponent<Valdezo.Scene.Avatar.Episode.MessagePlate>();
        messagePlate_.SetMessage(data);
        messagePlate_.IsVisible = false;
      }
    }

    /// <summary>
    /// クリーンアップ.
    /// </summary>
    public void Cleanup()
    {
    }

    /// <summary>
    /// Tears down the ScriptCharacter and releases avatar objects with -1 before raising the static
    /// ScriptExecute.ForceEnd flag. Script execution picks up that flag on its next step.
    /// </summary>
    public void Skip()
    {
      Singleton<ScriptCharacter>.Instance.Cleanup();
      AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
      ScriptExecute.ForceEnd = true;
    }

    /// <summary>
    /// Forwards the int-taking callback to ScriptCharacter, which raises it when a motion ends.
    /// This class keeps no copy of it.
    /// </summary>
    public void SetMotionEnd(System.Action<int> motionEnd)
    {
      Singleton<ScriptCharacter>.Instance.SetNotificationMotionEnd(motionEnd);
    }

    /// <summary>
    /// Downloads costumes for a list of gacha script ids one at a time. For each id it registers a
    /// Gacha event with ScriptFile.StartEvent, then waits for manager_.DownloadGachaCostume to
    /// finish. An empty list yields nothing and the coroutine ends at once. The initial value of
    /// scriptIndex is always overwritten by the first entry.
    /// </summary>
    public IEnumerator DownloadGachaCostume(bool isNotCheackUpdate, List<int> scriptList)
    {
      int scriptIndex = 1;

      for (int i = 0; i < scriptList.Count; i++)
      {
        bool clearSetting = false;
        // Only the last entry passes clearSetting as true. For the list {1, 2, 3} the flags are
        // false, false, true, so the setting is cleared once, after the final download.
        if(i == scriptList.Count -1)
        {
          clearSetting = true;
        }
        scriptIndex = scriptList[i];
        ScriptFile.StartEvent(ScriptFile.EventType.Gacha,
                              -1,
                               scriptIndex,
                               -1,
                               null,
                              GameManager.Displays.None);
        // Waiting on each download before the next StartEvent runs keeps the script ids strictly
        // sequential. Only one download is in flight at a time.
        yield return StartCoroutine(manager_.DownloadGachaCostume(isNotCheackUpdate, clearSetting));
      }
    }
    

    /// <summary>
    /// Starts the types that need no type index; typeIndex is always -1 here. Types that start in
    /// place (Avatar, LoginBonus, AvatarInstruction, Gacha, AddCostume, AvatarEvent) set Marquee
    /// mode and call EventStart. Story, Episode, Tutorial and Event set MessagePlate mode and fade
    /// to TheaterMain on black instead. Debug, Campaign, EventMenu and CampaignMenu match no case
    /// here, so nothing is registered and endAction is never passed on.
    /// </summary>
    public void StartScript(EventManager2.EventType type,
                            int avatarIndex,
                            int scriptIndex,
                            Action endAction = null,
                            GameManager.Displays display = GameManager.Displays.None)
    {
      Valdezo.Debug.Log.Debug("ScriptId=" + scriptIndex.ToString("000"));

      // A script that is already playing does not block the new start. This check only writes an
      // empty debug line.
      if (IsPlaying())
      {
        Valdezo.Debug.Log.Debug(string.Empty);
      }
      
      // スクリプト種別によってダウンロードが変わるので
      switch (type)
      {
        case EventManager2.EventType.Story:
        {
          // Story ignores avatarIndex and passes -1 in the avatar slot. It uses the caller's
          // display argument.
          ScriptFile.StartEvent(ScriptFile.EventType.Story,
                                -1,
                                scriptIndex,
                                -1,
                                endAction,
                                display);
          // Both static MessType fields are set together in every case, so the executor and the
          // Message command use the same output, plate or marquee.
          ScriptExecute.MessType = ScriptExecute.MessageType.MessagePlate;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.MessagePlate;
          GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true, null);
          break;
        }
        case EventManager2.EventType.Episode:
        {
          ScriptFile.StartEvent(ScriptFile.EventType.Episode,
                                avatarIndex,
                                scriptIndex,
                                -1,
                                endAction,
                                display);
          ScriptExecute.MessType = ScriptExecute.MessageType.MessagePlate;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.MessagePlate;
          GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true, null);
          break;
        }
        case EventManager2.EventType.Avatar:
        {
          // Avatar is the only case that records SaveFlag before starting. Note that it passes
          // scriptIndex first and avatarIndex second.
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          Singleton<AvatarBehaviourManager>.Instance.SaveFlag(scriptIndex, avatarIndex);
          ScriptFile.StartEvent(ScriptFile.EventType.Avatar, avatarIndex, scriptIndex, -1, endAction, display);
          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
          break;
        }
        case EventManager2.EventType.Tutorial:
        {
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;
          // Tutorial passes scriptIndex in the avatar slot and -1 as the script index, and
          // switches the camera to Story mode rather than Menu.
          ScriptFile.StartEvent(ScriptFile.EventType.Tutorial, scriptIndex, -1, -1, endAction, display);
          ScriptExecute.MessType = ScriptExecute.MessageType.MessagePlate;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.MessagePlate;
          Valdezo.Scene.GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.TheaterMain, Color.black, true, null);
          break;
        }
        case EventManager2.EventType.LoginBonus:
        {
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          // LoginBonus ignores avatarIndex and starts in place with a Menu camera and a marquee.
          ScriptFile.StartEvent(ScriptFile.EventType.LoginBonus,
                                -1,
                                scriptIndex,
                                -1,
                                endAction,
                                display);
          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
          break;
        }
        case EventManager2.EventType.AvatarInstruction:
        {
          // AvatarInstruction passes -1 as the script index. It also ignores the display argument
          // and passes GameManager's current display.
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          //episodeAvatarScriptDisplay演出のときは displayを渡してあげる
          ScriptFile.StartEvent(ScriptFile.EventType.AvatarInstruction,
                                avatarIndex,
                                -1,
                                -1,
                                endAction,
                                GameManager.Instance_.CurrentDisplay_);

          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
          break;
        }
        case EventManager2.EventType.Gacha:
        {
          // Gacha, like AvatarInstruction, uses the current display rather than the display
          // argument.
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          //episodeAvatarScriptDisplay演出のときは displayを渡してあげる
          ScriptFile.StartEvent(ScriptFile.EventType.Gacha,
                                avatarIndex,
                                scriptIndex,
                                -1,
                                endAction,
                                GameManager.Instance_.CurrentDisplay_);

          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
          break;
        }
        // Event leaves the camera mode as it is and fades to TheaterMain with the caller's
        // display. It is also handled, with a real type index, by the other overload.
        case EventManager2.EventType.Event:
        {
          //演出ごとに行う
          ScriptFile.StartEvent(ScriptFile.EventType.Event,
                                avatarIndex,
                                scriptIndex,
                                -1,
                                endAction,
                                display);
          ScriptExecute.MessType = ScriptExecute.MessageType.MessagePlate;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.MessagePlate;
          Valdezo.Scene.GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.TheaterMain, Color.black, true, null);
          break;
        }
        // AddCostume uses the current display. Its break sits after the block, with the same
        // effect as the other cases.
        case EventType.AddCostume:
        {
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          ScriptFile.StartEvent(ScriptFile.EventType.AddCostume,
                                avatarIndex,
                                scriptIndex,
                                -1,
                                endAction,
                                GameManager.Instance_.CurrentDisplay_);

          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
        }
        break;
        // AvatarEvent follows the same in-place marquee pattern as Gacha.
        case EventType.AvatarEvent:
          {
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          //episodeAvatarScriptDisplay演出のときは displayを渡してあげる
          ScriptFile.StartEvent(ScriptFile.EventType.AvatarEvent,
                                avatarIndex,
                                scriptIndex,
                                -1,
                                endAction,
                                GameManager.Instance_.CurrentDisplay_);
          //演出ごとに決める
          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
          break;
        }
      }
    }

    /// <summary>
    /// Overload for the types that need a type index: EventMenu, Event, CampaignMenu and Campaign.
    /// Every other type falls through the switch and does nothing.
    /// </summary>
    public void StartScript(EventManager2.EventType type,
                            int avatarIndex,
                            int scriptIndex,
                            int typeIndex,
                            Action endAction = null,
                            GameManager.Displays display = GameManager.Displays.None)
    {
      Valdezo.Debug.Log.Debug("ScriptId=" + scriptIndex.ToString("000"));

      if (IsPlaying())
      {
        Valdezo.Debug.Log.Debug(string.Empty);
      }

      // スクリプト種別によってダウンロードが変わるので
      switch (type)
      {
        // EventMenu and CampaignMenu start in place from the current display with a Menu camera
        // and a marquee.
        case EventManager2.EventType.EventMenu:
        {
            Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

            ScriptFile.StartEvent(ScriptFile.EventType.EventMenu,
                                  avatarIndex,
                                  scriptIndex,
                                  typeIndex,
                                  endAction,
                                  GameManager.Instance_.CurrentDisplay_);
            ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
            Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
            EventStart();
            break;
        }
        case EventManager2.EventType.Event:
        {
          //演出ごとに行う
          ScriptFile.StartEvent(ScriptFile.EventType.Event,
                                avatarIndex,
                                scriptIndex,
                                typeIndex,
                                endAction,
                                display);
          ScriptExecute.MessType = ScriptExecute.MessageType.MessagePlate;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.MessagePlate;
          GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true, null);
          break;
        }
        case EventManager2.EventType.CampaignMenu:
        {
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;

          ScriptFile.StartEvent(ScriptFile.EventType.CampaignMenu,
                                avatarIndex,
                                scriptIndex,
                                typeIndex,
                                endAction,
                                GameManager.Instance_.CurrentDisplay_);
          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          EventStart();
          break;
        }
        // Campaign mixes the two patterns: marquee messages and a Story camera, but it still fades
        // to TheaterMain instead of calling EventStart.
        case EventManager2.EventType.Campaign:
        {
          //演出ごとに行う
          Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;

          ScriptFile.StartEvent(ScriptFile.EventType.Campaign,
                                avatarIndex,
                                scriptIndex,
                                typeIndex,
                                endAction,
                                display);
          ScriptExecute.MessType = ScriptExecute.MessageType.Marquee;
          Valdezo.EventScript.Command.Message.MessType = Valdezo.EventScript.Command.Message.MessageType.Marquee;
          //↓の処理はTutorialと一緒
          GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterMain, Color.black, true, null);
          break;
        }
      }
    }

    /// <summary>
    /// Only the Avatar type is checked. The Avatar script is selected through StartEvent with no
    /// callback and display None, then manager_ is asked whether it exists. No message mode is set
    /// and EventStart is not called. Every other type returns false without touching ScriptFile.
    /// </summary>
    public bool IsExist(EventManager2.EventType type,
                            int avatarIndex,
                            int scriptIndex)
    {
      bool isExist = false;
      switch (type)
      {
        case EventManager2.EventType.Avatar:
        {
          ScriptFile.StartEvent(ScriptFile.EventType.Avatar,
                                avatarIndex,
                                scriptIndex,
                                -1,
                                null,
                                Valdezo.Scene.GameManager.Displays.None);
          
          isExist = manager_.IsExist();
          
          break;
        }
      }
      return isExist;
    }
	// スクリプト本編を再生する
    public IEnumerator StartScriptForMenu(EventManager2.EventType type,
                            int avatarIndex,
                            int scriptIndex)
    {
      // The flag is cleared before the start, so a ScriptEnd left over from an earlier run cannot
      // end this wait at once. ScriptEnd is passed as endAction, and the loop then yields one
      // frame at a time until it fires. For a type the five-argument StartScript does not handle,
      // no callback is registered, so the wait lasts until something else calls ScriptEnd.
      scriptEnd = false;
      //Scriptは、メニューから発生する演出の物全てになる。
      StartScript(type, avatarIndex, scriptIndex, new System.Action(ScriptEnd), GameManager.Displays.None);
      while (!scriptEnd)
      {
        yield return null;
      }
    }

    /// <summary>
    /// Single flag shared by every StartScriptForMenu wait. Two waits running at once would both
    /// end on the first ScriptEnd.
    /// </summary>
    private bool scriptEnd = false;

    public void ScriptEnd()
    {
      scriptEnd = true;
    }
    /// <summary>
    /// Starts manager_.Setup as a coroutine on this component and returns without waiting for it.
    /// The setup therefore runs on later frames.
    /// </summary>
    public void EventStart()
    {
      StartCoroutine(manager_.Setup());
    }
    /// <summary>
    /// Downloads the gacha costumes for script ids 1, 2 and 3 in order, then waits for
    /// manager_.Setup to finish.
    /// </summary>
    public IEnumerator EventStartTest()
    {
      List<int> tmpList = new List<int>();
      tmpList.Add(1);
      tmpList.Add(2);
      tmpList.Add(3);
      yield return StartCoroutine(DownloadGachaCostume(true, tmpList));
      yield return StartCoroutine(manager_.Setup());
    }

    /// <summary>
    /// イベント終了.
    /// </summary>
    public void EventEnd()
    {
      //メッセージの削除。
      messagePlate_.IsVisible = false;
      // Cleanup runs after the plate is hidden. The static end_ flag is lowered afterwards so the
      // next script does not start already marked as ended.
      manager_.Cleanup();
      ScriptExecuteBase.end_ = false;
    }

    /// <summary>
    /// イベントキャンセル.
    /// </summary>
    public void Cancel()
    {
      manager_.Cancel();
    }

    /// <summary>
    /// Gets the next display.
    /// </summary>
    /// <returns>The next display.</returns>
    public GameManager.Displays GetNextDisplay()
    {
      // Reads the display that ScriptFile holds statically as the next one. The value does not
      // depend on this instance.
      return ScriptFile.NextDisplay;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {
      // Unity calls Update each frame, and this is what advances a running script.
      EventExec();
    }

    /// <summary>
    /// Ons the exec.
    /// </summary>
    public void EventExec()
    {
      // This guard lets Update run safely before OnInitialize has created manager_.
      if(manager_ != null)
      {
        manager_.Exec();
      }
    }

    /// <summary>
    /// Reports only that manager_ has been created, not that a script is running.
    /// </summary>
    public bool IsEvent()
    {
      if (manager_ != null)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// No null check here: calling this before OnInitialize throws a NullReferenceException. The
    /// same holds for IsPlaying.
    /// </summary>
    public bool IsEnd()
    {
      return manager_.IsEnd();
    }

    public bool IsPlaying()
    {
      return manager_.IsPlaying();
    }

    #region Avatar

    /// <summary>
    /// Starts the coroutine show avatar.
    /// </summary>
    /// <param name="avatarId">Avatar identifier.</param>
    public void StartCoroutineShowAvatar(int avatarId)
    {
      // Starts the player-costume ShowAvatar with no callback. This run is not stored in
      // showAvatarsCoroutine, so StopCoroutineShowAvatars cannot stop it.
      StartCoroutine(ShowAvatar(avatarId));
    }

    /// <summary>
    /// Same as the next overload with isRelease fixed to true, so every loaded avatar is released
    /// first.
    /// </summary>
    public void StartCoroutineShowAvatar(int avatarId, int headId, int bodyId, int shoeId, Action Complate = null)
    {
      StartCoroutine(ShowAvatar(avatarId,
                                headId,
                                bodyId,
                                shoeId,
                                true,
                                Complate));
    }

     /// <summary>
     /// isRelease chooses between releasing all loaded avatars and reusing an already loaded one.
     /// The coroutine is untracked.
     /// </summary>
     public void StartCoroutineShowAvatar(int avatarId, int headId, int bodyId, int shoeId, bool isRelease, Action Complate = null)
    {
      StartCoroutine(ShowAvatar(avatarId,
                                headId,
                                bodyId,
                                shoeId,
                                isRelease,
                                Complate));
    }

    /// <summary>
    /// Shows the avatar.
    /// </summary>
    /// <returns>IEnumerator</returns>
    /// <param name="avatarId">Avatar identifier.</param>
    public IEnumerator ShowAvatar(int avatarId, Action complete = null)
    {
      //リクエストしたアバターIDのアバター情報を取得
      PlayerAvatarInfo targetPlayerAvatarInfo = DataManager.PlayerData.AvatarList.Find(delegate(PlayerAvatarInfo obj)
                                                                                            {
        // Find returns null when the player owns no avatar with this master id. All three costume
        // ids then stay 0 and fall back to the CSV defaults below.
        return obj.MasterAvatar.Avatar_id == avatarId;
                                                                                            });

      //アバター情報からコスチュームIDを取得
      int headId = 0;
      int bodyId = 0;
      int footId = 0;

      if (targetPlayerAvatarInfo != null)
      {
        if (targetPlayerAvatarInfo.HeadCostumeInfo != null)
        {
          headId = targetPlayerAvatarInfo.HeadCostumeInfo.CostumeId;
        }
        if (targetPlayerAvatarInfo.BodyCostumeInfo != null)
        {
          bodyId = targetPlayerAvatarInfo.BodyCostumeInfo.CostumeId;
        }
        if (targetPlayerAvatarInfo.FootCostumeInfo != null)
        {
          footId = targetPlayerAvatarInfo.FootCostumeInfo.CostumeId;
        }
      }
      
      // Each slot falls back on its own. For example, if the avatar has head costume 120 and no
      // body info, head stays 120 and body comes from GetBody(avatarId, 0). int.Parse throws if
      // the CSV value is not a number.
      if (headId == 0)
      {
        headId = int.Parse(Singleton<CsvFile>.Instance.GetHead(avatarId, 0));
      }
      if (bodyId == 0)
      {
        bodyId = int.Parse(Singleton<CsvFile>.Instance.GetBody(avatarId, 0));
      }
      if (footId == 0)
      {
        footId = int.Parse(Singleton<CsvFile>.Instance.GetShoe(avatarId, 0));
      }


      Valdezo.Utility.LoadModelIdTuple tempTuple = new LoadModelIdTuple();
      tempTuple.masterAvatarId_ = avatarId;
      tempTuple.headCostumeMasterId_ = headId;
      tempTuple.bodyCostumeMasterId_ = bodyId;
      tempTuple.shoeCostumeMasterId_ = footId;

      // A negative index means no loaded avatar matches this avatar and costume set. In that case
      // the running event and the character are cancelled and everything is released. Otherwise
      // every avatar except this one is removed and the kept one is reinitialized.
      int existIndex = AvatarRenderTextureManager.Instance.avatarParentManager_.SearchExistSameAvatar(tempTuple);
      if (existIndex < 0)
      {
        Cancel();
        Singleton<ScriptCharacter>.Instance.Cancel();
        AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
      }
      else
      {

        AvatarRenderTextureManager.Instance.avatarParentManager_.RemoveWithOutSpecificIndex(avatarId);

        //現在の最新のアバターID以外のアバターをリソース管理から外す(リソース読み込みは決めら内容にクリーンする)
        AvatarParent temp = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarId);
        //再表示の関係OffにしたアバターをOnに
        if (temp != null)
        {
          temp.InitializeOnCarryOver();
        }
      }

      EventManager2.Instance.ShowAvatarIndex = avatarId;
      Singleton<ScriptCharacter>.Instance.SetupAvatar(ShowAvatarIndex);

      List<int> motions = new List<int>();
      // The loop runs once, so only motion 1 is loaded.
      for (int motionCount = 1; motionCount < 2; motionCount++)
      {
        motions.Add(motionCount);
      }

      // After the InitMotion coroutine finishes, IsReadyInitMotion is still polled each frame.
      // Both must be satisfied before the model setup begins.
      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.InitMotion(motions));
      while (!Singleton<ScriptCharacter>.Instance.IsReadyInitMotion)
      {
        yield return null;
      }
      
      // Model setup is followed by three separate readiness polls (IsSetup, IsReady,
      // IsEndSetupModel). All three must hold before the avatar object is fetched.
      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.SetupModel(headId, bodyId, footId));
      while (!Singleton<ScriptCharacter>.Instance.IsSetup())
      {
        yield return null;
      }
      while (!Singleton<ScriptCharacter>.Instance.IsReady())
      {
        yield return null;
      }
      
      while (!Singleton<ScriptCharacter>.Instance.IsEndSetupModel())
      {
        yield return null;
      }

      // If no AvatarParent exists for this id, the callback still runs so callers waiting on it
      // are released. The coroutine then stops before the camera and visibility steps.
      AvatarParent tempAvatar = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarId);
      if(tempAvatar == null)
      {
        if(complete != null)
        {
          Utility.ExecuteAction(complete);
        }
        yield break;
      }
      // The head object and body animator are switched off here and back on after three frames.
      tempAvatar.loader_.headObject_.SetActive(false);  //メガネのバグ対応
      tempAvatar.bodyAnimator_.gameObject.SetActive(false);

      // 3フレーム待つ.
      for (int i = 0; i < 3; i++)
      {
        yield return null;
      }

      tempAvatar.loader_.headObject_.SetActive(true); //メガネのバグ対応
      tempAvatar.bodyAnimator_.gameObject.SetActive(true);

      // Rebind runs after the body is re-enabled, so the animator binds to the reactivated
      // hierarchy.
      tempAvatar.bodyAnimator_.Rebind();

      Singleton<ScriptCharacter>.Instance.MemberCount = 0;


      // Camera, visibility and look-at are set only after MemberCount is reset to 0.
      Singleton<ScriptCharacter>.Instance.SetCamera();
      Singleton<ScriptCharacter>.Instance.SetVisible(0, 0, 1, 1);
      Singleton<ScriptCharacter>.Instance.SetupLookAt();
      
      // A 0.05 second pause before the callback runs.
      yield return new WaitForSeconds(0.05f);
      
      if (complete != null)
      {
        Utility.ExecuteAction(complete);
      }

      yield return null;
    }     


    /// <summary>
    /// Uses the given costume ids as they are, with no player lookup, CSV fallback or same-avatar
    /// search. It skips the IsReadyInitMotion poll and the head/body toggle of the other overload.
    /// After the model is ready it loads motion 1, places the character at the origin facing the
    /// camera, and then runs the callback.
    /// </summary>
    public IEnumerator ShowAvatar(int avatarId, int headCostumeId, int bodyCostumeId, int footCostumeId, bool ReleaseAvatar = true, Action complete = null)
    {
      // 笑顔表示
      AvatarParent.IsSRFacial = false;

      // Releasing cancels the running event and the character and drops all loaded avatars.
      // Keeping them instead reinitializes the existing object for this id, if there is one.
      if (ReleaseAvatar)
      {
        Cancel();
        Singleton<ScriptCharacter>.Instance.Cancel();
        AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
      }
      else
      {
        AvatarParent temp = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarId);
        //再表示の関係OffにしたアバターをOnに
        if(temp != null)
        {
          temp.InitializeOnCarryOver();
        }
      }

      int headId = headCostumeId;
      int bodyId = bodyCostumeId;
      int footId = footCostumeId;

      EventManager2.Instance.ShowAvatarIndex = avatarId;
      Singleton<ScriptCharacter>.Instance.SetupAvatar(ShowAvatarIndex);

      List<int> motions = new List<int>();
      for (int motionCount = 1; motionCount < 2; motionCount++)
      {
        motions.Add(motionCount);
      }
      
      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.InitMotion(motions));
      
      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.SetupModel(headId, bodyId, footId));
      while (!Singleton<ScriptCharacter>.Instance.IsEndSetupModel())
      {
        yield return null;
      }
      Singleton<ScriptCharacter>.Instance.LoadMotion(1);
      Singleton<ScriptCharacter>.Instance.SetVisible(0, 0, 1, 1);

      Singleton<ScriptCharacter>.Instance.MemberCount = 0;
      Singleton<ScriptCharacter>.Instance.SetPosition(new Vector3(0, 0));
      Singleton<ScriptCharacter>.Instance.SetDirectionToCamera();
      Singleton<ScriptCharacter>.Instance.SetupLookAt();

      Utility.ExecuteAction(complete);

      yield return null;
    }

    /// <summary>
    /// Starts the coroutine show avatar.
    /// </summary>
    /// <param name="avatarId">Avatar identifier.</param>
    public void StartCoroutineShowAvatars(int avatarId, int headId, int bodyId, int shoeId, bool isRelease, Action Complate = null)
    {
        // A previous run started from here is stopped first, so only one tracked ShowAvatars runs
        // at a time. The stopped run never reaches its callback.
        StopCoroutineShowAvatars();
        showAvatarsCoroutine = ShowAvatars(avatarId, headId, bodyId, shoeId, isRelease, Complate);
        StartCoroutine(showAvatarsCoroutine);
    }

    /// <summary>
    /// Stops the coroutine show avatars.
    /// </summary>
    public void StopCoroutineShowAvatars()
    {
        // The handle is cleared after stopping, so a second stop call is harmless.
        if(showAvatarsCoroutine != null)
        {
            StopCoroutine(showAvatarsCoroutine);
            showAvatarsCoroutine = null;
        }
    }

    /// <summary>
    /// Shows the avatars.
    /// </summary>
    /// <returns>IEnumerator</returns>
    /// <param name="avatarId">Avatar identifier.</param>
    public IEnumerator ShowAvatars(int avatarId, int headCostumeId, int bodyCostumeId, int footCostumeId, bool ReleaseAvatar = true, Action complete = null)
    {
      // 笑顔表示
      AvatarParent.IsSRFacial = false;
      // Motions are reloaded only after a full release. When the avatars are kept, InitMotion is
      // skipped and the motions already loaded are used.
      bool IsLoadMotions = false;

      if (ReleaseAvatar)
      {
        Cancel();
        Singleton<ScriptCharacter>.Instance.Cancel();
        AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
        // ReleaseAvatarObject - のパラメータが-1の場合はすべてのアバターをリリースする
        IsLoadMotions = true;
      }
      else
      {
        AvatarParent temp = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarId);
        //再表示の関係OffにしたアバターをOnに
        if(temp != null)
        {
          temp.InitializeOnCarryOver();
        }
      }

      int headId = headCostumeId;
      int bodyId = bodyCostumeId;
      int footId = footCostumeId;

      EventManager2.Instance.ShowAvatarIndex = avatarId;
      Singleton<ScriptCharacter>.Instance.SetupAvatar(ShowAvatarIndex);

      if (IsLoadMotions)
      {
        List<int> motions = new List<int>();
        for (int motionCount = 1; motionCount < 2; motionCount++)
        {
          motions.Add(motionCount);
        }
        
        yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.InitMotion(motions));
      }
      
      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.SetupModel(headId, bodyId, footId));
      while (!Singleton<ScriptCharacter>.Instance.IsEndSetupModel())
      {
        yield return null;
      }
      Singleton<ScriptCharacter>.Instance.LoadMotion(1);
      Singleton<ScriptCharacter>.Instance.SetVisible(0, 0, 1, 1);

      Singleton<ScriptCharacter>.Instance.MemberCount = 0;
      Singleton<ScriptCharacter>.Instance.SetPosition(new Vector3(0, 0));
      Singleton<ScriptCharacter>.Instance.SetDirectionToCamera();
      Singleton<ScriptCharacter>.Instance.SetupLookAt();

      Utility.ExecuteAction(complete);

      yield return null;
      // Clears the handle once the run completes, so a later StopCoroutineShowAvatars does not
      // target a finished enumerator.
      showAvatarsCoroutine = null;
    }

    /// <summary>
    /// Looks up a player avatar by its string id and shows it with its equipped costumes. There is
    /// no CSV fallback: a missing avatar leaves the avatar id and all costume ids at 0.
    /// ShowAvatarIndex is set before the same-avatar search rather than after it. The motion and
    /// model steps then match the tuple-based release-or-reuse path used by ShowAvatar.
    /// </summary>
    public IEnumerator ShowAvatarFromPlayerAvatarId(string playerAvatarId, Action complete = null)
    {
      PlayerAvatarInfo playerAvatarInfo = FindData.GetPlayerAvatarInfo(playerAvatarId);
      int avatarId = 0;
      int headId = 0;
      int bodyId = 0;
      int footId = 0;

      if (playerAvatarInfo != null)
      {
        // The avatar id comes from AvatarInfo.AvatarId here, whereas the other lookup matches on
        // MasterAvatar.Avatar_id.
        avatarId = playerAvatarInfo.AvatarInfo.AvatarId;
        if (playerAvatarInfo.HeadCostumeInfo != null)
        {
          headId = playerAvatarInfo.HeadCostumeInfo.CostumeId;
        }
        if (playerAvatarInfo.BodyCostumeInfo != null)
        {
          bodyId = playerAvatarInfo.BodyCostumeInfo.CostumeId;
        }
        if (playerAvatarInfo.FootCostumeInfo != null)
        {
          footId = playerAvatarInfo.FootCostumeInfo.CostumeId;
        }
      }

      Instance.ShowAvatarIndex = avatarId;

      Valdezo.Utility.LoadModelIdTuple tempTuple = new LoadModelIdTuple();
      tempTuple.masterAvatarId_ = avatarId;
      tempTuple.headCostumeMasterId_ = headId;
      tempTuple.bodyCostumeMasterId_ = bodyId;
      tempTuple.shoeCostumeMasterId_ = footId;

      int existIndex = AvatarRenderTextureManager.Instance.avatarParentManager_.SearchExistSameAvatar(tempTuple);
      if (existIndex < 0)
      {
        Cancel();
        Singleton<ScriptCharacter>.Instance.Cancel();
        AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
      }
      else
      {

        AvatarRenderTextureManager.Instance.avatarParentManager_.RemoveWithOutSpecificIndex(avatarId);

        //現在の最新のアバターID以外のアバターをリソース管理から外す(リソース読み込みは決めら内容にクリーンする)
        AvatarParent temp = AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(avatarId);
        //再表示の関係OffにしたアバターをOnに
        if (temp != null)
        {
          temp.InitializeOnCarryOver();
        }
      }

      Singleton<ScriptCharacter>.Instance.SetupAvatar(ShowAvatarIndex);

      List<int> motions = new List<int>();
      for (int motionCount = 1; motionCount < 2; motionCount++)
      {
        motions.Add(motionCount);
      }

      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.InitMotion(motions));

      yield return StartCoroutine(Singleton<ScriptCharacter>.Instance.SetupModel(headId, bodyId, footId));
      while (!Singleton<ScriptCharacter>.Instance.IsEndSetupModel())
      {
        yield return null;
      }
      Singleton<ScriptCharacter>.Instance.LoadMotion(1);
      Singleton<ScriptCharacter>.Instance.SetVisible(0, 0, 1, 1);

      Singleton<ScriptCharacter>.Instance.MemberCount = 0;
      Singleton<ScriptCharacter>.Instance.SetPosition(new Vector3(0, 0));
      Singleton<ScriptCharacter>.Instance.SetDirectionToCamera();
      Singleton<ScriptCharacter>.Instance.SetupLookAt();

      // The callback runs as the last step, with no trailing frame yield.
      Utility.ExecuteAction(complete);
    }
    #endregion Avatar
  }
}
