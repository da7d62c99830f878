/*
 * Loads a compiled event script and drives it through a ScriptEngine. Callers first pick a script
 * through one of the static Start methods, which store the event type, indices, follow-up display
 * and end callback in static state shared by every instance. An instance then runs Initialize to
 * find the engine, Setup to build the file name, fetch the bytes and hand them to the engine, and
 * Exec each frame until the engine reports the end. ScriptParse unpacks the binary in three
 * levels, file into named groups, group into commands, command into text fields, and builds
 * ScriptCommand objects from them.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.AvatarRenderTexture;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene;

namespace Valdezo.EventScript
{
    /// <summary>
    /// Instance fields hold the engine and the names of the current load, while the script bytes
    /// and the selected event live in static fields, so every instance reads and replaces the same
    /// script.
    /// </summary>
    public class ScriptFile : MonoBehaviour
    {
        /// <summary>
        /// Each value's ordinal indexes FolderName, so the two must stay in the same order; a value
        /// added without a folder entry at the same position makes SetupFileName read the wrong
        /// folder or index out of range.
        /// </summary>
        public enum EventType
        {
            Debug,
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
            AvatarEvent,
            EventMenu,
            CampaignMenu,
        }

        private ScriptEngine engine_;
        /// <summary>
        /// Set only after Setup finishes and cleared when the engine ends; Exec does nothing while
        /// it is false.
        /// </summary>
        private bool exec_;

        /// <summary>
        /// Static callback run once when the script ends; Exec clears it when the engine reports a
        /// cancel, so a cancelled script ends without it.
        /// </summary>
        private static System.Action endAction_;
        private static ScriptFile.EventType eventType_;
        private string scriptFile_;
        /// <summary>
        /// Group name looked up inside the loaded file; it equals scriptFile_ except for Avatar
        /// scripts, where one file holds a group per script.
        /// </summary>
        private string scriptName_;
        /// <summary>
        /// Avatar of the last Avatar load; when the next Avatar load names a different avatar,
        /// avatarScriptBinary_ is cleared.
        /// </summary>
        private int avatarIndex_;

        /// <summary>
        /// Bytes of the current script file; static, and set to null at the start of each load,
        /// which is what ScriptSetup waits on.
        /// </summary>
        private static byte[] scriptBinary_;

        private static byte[] avatarScriptBinary_;

        /// <summary>
        /// Per-instance cache keyed by scriptFile_; LoadFromLocal reads it first for every event
        /// type but adds entries only for Avatar events.
        /// </summary>
        private Dictionary<string, byte[]> fileCache_ = new Dictionary<string, byte[]>();

        //ファイルのフォルダ名
        private string[] FolderName =
        {
            "Debug",            //0:Debug
            "Episode",          //1:Episode
            "Avatar",           //2:Avatar
            "Story",            //3:Story
            "Tutorial",         //4:Tutorial
            "Campaign",         //5:Campaign
            "LoginBonus",       //6:LoginBonus
            "AvatarIntroduction", //7:AvatarInstruction
            "Gacha",            //8:Gacha
            "Event",            //9:Event

            "AddCostume",        //10:AddCostume
            "AvatarEvent",       //11:AvatarEvent
            "Event",             //12: EventMenu
            "Campaign",          //13: CampaignMenu

        };

        public static EventType GetEventType()
        {
            return eventType_;
        }
        /// <summary>
        /// Replaces the callback given to StartEvent; StartDebug, StartStory and StartEpisode reset
        /// it to null, so this must be called after them.
        /// </summary>
        public static void SetEndAction(System.Action endAction)
        {
            endAction_ = endAction;
        }
        /// <summary>
        /// Forces the next Avatar load to go through LoadFromLocal instead of reusing
        /// avatarScriptBinary_.
        /// </summary>
        public static void AvatarScriptBinaryClear()
        {
            avatarScriptBinary_ = null;
        }

        /// <summary>
        /// Selection state read by SetupFileName and LoadFromLocal; -1 in AvatarIndex, ScriptIndex
        /// or TypeIndex drops that part from the file name.
        /// </summary>
        public static int ScriptIndex { get; set; }
        public static int AvatarIndex { get; set; }
        public static int TypeIndex { get; set; }
        public static GameManager.Displays NextDisplay { get; set; }
        /// <summary>
        /// LoadFile resets this to false after each local load.
        /// </summary>
        public static bool IsReload { get; set; }

        /// <summary>
        /// Generic entry where every index is passed explicitly, so a TypeIndex other than -1
        /// selects the three-number file name. Unlike the other Start methods it leaves
        /// Message.MessType as it was.
        /// </summary>
        public static void StartEvent(EventType type, int avatarIndex, int scriptIndex, int typeIndex, System.Action endAction = null, GameManager.Displays display = GameManager.Displays.None)
        {
            eventType_ = type;
            AvatarIndex = avatarIndex;
            ScriptIndex = scriptIndex;
            TypeIndex = typeIndex;
            NextDisplay = display;
            endAction_ = endAction;
            // Carry the scriptIndex, avatarIndex to be used in tutorial script parameters
            ScriptExecute.AvatarIndex = avatarIndex;
            ScriptExecute.StoryIndex = scriptIndex;
        }

        /// <summary>
        /// Debug run of one chapter that returns to TheaterTop; clears the end callback and leaves
        /// the ScriptExecute indices untouched.
        /// </summary>
        public static void StartDebug(int chapter)
        {
            endAction_ = null;
            eventType_ = EventType.Debug;
            AvatarIndex = -1;
            TypeIndex = -1;
            ScriptIndex = chapter;
            NextDisplay = GameManager.Displays.TheaterTop;
            EventScript.Command.Message.MessType = EventScript.Command.Message.MessageType.MessagePlate;
        }

        /// <summary>
        /// Story chapter with no avatar or type part, so the file name is Script plus folder plus
        /// chapter; chapter 3 gives ScriptStory_003.
        /// </summary>
        public static void StartStory(int chapter, GameManager.Displays display = GameManager.Displays.TheaterTop)
        {
            endAction_ = null;
            eventType_ = EventType.Story;
            AvatarIndex = -1;
            TypeIndex = -1;
            ScriptIndex = chapter;
            NextDisplay = display;
            EventScript.Command.Message.MessType = EventScript.Command.Message.MessageType.MessagePlate;
            ScriptExecute.AvatarIndex = -1;
            ScriptExecute.StoryIndex = chapter;
        }

        /// <summary>
        /// Episode for one character with TypeIndex -1, so character 5, chapter 12 gives
        /// ScriptEpisode_005_012. It also switches off isCalculateRectangle_ on the render texture
        /// manager.
        /// </summary>
        public static void StartEpisode(int characterId, int chapter, GameManager.Displays display = GameManager.Displays.TheaterTop)
        {
            endAction_ = null;
            eventType_ = EventType.Episode;
            AvatarIndex = characterId;
            ScriptIndex = chapter;
            TypeIndex = -1;
            NextDisplay = display;
            EventScript.Command.Message.MessType = EventScript.Command.Message.MessageType.MessagePlate;
            AvatarRenderTextureManager.Instance.isCalculateRectangle_ = false;
            ScriptExecute.AvatarIndex = characterId;
            ScriptExecute.StoryIndex = chapter;
        }

        /// <summary>
        /// Requires Initialize; Exec picks up the engine's cancel state afterwards and drops
        /// endAction_.
        /// </summary>
        public void Cancel()
        {
            engine_.Cancel();
        }

        /// <summary>
        /// Must run before Setup, IsExist, DownloadGachaCostume and Cancel, which all use engine_;
        /// expects a GameObject named ScriptEngine that carries a ScriptEngine component.
        /// </summary>
        public void Initialize()
        {
            GameObject engineObject = GameObject.Find("ScriptEngine");
            engine_ = engineObject.GetComponent<ScriptEngine>();
            engine_.Initialize();
        }

        /// <summary>
        /// Coroutine that builds the name, loads the bytes, waits for the engine to parse and
        /// select the group, then sets up ScriptCharacter; exec_ is set last so Exec never drives a
        /// half-prepared engine.
        /// </summary>
        public IEnumerator Setup()
        {
            Debug.Log.DebugIM("ScriptIndex:" + ScriptIndex.ToString("000"));
            SetupFileName();
            LoadFile();
            yield return StartCoroutine(ScriptSetup());
            Singleton<ScriptCharacter>.Instance.Setup();
            exec_ = true;
        }

        /// <summary>
        /// スクリプトファイルが存在するか
        /// </summary>
        /// <returns>存在すればtrue</returns>
        public bool IsExist()
        {
            // Loads the file just as Setup does, so it also replaces the shared scriptBinary_ and
            // sets the camera mode and title flags, then asks the engine whether the group named
            // by scriptName_ is present.
            SetupFileName();
            LoadFile();
            var ret = IsExistScript();

            return ret;
        }

        public IEnumerator DownloadGachaCostume(bool isNotCheackUpdate, bool flag)
        {

            // Parses every group of the current file, then passes the group name and both flags
            // through to the engine's costume download coroutine.
            SetupFileName();
            LoadFile();
            engine_.Setup(ref scriptBinary_, ScriptParse.ParseType.ParseAll);
            yield return StartCoroutine(engine_.DownloadGachaCostume(isNotCheackUpdate, scriptName_, ScriptParse.ParseType.ParseAll, flag));
            yield break;
        }

        /// <summary>
        /// Builds scriptFile_ from the static selection, checking TypeIndex first, then
        /// AvatarIndex, then ScriptIndex, with three-digit zero-padded numbers. Gacha with type 2,
        /// avatar 5 and script 12 gives ScriptGacha_002_005_012, and avatar 5 with script -1 gives
        /// ScriptGacha_005. It then sets camera mode, curtain fade and title flags per event type;
        /// types without a branch keep the previous camera mode.
        /// </summary>
        public void SetupFileName()
        {
            string folderName = FolderName[(int)eventType_];
            // The menu types share a FolderName entry with their base type, so a suffix tells them
            // apart: EventMenu reads folder EventMenu and CampaignMenu reads CampaignM.
            if(eventType_ == EventType.EventMenu)
            {
                folderName += "Menu";
            }
            if(eventType_ == EventType.CampaignMenu)
            {
                folderName += "M";
            }
            if(TypeIndex != -1)
            {
                scriptFile_ = "Script" + folderName + "_" + TypeIndex.ToString("000") + "_" +
                    AvatarIndex.ToString("000") + "_" + ScriptIndex.ToString("000");
            }
            else if(AvatarIndex == -1)
            {
                // Story/Tutorial setting
                scriptFile_ = "Script" + folderName + "_" +
                    ScriptIndex.ToString("000");
            }
            else if(ScriptIndex == -1)
            {
                scriptFile_ = "Script" + folderName + "_" +
                    AvatarIndex.ToString("000");
            }
            else
            {
                scriptFile_ = "Script" + folderName + "_" +
                    AvatarIndex.ToString("000") + "_" + ScriptIndex.ToString("000");
            }
            scriptName_ = scriptFile_;

            // Cleared for every type, then set again only for Story and Episode.
            ScriptExecute.TitleEnable = false;
            if (eventType_ == EventType.Debug)
            {
                Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;
            }
            else if (eventType_ == EventType.Tutorial)
            {
                Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;
            }
            else if (eventType_ == EventType.Story)
            {
                Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;
                // The curtain fade-in is skipped unless DebugParam AutoPlay is on.
                CommonUIManager.Instance_.Curtain_.IsFadeIn = false;
                ScriptExecute.TitleEnable = true;
                if (Singleton<DebugParam>.Instance.AutoPlay)
                {
                    CommonUIManager.Instance_.Curtain_.IsFadeIn = true;
                }
            }
            else if (eventType_ == EventType.Episode)
            {
                Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;
                CommonUIManager.Instance_.Curtain_.IsFadeIn = false;
                ScriptExecute.TitleEnable = true;
                if (Singleton<DebugParam>.Instance.AutoPlay)
                {
                    CommonUIManager.Instance_.Curtain_.IsFadeIn = true;
                }
            }
            else if (eventType_ == EventType.Avatar)
            {
                Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Menu;


                // A different avatar invalidates the reused avatar bytes, so LoadFile reads the
                // new avatar's file.
                if (avatarIndex_ != AvatarIndex)
                {
                    AvatarScriptBinaryClear();
                }
                avatarIndex_ = AvatarIndex;
                // Overrides the generic name: the file is per avatar and the script index picks a
                // group in it, so avatar 5, script 12 reads ScriptAvatar_005 and runs group
                // ScriptAvatar_005_012.
                scriptFile_ = "ScriptAvatar_" + AvatarIndex.ToString("000");
                scriptName_ = "ScriptAvatar_" + AvatarIndex.ToString("000") + "_" + ScriptIndex.ToString("000");
            }
            else if (eventType_ == EventType.Campaign)
            {
                // キャンペーンイベント用のスクリプト
                Singleton<ScriptCharacter>.Instance.CmrMode = ScriptCharacter.CameraMode.Story;
            }
        }

        public void LoadFile()
        {
            // Nulled first so ScriptSetup waits for the new bytes; Avatar events reuse
            // avatarScriptBinary_ when it is set, and all other loads go to LoadFromLocal.
            scriptBinary_ = null;

            if (eventType_ == EventType.Avatar && (avatarScriptBinary_ != null))
            {
                scriptBinary_ = avatarScriptBinary_;
            }
            else
            {
                LoadFromLocal();
                IsReload = false;
            }
        }

        public IEnumerator ScriptSetup()
        {
            // Polls once per frame until scriptBinary_ is non-null, then records the group name
            // with SmartBeat before the engine parses.
            while (scriptBinary_ == null)
            {
                yield return null;
            }
            SmartBeat.SmartBeat.addExtraData("ScriptId", scriptName_);
            // Avatar and AvatarEvent files hold many groups, so only the requested one is parsed;
            // other types parse all groups and then pick one.
            if (eventType_ == EventType.Avatar || eventType_ == EventType.AvatarEvent)
            {
                engine_.Setup(ref scriptBinary_, ScriptParse.ParseType.ParseOne);
                yield return StartCoroutine(engine_.SetGroup(scriptName_, ScriptParse.ParseType.ParseOne));
            }
            else
            {
                engine_.Setup(ref scriptBinary_, ScriptParse.ParseType.ParseAll);
                yield return StartCoroutine(engine_.SetGroup(scriptName_, ScriptParse.ParseType.ParseAll));
            }
            // The coroutine ends only once the engine reports ready, so Exec can start right after
            // Setup.
            while (!engine_.IsReady())
            {
                yield return null;
            }
        }

        public bool IsExistScript()
        {
            // Rebinds the engine to the current bytes before the lookup, so LoadFile must have run
            // first.
            engine_.Setup(ref scriptBinary_, ScriptParse.ParseType.ParseOne);
            return engine_.IsExistGroup(scriptName_, ScriptParse.ParseType.ParseAll);
        }

        public void Cleanup()
        {
            // Releases the 2D and 3D script characters, calls ReleaseAvatarObject(-1), stops BGM
            // with a 0.05 fade except during the tutorial, and then forces a garbage collection.
            Singleton<ScriptCharacter2d>.Instance.Cleanup();
            Singleton<ScriptCharacter>.Instance.Cleanup();
            AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);
            if (eventType_ != EventType.Tutorial)
            {
                MainSoundManager.Instance_.StopBGM(0.05f);
            }

            GC.Collect();
        }

        /// <summary>
        /// Maps the event type to an asset Format and fetches the bytes from AssetDownloadManager,
        /// choosing the path parts with the same order of checks as SetupFileName. ext is .fast
        /// unless ScriptParse.Type is 0 and goes on the last numeric part, so Episode with avatar
        /// 5, chapter 12 requests parts 005 and 012.fast.
        /// </summary>
        public void LoadFromLocal()
        {
            scriptBinary_ = null;

            // Every EventType has a case below, so this initial value only covers values outside
            // the enum.
            Format format = Format.ScriptDebug;
            switch (eventType_)
            {
                case EventType.Debug:
                    format = Format.ScriptDebug;
                    break;
                case EventType.Episode:
                    format = Format.ScriptEpisode;
                    break;
                case EventType.Avatar:
                    format = Format.ScriptAvatar;
                    break;
                case EventType.Story:
                    format = Format.ScriptStory;
                    break;
                case EventType.Tutorial:
                    format = Format.ScriptTutorial;
                    break;
                case EventType.Campaign:
                    format = Format.ScriptCampaign;
                    break;
                case EventType.LoginBonus:
                    format = Format.ScriptLoginBonus;
                    break;
                case EventType.AvatarInstruction:
                    format = Format.ScriptAvatarIntroduction;
                    break;
                case EventType.Gacha:
                    format = Format.ScriptGacha;
                    break;
                case EventType.Event:
                    format = Format.ScriptEvent;
                    break;
                case EventType.AddCostume:
                    format = Format.ScriptAddCostume;
                    break;
                case EventType.EventMenu:
                    format = Format.ScriptEventMenu;
                    break;
                case EventType.CampaignMenu:
                    format = Format.ScriptCampaignMenu;
                    break;
                case EventType.AvatarEvent:
                    format = Format.ScriptAvatarEvent;
                    break;
                default:
                    break;
            }
            SmartBeat.SmartBeat.addExtraData("ScriptFileLoad", "start");
            string ext = string.Empty;
            if ( ScriptParse.Type == 0 )
            {
                ext = string.Empty;
            }
            else
            {
                ext = ".fast";
            }
            // Checked before any path rule, keyed by scriptFile_, so an Avatar file is fetched
            // once per instance.
            if (fileCache_.ContainsKey(scriptFile_))
            {
                scriptBinary_ = fileCache_[scriptFile_];
            }
            else if (TypeIndex != -1)
            {
                scriptBinary_ = Singleton<AssetDownloadManager>.Instance.GetScriptFile(format, TypeIndex.ToString("000"),AvatarIndex.ToString("000"), ScriptIndex.ToString("000") + ext);
            }
            else if (AvatarIndex == -1)
            {
                scriptBinary_ = Singleton<AssetDownloadManager>.Instance.GetScriptFile(format, ScriptIndex.ToString("000")+ext, string.Empty, string.Empty);
            }
            else if (ScriptIndex == -1)
            {
                scriptBinary_ = Singleton<AssetDownloadManager>.Instance.GetScriptFile(format, AvatarIndex.ToString("000") + ext, string.Empty, string.Empty);
            }
            else if (eventType_ == EventType.Avatar)
            {
                scriptBinary_ = Singleton<AssetDownloadManager>.Instance.GetScriptFile(format, AvatarIndex.ToString("000") + ext, string.Empty, string.Empty);
            }
            else if (eventType_ == EventType.AvatarEvent)
            {
                scriptBinary_ = Singleton<AssetDownloadManager>.Instance.GetScriptFile(format, AvatarIndex.ToString("000") + ext, string.Empty, string.Empty);
            }
            else
            {
                // The remaining types put avatar and script in separate parts, such as 005 and
                // 012.fast.
                scriptBinary_ = Singleton<AssetDownloadManager>.Instance.GetScriptFile(format, AvatarIndex.ToString("000"), ScriptIndex.ToString("000") + ext, string.Empty);
            }

            // A null result is not logged; an empty array is reported as failed along with the
            // file name.
            if (scriptBinary_ != null)
            {
                if (scriptBinary_.Length == 0)
                {
                    SmartBeat.SmartBeat.addExtraData("ScriptFileLoad", "failed:0 byte:"+scriptFile_);
                }
                else
                {
                    SmartBeat.SmartBeat.addExtraData("ScriptFileLoad", "success");
                }
            }

            if (eventType_ == EventType.Avatar && !fileCache_.ContainsKey(scriptFile_))
            {
                fileCache_.Add(scriptFile_, scriptBinary_);
            }
        }

        public void Exec()
        {
            // Called each frame; advances the engine one step, but only after Setup has finished.
            if ((engine_ != null) && (exec_))
            {
                engine_.Exec();
                // Dropping the callback here means a cancelled script still ends, but the caller's
                // end action is skipped.
                if (engine_.IsCancel())
                {
                    endAction_ = null;
                }
                if (engine_.IsEnd())
                {
                    // Cleared before the callbacks so the end action and the ScriptEffect
                    // notification run once per script.
                    exec_ = false;
                    if (endAction_ != null) endAction_.Invoke();
                    Singleton<ScriptEffect>.Instance.OnMessageEndOrScriptEnd();
                }
            }
        }
        /// <summary>
        /// Both IsEnd and IsPlaying return false before Initialize instead of dereferencing a null
        /// engine.
        /// </summary>
        public bool IsEnd() {
            if(engine_==null) return false;
            return engine_.IsEnd();
        }
        public bool IsPlaying() {
            if(engine_==null) return false;

            return engine_.IsPlaying();
        }
    }

    /// <summary>
    /// One named group: Name is the group's signature, Unpack its unpacker, and ScriptCommand the
    /// commands built from its entries.
    /// </summary>
    public class ScriptGroup
    {
        public string Name { get; set; }
        public LantaNor.Binary.Unpacking Unpack { get; set; }
        public List<ScriptCommand> ScriptCommand { get; set; }
    }

    public class ScriptParameter
    {
        public string command_;
        public List<string> parameter_;

        public ScriptParameter(string cmd, List<string> array)
        {
            command_ = cmd;
            parameter_ = array;
        }
    }

    /// <summary>
    /// Holds the outer unpacker of one script file and, after a full parse, every group. A ParseAll
    /// setup fills scriptGroup_ at once; a ParseOne setup keeps only the unpacker and parses the
    /// wanted group on request.
    /// </summary>
    class ScriptParse
    {
        public enum ParseType
        {
            ParseAll,   //全てのスクリプトを解析
            ParseOne    //指定されたスクリプトのみ解析
        }

        /// <summary>
        /// Static and shared: it picks the parse path here and also the .fast extension in
        /// ScriptFile.LoadFromLocal.
        /// </summary>
        public static int Type = 1; // 0:csv  1:bundle(original format)

        LantaNor.Binary.Unpacking unpack;                          //ロード用

        List<ScriptGroup> scriptGroup_ = new List<ScriptGroup>();         //解析済みスクリプトグループが格納される

        public void setup(ref byte[] bt, ParseType type = ParseType.ParseAll)
        {
            // With Type 0 nothing is parsed and the groups from the previous setup stay in place.
            if (Type == 0)
            {
            }
            else
            {
                setupOriginalFormat(ref bt, type);
            }
        }

        public void setupOriginalFormat(ref byte[] bt, ParseType type = ParseType.ParseAll)
        {
            // The unpacker is replaced on every call, so later lookups read the latest bytes.
            unpack = new LantaNor.Binary.Unpacking(bt);
            if (type == ParseType.ParseAll)
            {
                List<byte[]> scriptGroupList = unpack.GetSource();
                // Cleared before refilling so groups from an earlier file do not remain.
                scriptGroup_.Clear();
                for (int i = 0; i < scriptGroupList.Count; ++i)
                {
                    LantaNor.Binary.Unpacking scriptGroupUnpack = new LantaNor.Binary.Unpacking(scriptGroupList[i]);
                    ScriptGroup sg = new ScriptGroup();
                    sg.Unpack = scriptGroupUnpack;
                    sg.Name = scriptGroupUnpack.GetSignature();
                    sg.ScriptCommand = parseBinary(sg.Name, scriptGroupUnpack);
                    scriptGroup_.Add(sg);
                }
            }
        }

        //指定したスクリプトグループがあるかどうか返送
        public bool IsScriptGroup(string str)
        {
            if (Type == 0)
            {
                for (int i = 0; i < scriptGroup_.Count; ++i)
                {
                    if (scriptGroup_[i].Name == str)
                        return true;
                }
            }
            else
            {
                List<byte[]> scriptGroupList = unpack.GetSource();

                for (var i = 0; i < scriptGroupList.Count; ++i)
                {
                }
            }
            return false;
        }

        //指定されたスクリプトグループをscriptGroupに入れて返送
        public ScriptGroup GetScriptGroup(string str, ParseType type = ParseType.ParseAll)
        {
            // ParseAll only searches the groups built by setupOriginalFormat and returns null if
            // no name matches.
            if (type == ParseType.ParseAll)
            {
                for (var i = 0; i < scriptGroup_.Count; ++i)
                {
                    if (scriptGroup_[i].Name == str) {
                        return scriptGroup_[i];
                    }
                }
            }
            else
            {
                // ParseOne empties scriptGroup_, then reads each group's signature until one
                // equals str and parses only that group; the group is returned but not stored, and
                // null comes back when no name matches.
                List<byte[]> scriptGroupList = unpack.GetSource();
                scriptGroup_.Clear();
                for (var i = 0; i < scriptGroupList.Count; ++i)
                {
                    LantaNor.Binary.Unpacking scriptGroupUnpack = new LantaNor.Binary.Unpacking(scriptGroupList[i]);
                    string name = scriptGroupUnpack.GetSignature();
                    if (name == str) {
                        ScriptGroup sg = new ScriptGroup();
                        sg.Unpack = scriptGroupUnpack;
                        sg.Name = scriptGroupUnpack.GetSignature();
                        sg.ScriptCommand = parseBinary(sg.Name, scriptGroupUnpack);
                        return sg;
                    }
                }
            }
            return null;
        }

        public ScriptGroup GetScriptGroup2(string str)
        {
            // Same lookup as the ParseOne path of GetScriptGroup, whatever parse type was used at
            // setup.
            List<byte[]> scriptGroupList = unpack.GetSource();
            scriptGroup_.Clear();
            for (var i = 0; i < scriptGroupList.Count; ++i)
            {
                LantaNor.Binary.Unpacking scriptGroupUnpack = new LantaNor.Binary.Unpacking(scriptGroupList[i]);
                string name = scriptGroupUnpack.GetSignature();
                if( name == str ) {
                    ScriptGroup sg = new ScriptGroup();
                    sg.Unpack = scriptGroupUnpack;
                    sg.Name = scriptGroupUnpack.GetSignature();
                    sg.ScriptCommand = parseBinary(sg.Name, scriptGroupUnpack);
                    return sg;
                }
            }
            return null;
        }

        public List<ScriptCommand> parseBinary(string scriptName, LantaNor.Binary.Unpacking unpacking)
        {
            // Each entry of the group becomes one ScriptCommand in file order;
            // ScriptCommandFactory.Clear runs once per group before its commands are created.
            List<ScriptCommand> sc = new List<ScriptCommand>();
            List<byte[]> byteList = unpacking.GetSource();

            ScriptCommandFactory.Clear();

            for (var i = 0; i < byteList.Count; ++i)
            {
                LantaNor.Binary.Unpacking cabUnpacking = new LantaNor.Binary.Unpacking(byteList[i]);
                ScriptCommand item = parseBinaryParameter(cabUnpacking);
                sc.Add(item);
            }
            return sc;
        }

        public ScriptCommand parseBinaryParameter(LantaNor.Binary.Unpacking unpacking)
        {
            // Needs at least three fields. The first three are read as ASCII and joined with
            // commas into the command key, so fields A, B, C give A,B,C, and every further field
            // is read as UTF-8 into the parameter list passed to ScriptCommandFactory.Create.
            List<string> tempList = new List<string>();
            List<byte[]> byteList = unpacking.GetSource();                  //byteListは元々AabUnpackingのsourceに入っていたものなので、またRFLib.Binary.Unpackingで解析し直す必要がある

            string str0 = System.Text.Encoding.ASCII.GetString(byteList[0]);
            string str1 = System.Text.Encoding.ASCII.GetString(byteList[1]);
            string str2 = System.Text.Encoding.ASCII.GetString(byteList[2]);
            for (var i = 3; i < byteList.Count; ++i)
            {
                string str = System.Text.Encoding.UTF8.GetString(byteList[i]);
                tempList.Add(str);
            }
            string fullCommand = str0 + "," + str1 + "," + str2;
            ScriptCommand sc = ScriptCommandFactory.Create(fullCommand, tempList);
            return sc;
        }
    }
}
