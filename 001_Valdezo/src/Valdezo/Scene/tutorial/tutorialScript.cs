/*
 * Runs the tutorial overlays on top of several scenes. initTutorial reads the name of this
 * object's parent UI root and, while the stored tutorial state is below TutorialFinished, starts
 * the matching steps: finger pointers, bonus effects, centre-girl screens, the introduction, or
 * the home message plate. Each spawner instantiates its prefab from Resources into the shared go_
 * slot only when go_ is null, so a caller must clear go_ (as initTutorial does, or tutorialFin)
 * before a different prefab can be created. Update fades and scales go_ after tutorialDisplay
 * starts a show or hide. The guide dialogues set scriptState_, which scriptFinCheck advances. The
 * static Logger4TutorialEvent sends a new tutorial state to the server and stores it locally, but
 * only when the state moves forward; it then runs the caller's continuation.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using JsonFx.Json;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha;
using Valdezo.External.Fox;



namespace Valdezo.Scene.tutorial
{
    public class tutorialScript : MonoBehaviour
    {
        /// <summary>
        /// Selects the texture set that setIntroduction loads: the first value loads the key "1"
        /// into all four cachers and the second loads "2".
        /// </summary>
        public enum StudentCouncil
        {
            KANATA_AMATU,
            MUTSUMI_SHIGINO,
        }

        public enum avatarInfoType : int
        {
        	Left  =  0,
            Right =  1,
        }

        public enum RequestType
        {
            Serif,
            Voice,
        }


        /// <summary>
        /// Resources folder prefix that is joined to a prefab name. For example, path_ +
        /// "fingerAction" loads "Prefab/Tutorial/fingerAction".
        /// </summary>
        private const string path_                          = "Prefab/Tutorial/";

        /// <summary>
        /// Full Resources path used on its own by setMessageFrame; it is not joined to path_.
        /// </summary>
        private const string messagePlatePath_              = "Prefab/Avatar/AvatarEpisode/MessagePlate";

        //吹き出し(イベント終了時まで表示)
        private tutorialScript.tutorialEventProgressDelegate tutorialEventProgressDelegate_;

        //吹き出し(進行)
        private tutorialScript.tutorialEventCompleteDelegate tutorialEventCompleteDelegate_;



        /// <summary>
        /// Stores the callback that tutorialEventProcess runs. It stays set until replaced, so
        /// every later tutorialEventProcess call runs it again. Passing nothing clears it.
        /// </summary>
        public void setTutorialEventProgressDelegate( tutorialScript.tutorialEventProgressDelegate _delegate = null )
        {
            tutorialEventProgressDelegate_ = _delegate;
        }

        /// <summary>
        /// Stores the callback for tutorialEventFin. That method runs it and then clears it, so a
        /// registered callback fires at most once per registration.
        /// </summary>
        public void setTutorialEventCompleteDelegate( tutorialScript.tutorialEventCompleteDelegate _delegate = null )
        {
            tutorialEventCompleteDelegate_ = _delegate;
        }



        /// <summary>
        /// Single slot for the current tutorial prefab instance. Every spawner (fingerEffect, room,
        /// bonusEffect, profileRegist, centerGirlSelect, introduction) instantiates only while this
        /// is null and otherwise reuses whatever it already holds. The held object therefore
        /// decides which children the findDeep calls inside go_ can reach. Update fades it, and
        /// tutorialFin destroys and clears it.
        /// </summary>
        private GameObject go_;

        /// <summary>
        /// Reset to false each time profileRegist builds the registration form.
        /// </summary>
        public bool isRegist { get; set; }

        public int debugEventID_ { get; set; }

        /// <summary>
        /// Filled by initTutorial from the parent's name. It selects which of initTutorial's scene
        /// branches run.
        /// </summary>
        [SerializeField]
        private string parentName_;

        [SerializeField]
        private UIAtlas uiAtlas_;

        /// <summary>
        /// Root of the common UI, found by absolute path in initTutorial and fingerEffect. The
        /// setTutorial* methods search it for the header, menu, marquee and avatar texture, so one
        /// of those two methods must run before them.
        /// </summary>
        [SerializeField]
        private GameObject uiManager = null;

        [SerializeField]
        private GameObject uiAvatar = null;

        [SerializeField]
        private GameObject uiMarquee = null;

        /// <summary>
        /// Holds the common header after a setTutorial* method looks it up. setTutorialMusicSelect
        /// also puts the header's Title object in obj02.
        /// </summary>
        [SerializeField]
        private GameObject obj01 = null;

        [SerializeField]
        private GameObject obj02 = null;

        [SerializeField]
        private GameObject obj03 = null;

        /// <summary>
        /// Dark overlay, looked up in Start and again in initTutorial. setBlackFade shows it at a
        /// chosen panel depth or hides it.
        /// </summary>
        [SerializeField]
        private GameObject blackFade_ = null;

        /// <summary>
        /// MessagePlate component of the frame created by setMessageFrame. setMessagePlate and
        /// setTutorialHome drive it.
        /// </summary>
        [SerializeField]
        private MessagePlate messagePlate_ = null;

        [SerializeField]
        private GameObject atlasPrefab_ = null;

        [SerializeField]
        private GameObject atlasObject_ = null;

        [SerializeField]
        private UIAtlas atlas_ = null;


        [SerializeField]
        private UISprite uis_ = null;

        [SerializeField]
        private UITextureCacher uitc_ = null;

        [SerializeField]
        private UITextureCacher charactorTexture_ = null;

        [SerializeField]
        private UITextureCacher charactorNameTexture_ = null;

        [SerializeField]
        private UITextureCacher bgTexture_ = null;

        [SerializeField]
        private UITextureCacher stringTexture_ = null;




        /// <summary>
        /// Values start at 1. bonusEffect and bonusEffectPlay write them as integers 1 to 5 into
        /// the bonus animator's isNext parameter.
        /// </summary>
        public enum bonusType{
            AfterRegistration  = 1,
            AfterRegistrationGift,
            BeforePractice,
            Completion,
            CompletionNext,
        }

        /// <summary>
        /// Each value is an index into centerGirlSelect_, so the enum order and the array order
        /// must stay aligned.
        /// </summary>
        public enum centerGirlEventType{
        	Knowledge = 0,
            SelectCenter,
            OrganizeUnits,
            InviteGirl,
            ApplyYourUnits,
        }



        [SerializeField]
        private GameObject naviCharacter_ = null;

        [SerializeField]
        private GameObject messageFrame_ = null;


        /// <summary>
        /// Row index into the per-character line tables. convertID computes it from the first
        /// avatar's id, so it lies between 0 and 4.
        /// </summary>
        [SerializeField]
        private int characterID_ = 0;
        
        
        [SerializeField]
        private UITextureCacher uiTexture_ = null;

        /// <summary>
        /// Built by centerGirlSelectOpen for ApplyYourUnits and read by
        /// centerGirlSelectAtlasChange, which reads the first seven card ids of its
        /// PlayerCardIdList.
        /// </summary>
        [SerializeField]
        private DeckInfo recommendDeck_;

        [SerializeField]
        private DeckInfoFactory factory_;

        [SerializeField]
        private PlayerCardInfo cardinfo_;

        /// <summary>
        /// Dialogue progress counter. Start sets it to 0, and fingerEffect sets it to 1 when it
        /// opens a guide dialogue. scriptFinCheck adds one while it is below 2. After a dialogue
        /// opens, the first check therefore returns false and plays the follow-up voice, and the
        /// next check returns true.
        /// </summary>
        [SerializeField]
        private int scriptState_;

        /// <summary>
        /// Wrapper created by setTutorialHome to hold the play button, so the button can draw above
        /// the overlay with its own panel depth.
        /// </summary>
        private GameObject buttonObject_;

        /// <summary>
        /// Indexed by (int)fingerSituationType in enum order: NON is 0 and TUTORIAL_HOME_PLAY is 8.
        /// The value is either the finger's local position or an offset added to a target's local
        /// position. For example, TUTORIAL_OK with a target at (100, 0, 0) gives (700, -340, 0).
        /// </summary>
        private Vector3[] fingerActionPositions_ = new Vector3[]{new Vector3( 0f, 0f, 0f),//NON
                                                                 new Vector3( 0f, 250f, 0f),//PUSH_PRESTART
                                                                 new Vector3( 0f, 250f, 0f),//PUSH_START
                                                                 new Vector3( 710f, 0f, 0f),//TUTORIAL_PLAY
                                                                 new Vector3( 600f, -340f, 0f),//TUTORIAL_OK
                                                                 new Vector3( 660f, 50f, 0f),//TUTORIAL_MEMBER
                                                                 new Vector3( -660f, 500f, 0f),//TUTORIAL_CENTERSELECT
                                                                 new Vector3( -20f, 270f, 0f),//TUTORIAL_START
                                                                 new Vector3( 710f, 0f, 0f),//TUTORIAL_HOME_PLAY
                                                                 new Vector3( 0f, 0f, 0f),
                                                                };

        /// <summary>
        /// Entries 0 to 2 follow the order of nameStrings_, so fingerSet4profileRegist can point at
        /// an empty name field by the same index. Entry 3 is used when no field is empty.
        /// </summary>
        public Vector3[] fingerPositions_ = new Vector3[]{new Vector3(130f, 380f, 0f),//名前入力
            new Vector3(130f, 230f, 0f),//名字入力
            new Vector3(130f, 80f, 0f),//名前入力
            new Vector3(-10f, -140f, 0f),//確定ボタンなど
        
        };

        /// <summary>
        /// Label object names that fingerSet4profileRegist checks for empty text. Their order must
        /// match the first three entries of fingerPositions_.
        /// </summary>
        string[] nameStrings_ = new string[]{"inputNickName",
            "inputFamilyName",
            "inputFirstName",
        
        };

        /// <summary>
        /// Child object names indexed by centerGirlEventType. centerGirlSelectOpen activates only
        /// the entry whose index equals the chosen event and deactivates the rest.
        /// </summary>
        private string[] centerGirlSelect_ = new string[]{"LeaderKnowledge",
            "SelectCenterGirl",
            "MakeUnit",
            "Invitation",
            "ApplyUnit"
        };

        /// <summary>
        /// Texture keys for setAvatar, indexed through convertID, which yields 0 to 4.
        /// </summary>
        private string[] avatarID_ = new string[]{ "030"//結菜
                                                   ,"038"//摩美々
                                                   ,"047"//かのん
                                                   ,"029"//王子
                                                   ,"014"//狩野千鳥
                                                   ,"070"//Ruby
                                                   ,"071"//モモ
                                                 };

        /// <summary>
        /// One row per character, with the row chosen by convertID. Column 0 is the localized text
        /// shown in the message plate, and column 1 is the value passed to PlayVoice. These are
        /// field initializers, so Localization.Get runs when the component is constructed, not when
        /// a line is shown.
        /// </summary>
        private string[,] temporaryStrings4HomeMessage00 = new string[,] { {Localization.Get("Tutorial_Serif_Girl00_01"),Localization.Get("Tutorial_Serif_Girl00_01s") },
            {Localization.Get("Tutorial_Serif_Girl01_01"),Localization.Get("Tutorial_Serif_Girl01_01s") },
                                                                           { Localization.Get("Tutorial_Serif_Girl02_01") , Localization.Get("Tutorial_Serif_Girl02_01s")},
                                                                           { Localization.Get("Tutorial_Serif_Girl03_01") , Localization.Get("Tutorial_Serif_Girl03_01s")},
                                                                           { Localization.Get("Tutorial_Serif_Girl04_01") , Localization.Get("Tutorial_Serif_Girl04_01s")}
        };

        /// <summary>
        /// Single-row table for the music-select guide line: column 0 is shown in the marquee and
        /// column 1 is voiced right away by setTutorialMusicSelect.
        /// </summary>
        private string[,] temporaryStrings4MusicSelectMessage00 = new string[,]{{Localization.Get("Tutorial_Serif_Teacher00_00") , Localization.Get("Tutorial_Serif_Teacher00_00s")} };

        /// <summary>
        /// Per-character follow-up for music select. Column 0 is the second marquee line, and
        /// scriptFinCheck plays column 1 on the first TUTORIAL_OK check.
        /// </summary>
        public string[,] temporaryStrings4MusicSelectMessage01 = new string[,]{ {Localization.Get("Tutorial_Serif_Girl00_03"),Localization.Get("Tutorial_Serif_Girl00_03s") },
                                                                                 { Localization.Get("Tutorial_Serif_Girl01_03") , Localization.Get("Tutorial_Serif_Girl01_03s")},
                                                                                 { Localization.Get("Tutorial_Serif_Girl02_03") , Localization.Get("Tutorial_Serif_Girl02_03s")},
                                                                                 { Localization.Get("Tutorial_Serif_Girl03_03") , Localization.Get("Tutorial_Serif_Girl03_03s")},
                                                                                 { Localization.Get("Tutorial_Serif_Girl04_03") , Localization.Get("Tutorial_Serif_Girl04_03s")}
        };

        /// <summary>
        /// Guide line for member selection. fingerEffect shows column 0 in the marquee and voices
        /// column 1 at once.
        /// </summary>
        private string[,] temporaryStrings4MemberSelectMessage00 = new string[,]{{Localization.Get("Tutorial_Serif_Teacher00_01") , Localization.Get("Tutorial_Serif_Teacher00_01s")} };

        /// <summary>
        /// Per-character follow-up for member selection. Column 0 joins the marquee, and
        /// scriptFinCheck voices column 1.
        /// </summary>
        private string[,] temporaryStrings4MemberSelectMessage01 = new string[,]{ {Localization.Get("Tutorial_Serif_Girl00_04"),Localization.Get("Tutorial_Serif_Girl00_04s") },
                                                                                    { Localization.Get("Tutorial_Serif_Girl01_04") , Localization.Get("Tutorial_Serif_Girl01_04s")},
                                                                                    { Localization.Get("Tutorial_Serif_Girl02_04") , Localization.Get("Tutorial_Serif_Girl02_04s")},
                                                                                    { Localization.Get("Tutorial_Serif_Girl03_04") , Localization.Get("Tutorial_Serif_Girl03_04s")},
                                                                                    { Localization.Get("Tutorial_Serif_Girl04_04") , Localization.Get("Tutorial_Serif_Girl04_04s")}
        };

        /// <summary>
        /// Two guide rows for unit selection. Both texts go into one marquee; row 0 is voiced by
        /// fingerEffect and row 1 by scriptFinCheck.
        /// </summary>
        private string[,] temporaryStrings4UnitDecideMessage00 = new string[,]{{Localization.Get("Tutorial_Serif_Teacher00_02") , Localization.Get("Tutorial_Serif_Teacher00_02s") },
                                                                                 { Localization.Get("Tutorial_Serif_Teacher00_03"),Localization.Get("Tutorial_Serif_Teacher00_03s") },
        };


        /// <summary>
        /// Values double as indexes into fingerActionPositions_, so each new value needs a matching
        /// entry there.
        /// </summary>
        public enum fingerSituationType{
        	NON = 0,
        	PUSH_PRESTART = 1,
        	PUSH_START,
            TUTORIAL_PLAY,
            TUTORIAL_OK,
            TUTORIAL_MEMBER,
            TUTORIAL_CENTERSELECT,
            TUTORIAL_START,
            TUTORIAL_HOME_PLAY,
        }

        /// <summary>
        /// Written as an integer to the finger Animator's "finger" parameter. fingerEffect chooses
        /// UP only for TUTORIAL_MEMBER.
        /// </summary>
        public enum fingerType{
            DOWN = 1,
            UP = 2
        }

        private GameObject userResistration_ { get; set; }

        public GameObject inputObject_ { get; set; }

        private GameObject AvatarLeft_ { get; set; }

        private GameObject AvatarRight_ { get; set; }

        public GameObject confirmObject_ { get; set; }


        public GameObject fingerObject_ { get; set; }

        private GameObject centerGirlObject_ { get; set; }


        public string nickname_ { get; set; }

        public string familyname_ { get; set; }

        public string firstname_ { get; set; }

        /// <summary>
        /// setTutorialMarquee resets this to 0, and stringCountMax_ receives the number of lines
        /// passed to the marquee.
        /// </summary>
        public int stringCount_ { get; set; }

        public int stringCountMax_ { get; set; }

        /// <summary>
        /// While true, Update treats the Escape key as a cancel on the registration confirmation
        /// and calls reinputButton once.
        /// </summary>
        public bool isRegistbutton_ { get; set; }

        /// <summary>
        /// True while Update is running a fade. show_ picks the direction: growing towards 1 or
        /// shrinking towards 0.
        /// </summary>
        private bool showTrigger_ { get; set; }

        private bool show_ { get; set; }

        /// <summary>
        /// Current fade value written to go_'s material alpha. Each spawner sets it to 1 when it
        /// creates a prefab, and scale_ follows the same steps.
        /// </summary>
        private float alpha_ { get; set; }

        private float scale_ { get; set; }

        public enum windowState
        {
            IDLE = 0,
            OPEN,
            CLOSE,
        }


        [SerializeField]
        public bool isRegist_ = false;

        // Use this for initialization
        void Start()
        {
            // Searches inactive children too, so the overlay is found even while it is disabled.
            blackFade_ = findDeep(this.gameObject, "blackFade", true);
            // Clears the dialogue counter. A scriptFinCheck call made before any dialogue opens
            // therefore needs two false results before it returns true.
            scriptState_ = 0;
        }

        //チュートリアルモード起動時にコールしてください
        public void initTutorial()
        {
            // Resets this object to unit scale before any prefab is parented and positioned under
            // it.
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

            //parentをゲットする
            parentName_ = this.gameObject.transform.parent.name;

            // A leading slash makes GameObject.Find match only a root-level object with that name.
            uiManager = GameObject.Find("/Valdezo.Scene.CommonUI.CommonUIManager");
            blackFade_ = findDeep(this.gameObject, "blackFade", true);

            //譜面した指先
            if(parentName_ == "Scene_UIRoot"){
                // Tutorial states are compared as ordered enum values, so "below TutorialFinished"
                // means the tutorial is still in progress.
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    fingerEffect(fingerSituationType.TUTORIAL_PLAY );
                }
            }

            //選曲した指先
            if(parentName_ == "MusicSelectRotateScene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    // The finger is placed relative to stealthButton2's local position plus the
                    // TUTORIAL_OK offset. SetFingerFitPos then adjusts the spawned finger.
                    fingerEffect(fingerSituationType.TUTORIAL_OK, this.transform.Find("stealthButton2").transform );
                    SetFingerFitPos(true);
                }
            }
            
            //登録ボーナス演出
            if(parentName_ == "Scene_UIRoot"){
                // The Scene_UIRoot blocks all run in one call, in order. The bonus calls after
                // this one reuse the bonus prefab because go_ is not cleared again until the
                // centre-girl block.
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    // go_ holds the finger above; the bonus effect makes its own prefab.
                    go_ = null;
                    bonusEffect(bonusType.AfterRegistration );
                }
            
            }

            //レッスンボーナス演出(Pouse)
            if(parentName_ == "Scene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    // go_ still holds the bonus prefab here, so this call only replays its
                    // animator and changes its panels.
                    bonusEffect(bonusType.BeforePractice );
                }
            }

            //レッスンボーナス演出(Complete)
            if(parentName_ == "Scene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    bonusEffect(bonusType.Completion );
                }
            }

            //レッスンボーナス演出(CompleteNext)
            if(parentName_ == "Scene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    bonusEffect(bonusType.CompletionNext );
                }
            }
            
            //センターガール選択演出(ナレッジ)
            if(parentName_ == "Scene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    // go_ holds the bonus effect above; the centre girl's screen makes its own prefab.
                    go_ = null;
                    // centerGirlSelect spawns the screen into the cleared slot, and
                    // centerGirlSelectOpen then shows the Knowledge panel.
                    centerGirlSelect();
                    centerGirlSelectOpen( centerGirlEventType.Knowledge );
                }
            }

            //センターガール選択演出(ガール選択)
            if(parentName_ == "Scene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    // go_ already holds the centre-girl screen, so only the visible panel and the
                    // animator state change.
                    centerGirlSelect();
                    centerGirlSelectOpen( centerGirlEventType.SelectCenter );
                }
            }
            //センターガール選択演出(おすすめユニット)
            if(parentName_ == "Scene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    centerGirlSelect();
                    centerGirlSelectOpen( centerGirlEventType.OrganizeUnits );
                }
            }

            //自己紹介
            if(parentName_ == "TutorialScene_UIRoot"){
                if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                    // The introduction only spawns if go_ is empty at this point.
                    introduction( StudentCouncil.KANATA_AMATU );
                }
            }



            //マイページ
            if(parentName_ == "MyPageTopDisplay"){
                //ソングの指先
                if(DataManager.UserPreference.TutorialState <= TutorialData.tutorialStatusType.TutorialFinished){
                    // The path is relative to the parent, so the finger lands on the parent's play
                    // button plus the TUTORIAL_HOME_PLAY offset. This block also runs when the
                    // state equals TutorialFinished, because it uses <=.
                    fingerEffect(fingerSituationType.TUTORIAL_HOME_PLAY, this.transform.parent.transform.Find("PlayButton_anim/PlayButton").transform );

                    if(DataManager.UserPreference.TutorialState < TutorialData.tutorialStatusType.TutorialFinished ){
                        // Only while the tutorial is unfinished does the message frame open, with
                        // the finger instance in go_ as its parent.
                        setTutorialHome();
                    }

                    SetFingerFitPos(true);
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            // リザルト画面でBackKey押された時に名前変更画面等に戻るので、誤操作を防止。
            if( Input.GetKey( KeyCode.Escape ) && isRegistbutton_ == true ){
                // GetKey stays true on every frame the key is held. Clearing the flag first means
                // one press triggers reinputButton only once until the flag is set again.
                isRegistbutton_ = false;
                // go_ must hold the registration prefab here, because its tutorialEvents component
                // handles the re-entry.
                go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().reinputButton();
            }

            // Each frame alpha and scale move by 0.2. For example, a hide from 1 passes 0.8, 0.6,
            // 0.4, 0.2 and about 0, and ends on roughly the sixth frame, when the value drops
            // below 0.
            if(showTrigger_){

                if(show_){
                    alpha_ += 0.2f;
                    scale_ += 0.2f;

                    // Clamps to the end value and stops the animation on the frame it overshoots.
                    if(alpha_ > 1f){
                        alpha_ = 1f;
                        scale_ = 1f;
                        showTrigger_ = false;
                    }
                }else{
                    alpha_ -= 0.2f;
                    scale_ -= 0.2f;

                    if(alpha_ < 0f){
                        alpha_ = 0f;
                        scale_ = 0f;
                        showTrigger_ = false;
                        // A finished hide deactivates go_. tutorialDisplay(true) reactivates it
                        // before fading back in.
                        go_.SetActive(false);
                    }
                }

                // Only the alpha channel is replaced; Renderer.material gives this renderer its
                // own material instance to change.
                Vector4 tempColor = go_.GetComponent<Renderer>().material.color;
                tempColor = new Vector4(tempColor.x, tempColor.y, tempColor.z, alpha_);
                go_.GetComponent<Renderer>().material.color = tempColor;

                // Keeps the z scale and sets x and y to the fade scale.
                Vector3 tempScale = go_.transform.localScale;
                tempScale = new Vector3(scale_, scale_, tempScale.z );
                go_.transform.localScale = tempScale;
            }
        }


        #region "MessagePlate"

        /// <summary>
        /// Creates the message plate under _go with an optional panel depth, and hides its back
        /// log, auto, log window and next icon. It binds the skip and end handlers, picks the
        /// character row, and sets the first message only once the avatar is ready.
        /// </summary>
        public void setMessageFrame( GameObject _go, int _depth = 0, int _id = 0){
            messageFrame_ = Instantiate(Resources.Load(messagePlatePath_), Vector3.zero, Quaternion.identity) as GameObject;
            messageFrame_.transform.parent = _go.transform;
            messageFrame_.transform.localScale = new Vector3(1f,1f,1f);

            // A depth of 0 keeps the prefab's own panel depth.
            if(_depth != 0){
                messageFrame_.GetComponent<UIPanel>().depth = _depth;
            }
            // Searches all of _go, which now contains the new frame, so these finds reach into the
            // plate.
            findDeep( _go,"BackLogTab",true).SetActive(false);
            findDeep( _go,"AutoBtn",true).SetActive(false);
            findDeep( _go,"LogWindow",true).SetActive(false);
            findDeep( _go,"NextIcon",true).SetActive(false);


            messagePlate_ = messageFrame_.GetComponent<MessagePlate>();
            //メッセージプレートクラスの初期化
            messagePlate_.SetUp(null, new MessagePlate.OnSkipDelegate(messagePlateSkip), new MessagePlate.OnMessageEndDelegate(messagePlateStop));

            // Uses the first avatar in the player's list, so that list must hold at least one
            // entry.
            characterID_ = convertID( DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id );

            // Defers setMessagePlate until the avatar render object exists and reports ready.
            StartCoroutine( setCoroutine4Tutorial( () =>{ setMessagePlate(); } ) );

        }
        /// <summary>
        /// Maps the five known avatar ids to table rows 0 to 4. Any other id falls through to 0,
        /// the same row as id 1. For example, 13 gives 1, 3 gives 3 and 99 gives 0.
        /// </summary>
        public int convertID( int _id ){
            int tempID = 0;

            if(_id == 1){
                tempID = 0;
            }else if(_id == 13){
                tempID = 1;
            }else if(_id == 5){
                tempID = 2;
            }else if(_id == 3){
                tempID = 3;
            }else if(_id == 4){
                tempID = 4;
            }

            return tempID;
        }

        /// <summary>
        /// Shows column 0 with the avatar's name, stops any playing voice, and plays the column 1
        /// voice with callbackStopVoice as its callback. It then turns lip sync on for the avatar,
        /// and callbackStopVoice turns it off again.
        /// </summary>
        void setMessagePlate(){
            //メッセージプレートの初期化
            messagePlate_.SetMessage(new MessageData(DataManager.PlayerData.AvatarList[0].MasterAvatar.Name, temporaryStrings4HomeMessage00[characterID_, 0]));
            MainSoundManager.Instance_.StopVoice(true);
            MainSoundManager.Instance_.PlayVoice( temporaryStrings4HomeMessage00[characterID_,1], (System.Action)callbackStopVoice);

            var avat = Valdezo.AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id );
            if(avat) avat.avatarParentUtility_.SetLipSyncEnable(true, 1);

        }

        void callbackStopVoice(){

            var avat = Valdezo.AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id);
            if(avat) avat.avatarParentUtility_.SetLipSyncEnable(false, 1);

        }

        /// <summary>
        /// Polls once per frame and keeps waiting while the avatar is missing or not ready. It runs
        /// _action exactly once when both conditions hold.
        /// </summary>
        IEnumerator setCoroutine4Tutorial(Action _action)
        {
            while (true)
            {
                var avatar = Valdezo.AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject(DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id);

                if (avatar != null && avatar.isReady == true)
                {
                    _action();
                    yield break;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Waits the given number of seconds, then runs the action.
        /// </summary>
        IEnumerator NextVoicePlayFin(float waitTime, Action action )
        {
            yield return new WaitForSeconds(waitTime);
            action();
        }



        //メッセージプレートのスキップボタンが押されたときに呼ばれるデリゲート
        void messagePlateSkip()
        {
        }
        //メッセージつき停止リクエストのデリゲート
        void messagePlateStop()
        {
        }

        #endregion




        /// <summary>
        /// A depth of 0 hides the overlay. Any other depth shows it at that depth and activates
        /// stealth button 1, 2 or 3 to match _stealth; any other _stealth value deactivates all
        /// three.
        /// </summary>
        public void setBlackFade( int _depth = 0, int _stealth = 0){
            if(_depth != 0){
                blackFade_.SetActive(true);
                blackFade_.GetComponent<UIPanel>().depth = _depth;
                if(_stealth == 1){
                    findDeep(this.gameObject, "stealthButton",true).SetActive(true);
                }else if(_stealth == 2){
                    findDeep(this.gameObject, "stealthButton2",true).SetActive(true);
                }else if(_stealth == 3){
                    findDeep(this.gameObject, "stealthButton3",true).SetActive(true);
                }else{
                    findDeep(this.gameObject, "stealthButton",true).SetActive(false);
                    findDeep(this.gameObject, "stealthButton2",true).SetActive(false);
                    findDeep(this.gameObject, "stealthButton3",true).SetActive(false);
                }



            }else{
                blackFade_.SetActive(false);
            }

            findDeep(this.gameObject, "stealthButton2",true).SetActive(false);

        }


        /// <summary>
        /// Spawns the finger prefab into go_ if the slot is empty, and sets the finger animator. It
        /// then prepares the screen for the given situation: the title text, header parts, overlay,
        /// stealth buttons and click handlers. For the guide dialogues it also adds the navi
        /// character, the marquee and the first voice line, and sets scriptState_ to 1.
        /// </summary>
        public void fingerEffect(fingerSituationType _id = fingerSituationType.PUSH_START, Transform _tf = null){

            // Looks the common UI up again, so this works even when called before initTutorial.
            uiManager = GameObject.Find("/Valdezo.Scene.CommonUI.CommonUIManager");
            var titleLabel = findDeep(uiManager, "Title",true).GetComponent<UILabel>();

            // The position table is applied only when the finger is created. A reused go_ keeps
            // its earlier position.
            if( go_ == null ){
                go_ = Instantiate(Resources.Load(path_ + "fingerAction"), Vector3.zero, Quaternion.identity) as GameObject;
                
                go_.transform.parent = this.transform;

                if( _tf == null ){
                    // Without a target the table value is the absolute local position. For
                    // example, TUTORIAL_PLAY places the finger at (710, 0, 0).
                    go_.transform.localPosition = fingerActionPositions_[ (int)_id ];
                }else{
                    go_.transform.localPosition = _tf.localPosition + fingerActionPositions_[ (int)_id ];
                }

                go_.transform.localScale    = new Vector3(1f, 1f, 1f);
                alpha_ = 1f;
    
            }

            fingerType fingerMode = fingerType.DOWN;

            if(_id == fingerSituationType.TUTORIAL_MEMBER){
                fingerMode      = fingerType.UP;
            }


            var situation           = findDeep(go_, "Situation",true);
            var fingerPlay_         = findDeep(situation, "Play",true);
            var fingerOK_           = findDeep(situation, "OK",true);
            var fingerStart_         = findDeep(situation, "Start",true);

            // All three situation groups of the finger prefab are deactivated before the
            // situation-specific setup.
            fingerPlay_.SetActive(false);
            fingerOK_.SetActive(false);
            fingerStart_.SetActive(false);

            // Only when the tutorial is exactly finished does the finger panel move to depth 1 for
            // the home play prompt.
            if(_id == fingerSituationType.TUTORIAL_HOME_PLAY){
                if(DataManager.UserPreference.TutorialState == TutorialData.tutorialStatusType.TutorialFinished){
                    //表示優先度を変更する
                    go_.GetComponent<UIPanel>().depth = 1;
                }
            }

            var finger_     = findDeep(go_, "TutorialFinger", true);
            // Sends the finger direction as an integer: DOWN is 1 and UP is 2.
            finger_.GetComponent<Animator>().SetInteger("finger", (int)fingerMode );
            
            if(_id == fingerSituationType.TUTORIAL_PLAY){
                finger_.GetComponent<Animator>().Play("idle");
                // The play button click is routed to the tutorialEvents component on the finger
                // child.
                EventDelegate.Add(findDeep(fingerPlay_, "PlayButton",true).GetComponent<UIButton>().onClick, finger_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().tutorialPlayButton);
            }

            else if(_id == fingerSituationType.TUTORIAL_OK){

                // Runs the music-select setup first: hiding the header parts, adding the navi
                // character and marquee, and playing the guide voice. The title is set afterwards.
                setTutorialMusicSelect();

                titleLabel.text = Localization.Get("Tutotial_Title_SelectMusic");
                titleLabel.width = 1500;

                // The stealth button is activated directly here rather than through setBlackFade,
                // and its click goes to the finger's OK handler.
                findDeep( this.gameObject, "stealthButton2",true).SetActive(true);
                var TutorialOKButton    = findDeep(this.gameObject, "stealthButton2",true).GetComponent<UIButton>();

                EventDelegate.Add(TutorialOKButton.onClick, finger_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().tutorialOKButton);
                scriptState_ = 1;


            }else if(_id == fingerSituationType.TUTORIAL_MEMBER){

                titleLabel.text = Localization.Get("Tutotial_Title_SelectMember");
                titleLabel.width = 1500;
                
                // Hides the status and back button in the common header.
                setTutorialPrepareIngame(false);

                // Shows the overlay at depth 2 with the first stealth button active.
                setBlackFade( 2, 1);

                
                GameObject tempStealButtonObj = findDeep(this.gameObject, "stealthButton",true);
                Valdezo.Debug.Log.Debug("tempStealButtonObj: " + tempStealButtonObj.name);

                UIButton    TutorialSelectGuestButton = tempStealButtonObj.GetComponent<UIButton>();
                Valdezo.Debug.Log.Debug("StealButtonType: " + TutorialSelectGuestButton.GetType());

                // Routes the stealth click to tutorialSelectGuest on this component. That method
                // records LessonSelectUnit before opening guest selection.
                EventDelegate.Add(TutorialSelectGuestButton.onClick, this.gameObject.GetComponent<tutorialScript>().tutorialSelectGuest);


                // A new navi instance is created on each call, and naviCharacter_ keeps only the
                // latest one.
                naviCharacter_  = (GameObject)Instantiate(Resources.Load(path_ + "NaviCharacter"), Vector3.zero, Quaternion.identity);

                uiTexture_      = (UITextureCacher) naviCharacter_.transform.FindChild("CharacterAnim").FindChild("CharacterImage").GetComponent<UITextureCacher>();
                // Loads the character image stored at index 1 of the tutorial movie scene's image
                // table.
                uiTexture_.LoadTexture( Valdezo.Scene.TutorialMovie.TutorialMovieSceneDisplay.characterImage_[1] );
                naviCharacter_.transform.parent     = this.gameObject.transform;
                naviCharacter_.transform.localScale = new Vector3(1f,1f,1f);
                naviCharacter_.GetComponent<UIPanel>().depth = 4;
                naviCharacter_.SetActive(true);
                scriptState_ = 1;

                // The marquee shows the guide line and then the current character's line, with the
                // row chosen by convertID. Only the guide's voice plays now; the character's voice
                // follows on the first scriptFinCheck.
                string[] temporaryStrings = new string[]{temporaryStrings4MemberSelectMessage00[ 0, 0], temporaryStrings4MemberSelectMessage01[convertID( DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id ), 0] };
                setTutorialMarquee( temporaryStrings, 3, 3036 );

                MainSoundManager.Instance_.StopVoice(true);
                MainSoundManager.Instance_.PlayVoice(temporaryStrings4MemberSelectMessage00[ 0, 1], null );



            }else if(_id == fingerSituationType.TUTORIAL_CENTERSELECT){

                // The centre select step sets only the header, the overlay with the third stealth
                // button, and the click handler. It adds no navi or marquee, but still sets
                // scriptState_ to 1.
                setTutorialPrepareIngame(false);
                setBlackFade( 2, 3);

                var TutorialSelectGuestButton    = findDeep(this.gameObject, "stealthButton3",true).GetComponent<UIButton>();
                EventDelegate.Add(TutorialSelectGuestButton.onClick, finger_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().tutorialCenterSelectButton);
                scriptState_ = 1;


            }else if(_id == fingerSituationType.TUTORIAL_START){

                titleLabel.text = Localization.Get("Tutotial_Title_SelectUnit");
                titleLabel.width = 1000;

                setTutorialPrepareIngame(false);
                setBlackFade( 2, 0);

                naviCharacter_  = (GameObject)Instantiate(Resources.Load(path_ + "NaviCharacter"), Vector3.zero, Quaternion.identity);

                uiTexture_      = (UITextureCacher) naviCharacter_.transform.FindChild("CharacterAnim").FindChild("CharacterImage").GetComponent<UITextureCacher>();
                uiTexture_.LoadTexture( Valdezo.Scene.TutorialMovie.TutorialMovieSceneDisplay.characterImage_[1] );
                naviCharacter_.transform.parent     = this.gameObject.transform;
                naviCharacter_.transform.localScale = new Vector3(1f,1f,1f);
                naviCharacter_.GetComponent<UIPanel>().depth = 4;
                naviCharacter_.SetActive(true);
                scriptState_ = 1;


                // Both unit-decide rows go into one marquee. Row 1 is voiced later by
                // scriptFinCheck.
                string[] temporaryStrings = new string[]{temporaryStrings4UnitDecideMessage00[ 0, 0], temporaryStrings4UnitDecideMessage00[ 1, 0] };

                setTutorialMarquee( temporaryStrings, 2,3029);

                MainSoundManager.Instance_.StopVoice(true);
                MainSoundManager.Instance_.PlayVoice(temporaryStrings4UnitDecideMessage00[ 0, 1], null );

            }
        }

        

        
        /// <summary>
        /// Returns true once the current dialogue has finished. While scriptState_ is below 2 it
        /// stops the voice, plays the follow-up for TUTORIAL_OK, TUTORIAL_MEMBER or TUTORIAL_START,
        /// advances the counter and returns false. For example, with the counter at 1 after
        /// fingerEffect, the first call plays the follow-up and returns false, and the second
        /// returns true.
        /// </summary>
        public bool scriptFinCheck(fingerSituationType _id){


            bool isState = true;

            if(scriptState_ < 2){
                isState = false;


                MainSoundManager.Instance_.StopVoice(true);


                if(_id == fingerSituationType.TUTORIAL_OK){
                    MainSoundManager.Instance_.PlayVoice(temporaryStrings4MusicSelectMessage01[ convertID( DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id ), 1], null );

                }

                if(_id == fingerSituationType.TUTORIAL_MEMBER){
                    MainSoundManager.Instance_.PlayVoice(temporaryStrings4MemberSelectMessage01[ convertID( DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id ), 1], null );
                }else if(_id == fingerSituationType.TUTORIAL_START){
                    MainSoundManager.Instance_.PlayVoice(temporaryStrings4UnitDecideMessage00[ 1, 1], null );
                }

                scriptState_ += 1;
            }

            return isState;
        }


        /// <summary>
        /// Opens the message frame under go_, which must already hold the finger created by
        /// initTutorial. It moves the play button into a depth-4 wrapper so it draws above the
        /// frame and hides the header status, display and menu. It also turns off click-to-advance
        /// on the plate.
        /// </summary>
        public void setTutorialHome(){
            //MessageFrame
            setMessageFrame( go_, 3, 0);


            // Finds the parent's play button so it can be lifted out of its panel.
            GameObject tempGo = findDeep(this.gameObject.transform.parent.gameObject, "PlayButton_anim",true);

            buttonObject_          = new GameObject("buttonObject");
            buttonObject_.transform.parent = this.gameObject.transform.parent.gameObject.transform;
            // The wrapper sits at the button's local position. Setting transform.parent keeps
            // world position, so the button stays where it was on screen and takes its depth from
            // the wrapper.
            buttonObject_.transform.localPosition   = new Vector3( tempGo.transform.localPosition.x, tempGo.transform.localPosition.y, 0 );
            buttonObject_.transform.localScale      = new Vector3( 1f, 1f, 1f );
            buttonObject_.AddComponent<UIPanel>().depth = 4;

            tempGo.transform.parent = buttonObject_.transform;
            tempGo.SetActive(true);
            // Gives the wrapper the parent's layer, like the rest of that UI.
            buttonObject_.layer = this.gameObject.transform.parent.gameObject.layer;
            
            findDeep(uiManager, "Background",true).SetActive(true);
            obj01           = findDeep(uiManager, "Header",true);
            findDeep(obj01, "UserStatus",true).transform.GetComponent<UserStatusHeader>().Hide();
            findDeep(obj01, "Display",true).transform.GetComponent<DisplayHeader>().Hide();
            findDeep(uiManager, "Menu",true).transform.GetComponent<CommonUI.Menu>().Hide();

            // messagePlate_ was assigned synchronously inside setMessageFrame, so it is available
            // here even though the first message waits for the avatar.
            messagePlate_.IsClickNext = false;
        }

        /// <summary>
        /// Hides the left top container, mission button and next-music parts of the parent, and the
        /// shared marquee. It keeps the background and hides the header status, display and menu,
        /// as setTutorialHome does.
        /// </summary>
        public void setTutorialHome02(){
            findDeep(this.gameObject.transform.parent.gameObject, "MyPageLeftTopContainer",true).SetActive(false);
            findDeep(this.gameObject.transform.parent.gameObject, "MissonButton_anim",true).SetActive(false);
            findDeep(this.gameObject.transform.parent.gameObject, "NextMusic",true).SetActive(false);
            findDeep(uiManager, "Marquee",true).SetActive(false);
            findDeep(uiManager, "Background",true).SetActive(true);
            obj01           = findDeep(uiManager, "Header",true);
            findDeep(obj01, "UserStatus",true).transform.GetComponent<UserStatusHeader>().Hide();
            findDeep(obj01, "Display",true).transform.GetComponent<DisplayHeader>().Hide();
            findDeep(uiManager, "Menu",true).transform.GetComponent<CommonUI.Menu>().Hide();
            
        }


        /// <summary>
        /// Swaps the navi image to the given avatar. For example, id 13 maps to row 1 and loads
        /// avatarID_[1]. It needs naviCharacter_ and uiTexture_ from an earlier navi spawn; the
        /// object is deactivated around the load and shown again.
        /// </summary>
        public void setAvatar( int _id){
            naviCharacter_.SetActive(false);
            
            uiTexture_.LoadTexture( avatarID_[ convertID(_id) ] );
            naviCharacter_.SetActive(true);
        }

        /// <summary>
        /// Hides the common menu, the header status and the back button. It moves the header title
        /// to x 20 while keeping its y, and adds the navi character with a panel at depth 190. It
        /// starts the two-line marquee with the guide voice and hides the parent's difficulty bar
        /// and change button.
        /// </summary>
        public void setTutorialMusicSelect(){

            findDeep(uiManager, "Menu",true).SetActive(false);
            obj01           = findDeep(uiManager, "Header",true);
            findDeep(obj01, "UserStatus",true).SetActive(false);
            findDeep(obj01, "BackButton",true).SetActive(false);
            obj02      = findDeep(obj01, "Title",true);

            Vector3 obj01pos = obj02.transform.localPosition;
            obj02.transform.localPosition = new Vector3( 20, obj01pos.y, 0);

            naviCharacter_  = (GameObject)Instantiate(Resources.Load(path_ + "NaviCharacter"), Vector3.zero, Quaternion.identity);


            uiTexture_      = (UITextureCacher) naviCharacter_.transform.FindChild("CharacterAnim").FindChild("CharacterImage").GetComponent<UITextureCacher>();
            uiTexture_.LoadTexture( Valdezo.Scene.TutorialMovie.TutorialMovieSceneDisplay.characterImage_[1] );
            naviCharacter_.transform.parent     = this.gameObject.transform;
            naviCharacter_.transform.localScale = new Vector3(1f,1f,1f);
            naviCharacter_.AddComponent<UIPanel>().depth = 190;
            naviCharacter_.SetActive(true);
            string[] temporaryStrings = new string[]{temporaryStrings4MusicSelectMessage00[ 0, 0], temporaryStrings4MusicSelectMessage01[ convertID( DataManager.PlayerData.AvatarList[0].MasterAvatar.Avatar_id ), 0]  };
            setTutorialMarquee( temporaryStrings, 1,3002);

            MainSoundManager.Instance_.StopVoice(true);
            MainSoundManager.Instance_.PlayVoice(temporaryStrings4MusicSelectMessage00[ 0, 1], null );


            findDeep( this.gameObject.transform.parent.gameObject, "NormalDifficultyBar",true).SetActive(false);
            findDeep( this.gameObject.transform.parent.gameObject, "ChangeBtnNm",true).SetActive(false);

        }

        /// <summary>
        /// The default false hides the header status and back button, and true shows them again.
        /// </summary>
        public void setTutorialPrepareIngame( bool flag = false){
            obj01           = findDeep(uiManager, "Header",true);
            findDeep(obj01, "UserStatus",true).SetActive(flag);
            findDeep(obj01, "BackButton",true).SetActive(flag);
        }
        /// <summary>
        /// Adds a panel with the given depth to the common avatar texture.
        /// </summary>
        void setTutorialAvatarDepth(int _depth){
            uiAvatar = findDeep(uiManager, "AvatarTexture",true);
            uiAvatar.AddComponent<UIPanel>().depth = _depth;
            
        }

        /// <summary>
        /// Same as setTutorialAvatarDepth, and also halves the avatar's x and y scale and moves it
        /// to (-600, -300).
        /// </summary>
        void setTutorialAvatar(int _depth){
            uiAvatar = findDeep(uiManager, "AvatarTexture",true);
            uiAvatar.AddComponent<UIPanel>().depth = _depth;
            uiAvatar.transform.localScale = new Vector3(0.5f,0.5f,0f);
            uiAvatar.transform.localPosition = new Vector3(-600,-300, 0);

        }

        //マーキー出力用
        public void setTutorialMarquee( string[] _strings, int _depth, int _renderQueue = 3002)
        {
            // Resets the line counter and records the number of lines for this marquee run.
            stringCount_    = 0;
            stringCountMax_ = _strings.Length;


            // Hands the lines, layout, colour and depth to the shared marquee owned by the common
            // UI manager.
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setMarqueeText( _strings, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 490, 1266, Marquee.textType.Text, Marquee.textAline.Left, Marquee.actionType.FadeOut , _depth, 0 ,34);

            // Puts the marquee background panel in NGUI's StartAt mode, so its render queue begins
            // at _renderQueue; the default is 3002.
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Marquee_.transform.FindChild("MarqueeBG").GetComponent<UIPanel>().renderQueue            = UIPanel.RenderQueue.StartAt;
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Marquee_.transform.FindChild("MarqueeBG").GetComponent<UIPanel>().startingRenderQueue   = _renderQueue;

            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(true);

        }

        //ゲスト選択
        public void tutorialSelectGuest(){
            // Records LessonSelectUnit and then opens guest selection. The opening runs only in
            // the server callback while the state is being advanced, or at once if the stored
            // state is already at or beyond that step.
            Logger4TutorialEvent( TutorialData.tutorialStatusType.LessonSelectUnit, tutorialSelectGuest4Tutorial );
        }

        private void tutorialSelectGuest4Tutorial(){

            // Searches the parent hierarchy for the guest display and calls its tutorial hook.
            findDeep(this.gameObject.transform.parent.gameObject, "SelectGuestDisplay",true).transform.GetComponentInChildren<Valdezo.Scene.PrepareInGame.SelectGuestDisplay.SelectGuestDisplay>().tutorialDelegate();

        }



        //ルームの演出
        public void room(){

            // Spawns the room prefab only if the slot is empty. The jump-out sound plays on every
            // call, even when the prefab is reused.
            if( go_ == null ){
                go_ = Instantiate(Resources.Load(path_ + "room"), Vector3.zero, Quaternion.identity) as GameObject;
                
                go_.transform.parent = this.transform;
                go_.transform.localPosition = new Vector3(0f, 0f, 0f);
                go_.transform.localScale    = new Vector3(1f, 1f, 1f);
                alpha_ = 1f;
            }

            MainSoundManager.Instance_.PlaySE( "se_139_jumpout",  null);
        }


        //レッスンボーナス演出
        public void bonusEffect( bonusType _type ){

            // Ensures the bonus prefab is in go_ and hides its BlackAlpha layer. It picks the
            // animator state and isNext value for the type, adjusts panels and sounds per type,
            // and finally sets all three gift counts to 1.
            if( go_ == null ){
                go_ = Instantiate(Resources.Load(path_ + "TutorialBonusStyle"), Vector3.zero, Quaternion.identity) as GameObject;
                
                go_.transform.parent = this.transform;
                go_.transform.localPosition = new Vector3(0f, 0f, 0f);
                go_.transform.localScale    = new Vector3(1f, 1f, 1f);
                alpha_ = 1f;
            }

            findDeep(go_, "BlackAlpha",true).SetActive(false);

            // CompletionNext and AfterRegistrationGift play their own states and show the names.
            // Every other type starts from Tutorial_Pouse.
            if(_type == bonusType.CompletionNext){
                findDeep(go_, "Names",true).SetActive(true);
                findDeep(go_, "TutorialBonus",true).GetComponent<Animator>().Play("Tutorial_Completion");
            }else if(_type == bonusType.AfterRegistrationGift){
                findDeep(go_, "Names",true).SetActive(true);
                findDeep(go_, "TutorialBonus",true).GetComponent<Animator>().Play("Tutorial_AfterRegistration");
            }else{
                findDeep(go_, "TutorialBonus",true).GetComponent<Animator>().Play("Tutorial_Pouse");
            }

            // isNext receives the enum's integer, from AfterRegistration 1 up to CompletionNext 5.
            findDeep(go_, "TutorialBonus",true).GetComponent<Animator>().SetInteger("isNext", (int)_type);

            if(_type == bonusType.AfterRegistration){
                // For AfterRegistration this is the only change to Names, and it hides them.
                findDeep(go_, "IntensiveLinePanel",true).GetComponent<UIPanel>().startingRenderQueue   = 3001;
                findDeep(go_, "Names",true).SetActive(false);
                MainSoundManager.Instance_.PlaySE( "se_015_start",  null);
            }
            if(_type == bonusType.BeforePractice){
                findDeep(go_, "TitlePanel",true).GetComponent<UIPanel>().depth = 2;
                findDeep(go_, "TitlePanel",true).GetComponent<UIPanel>().startingRenderQueue   = 3018;
                findDeep(go_, "GiftBoxImage",true).GetComponent<UISprite>().enabled    = false;
                findDeep(go_, "BeforeLessonMessage2",true).GetComponent<UISprite>().enabled    = false;
                findDeep(go_, "Gift_Icon01",true).SetActive(false);
                findDeep(go_, "Gift_Icon02",true).SetActive(false);
                findDeep(go_, "Gift_Icon03",true).SetActive(false);
                findDeep(go_, "AllKirakira",true).SetActive(false);
                findDeep(go_, "Names",true).SetActive(true);

                // Invoke calls the method by its name string after one second, so renaming
                // callDrawCallsTEmp would stop this call from finding it.
                Invoke("callDrawCallsTEmp", 1.0f);

                MainSoundManager.Instance_.PlaySE( "se_015_start",  null);

            }
            if(_type == bonusType.Completion){
                findDeep(go_, "TitlePanel",true).GetComponent<UIPanel>().depth = 2;
                findDeep(go_, "TitlePanel",true).GetComponent<UIPanel>().startingRenderQueue   = 3009;
                findDeep(go_, "Names",true).SetActive(true);

                MainSoundManager.Instance_.PlaySE( "se_015_start",  null);

            }
            if(_type == bonusType.CompletionNext){

                MainSoundManager.Instance_.PlaySE( "se_015_start",  null);

            }
            // Every bonus type ends with the same three gift labels, each showing "X1".
            setGiftParam( "Gift_Icon01", "ico_status_stone", 1 );
            setGiftParam( "Gift_Icon02", "ico_status_stone", 1 );
            setGiftParam( "Gift_Icon03", "ico_status_stone", 1 );
        }

        /// <summary>
        /// Walks a fixed path from the bonus prefab's clone name down to BeforePractice_Title2 and
        /// appends that sprite's draw call to the TitlePanel's list. Each FindChild step expects
        /// that child to exist.
        /// </summary>
        public void callDrawCallsTEmp(){

                UIPanel drawcall   =  this.transform.FindChild("TutorialBonusStyle(Clone)").transform.FindChild("TutorialBonus").transform.FindChild("TitlePanel").GetComponent<UIPanel>();
                UISprite drawcall2  = this.transform.FindChild("TutorialBonusStyle(Clone)").transform.FindChild("TutorialBonus").transform.FindChild("TitlePanel").transform.FindChild("BeforePractice_Title2").GetComponent<UISprite>();

                drawcall.drawCalls.Add(drawcall2.drawCall);
        }

        /// <summary>
        /// Advances a bonus effect that is already showing, so go_ must hold the bonus prefab.
        /// AfterRegistration and Completion fall into the last branch and replay Tutorial_Pouse
        /// before isNext is updated.
        /// </summary>
        public void bonusEffectPlay( bonusType _type ){
            if(_type == bonusType.CompletionNext){
                // Adds a new panel component to MessageImage on every CompletionNext call.
                findDeep(this.go_, "MessageImage",true).AddComponent<UIPanel>().depth = 2;
            }else if(_type == bonusType.AfterRegistrationGift){
                MainSoundManager.Instance_.PlaySE( "se_082_put",  null);
            }else if(_type == bonusType.BeforePractice){
                UIPanel drawcall = findDeep(this.go_, "TitlePanel",true).GetComponent<UIPanel>();
                UISprite drawcall2 = findDeep(this.go_, "BeforePractice_Title2",true).GetComponent<UISprite>();
                drawcall.drawCalls.Add(drawcall2.drawCall);
            }else{
                findDeep(go_, "TutorialBonus",true).GetComponent<Animator>().Play("Tutorial_Pouse");
            }
            findDeep(go_, "TutorialBonus",true).GetComponent<Animator>().SetInteger("isNext", (int)_type);
            
        }

        /// <summary>
        /// Finds the gift slot inside go_ and writes "X" followed by the count into its number
        /// label. For example, 3 gives "X3".
        /// </summary>
        public void setGiftParam( string _giftID, string _giftKind, int _giftArticles = 0 ){
            GameObject tempObj = findDeep(go_, _giftID, true );

            findDeep(tempObj, "GiftItem_NumLabel",true).GetComponent<UILabel>().text = "X" + _giftArticles;
        }

        //名前登録演出
        public void profileRegist( string _nameLeft, string _activityLeft, string _nameRight, string _activityRight){

            // Builds the registration form only the first time. It binds submit and change on the
            // three name inputs, the register, confirm and cancel buttons to the prefab's
            // tutorialEvents, and fills both avatar labels. Later calls skip all of this,
            // including the new label texts, and only play the popup sound.
            if( go_ == null ){
                go_ = Instantiate(Resources.Load(path_ + "UserResistration"), Vector3.zero, Quaternion.identity) as GameObject;
                
                go_.transform.parent = this.transform;
                go_.transform.localPosition = new Vector3(0f, 0f, 0f);
                go_.transform.localScale    = new Vector3(1f, 1f, 1f);
                alpha_ = 1f;

                // Searches this whole object, which now includes the new prefab, for the input
                // form. The tutorialEvents handlers use this reference later.
                inputObject_ = findDeep(this.gameObject, "InputForm",true);

                var RegistrButton    = findDeep(this.inputObject_, "ResistrationBtn",true);
                EventDelegate.Add(RegistrButton.GetComponent<UIButton>().onClick, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().confirmButton);

                // Registration stays disabled until fingerSet4profileRegist finds all three name
                // labels filled.
                RegistrButton.GetComponent<UIButton>().isEnabled = false;

                // Labels are emptied so fingerSet4profileRegist can detect unfilled fields.
                findDeep(this.gameObject, "inputNickName",true).GetComponent<UILabel>().text = string.Empty;

                var nicknameGroup = findDeep(this.gameObject, "NicknameGroup",true);

                EventDelegate.Add(findDeep(nicknameGroup, "InputArea",true).GetComponent<UIInput>().onSubmit, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().submitNickname);
                EventDelegate.Add(findDeep(nicknameGroup, "InputArea",true).GetComponent<UIInput>().onChange, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().changeNickname);

                findDeep(this.gameObject, "inputFamilyName",true).GetComponent<UILabel>().text = string.Empty;

                var familynameGroup = findDeep(this.gameObject, "FamilyNameGroup",true);

                EventDelegate.Add(findDeep(familynameGroup, "InputArea",true).GetComponent<UIInput>().onSubmit, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().submitFamilyname);
                EventDelegate.Add(findDeep(familynameGroup, "InputArea",true).GetComponent<UIInput>().onChange, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().changeFamilyname);

                findDeep(this.gameObject, "inputFirstName",true).GetComponent<UILabel>().text = string.Empty;

                var firstnameGroup = findDeep(this.gameObject, "FirstNameGroup",true);

                EventDelegate.Add(findDeep(firstnameGroup, "InputArea",true).GetComponent<UIInput>().onSubmit, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().submitFirstname);
                EventDelegate.Add(findDeep(firstnameGroup, "InputArea",true).GetComponent<UIInput>().onChange, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().changeFirstname);

                AvatarLeft_       = findDeep(this.inputObject_, "AvatarNameGroupLeft",true);
                findDeep(AvatarLeft_, "AvatarName",true).GetComponent<UILabel>().text       = _nameLeft;
                findDeep(AvatarLeft_, "CatchText",true).GetComponent<UILabel>().text        = _activityLeft;

                AvatarRight_       = findDeep(this.inputObject_, "AvatarNameGroupRight",true);
                findDeep(AvatarRight_, "AvatarName",true).GetComponent<UILabel>().text      = _nameRight;
                findDeep(AvatarRight_, "CatchText",true).GetComponent<UILabel>().text       = _activityRight;
                
                findDeep(this.go_, "BKFade",true).SetActive(false);

                // The confirm dialog has its own ResistrationBtn. Searching from confirmObject_
                // keeps it apart from the one in the input form.
                confirmObject_  = findDeep(this.gameObject, "ConfirmDialog",true);

                var confirmButton   = findDeep(confirmObject_, "ResistrationBtn",true);

                isRegist = false;

                EventDelegate.Add(confirmButton.gameObject.GetComponent<UIButton>().onClick, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().registButton);

                var cancelButton    = findDeep(confirmObject_, "CancelBtn",true);
                EventDelegate.Add(cancelButton.gameObject.GetComponent<UIButton>().onClick, go_.GetComponent<Valdezo.Scene.tutorial.Events.tutorialEvents>().reinputButton);


                fingerObject_       = findDeep(this.gameObject, "TutorialFinger",true);
                fingerObject_.SetActive(false);
                // With the labels just cleared, this returns true and points at field 0. Only when
                // nothing is empty does the finger go to the confirm position at index 3.
                if(!fingerSet4profileRegist()){
                    fingerObject_.transform.localPosition         = fingerPositions_[3];
                }

            }

            MainSoundManager.Instance_.PlaySE( "se_012_popupopen",  null);

        }


        /// <summary>
        /// Walks the name labels from last to first, and each empty one moves the finger to its
        /// position, so the finger ends on the first empty field. For example, with the nickname
        /// filled and both other names empty, index 2 and then index 1 are applied, leaving it on
        /// the family name. Returns true if any label is empty, and enables registration only when
        /// none is; text made only of spaces counts as filled.
        /// </summary>
        public bool fingerSet4profileRegist(){

            bool isRegistButtonOpen = false;
            for (int i = nameStrings_.Length - 1; i >= 0; i-- )
            {
                if( findDeep(this.gameObject, nameStrings_[i],true).GetComponent<UILabel>().text == string.Empty){
                    fingerObject_.transform.localPosition         = fingerPositions_[i];
                    isRegistButtonOpen = true;
                }
            }

            findDeep(inputObject_, "ResistrationBtn",true).GetComponent<UIButton>().isEnabled = !isRegistButtonOpen;

            return isRegistButtonOpen;
        }


        //センターガール選択演出
        public void centerGirlSelect(){

            // Spawns the centre-girl prefab into an empty slot, finds its Screen object in this
            // hierarchy and sets the animator's isNext to 0.
            if( go_ == null ){
                go_ = Instantiate(Resources.Load(path_ + "CenterGirlSelect"), Vector3.zero, Quaternion.identity) as GameObject;
                
                go_.transform.parent = this.transform;
                go_.transform.localPosition = new Vector3(0f, 0f, 0f);
                go_.transform.localScale    = new Vector3(1f, 1f, 1f);
                alpha_ = 1f;
            }

            centerGirlObject_ = findDeep(this.gameObject, "Screen",true);
            centerGirlObject_.GetComponent<Animator>().SetInteger("isNext", 0);
        }

        /// <summary>
        /// Shows only the child for the chosen event and loads the unit textures for InviteGirl and
        /// ApplyYourUnits. It then plays the scroll sound and the wait state with isNext set to 1;
        /// centerGirlSelectClose moves it on to 2.
        /// </summary>
        public void centerGirlSelectOpen( centerGirlEventType _ID ){
            for (int i = 0; i < centerGirlSelect_.Length; i++)
            {          
                    findDeep(this.gameObject, centerGirlSelect_[i], true ).SetActive(i == (int)_ID);
            }

            if(_ID == centerGirlEventType.InviteGirl){
                centerGirlSelectAtlasChange( _ID );
            }
            else if(_ID == centerGirlEventType.ApplyYourUnits){
                //おすすめを取り出す
                recommendDeck_ = new DeckInfo( null );
                factory_       = new DeckInfoFactory();
                // The recommended deck must exist before centerGirlSelectAtlasChange reads its
                // card ids.
                recommendDeck_ = factory_.CreateRecommendDeck( ValdezoAttributeConverter.ConvertValdezoAttributeFromInt( 1 ), true, true );
                centerGirlSelectAtlasChange( _ID );
            }

            MainSoundManager.Instance_.PlaySE( "se_080_scroll_open",  null);
            centerGirlObject_.GetComponent<Animator>().Play("TutorialScreenWait");
            centerGirlObject_.GetComponent<Animator>().SetInteger("isNext", 1);
        }

        /// <summary>
        /// Plays the screen state and sets isNext to 2, the step after Open's 1.
        /// </summary>
        public void centerGirlSelectClose(){
            centerGirlObject_.GetComponent<Animator>().Play("TutorialScreen");
            centerGirlObject_.GetComponent<Animator>().SetInteger("isNext", 2);
        }

        /// <summary>
        /// InviteGirl loads texture key "4" into the invitation image. ApplyYourUnits fills the
        /// slots ApplyUnitMember0 to ApplyUnitMember6 from the first seven card ids of the
        /// recommended deck: it tints each sprite by the card's category and loads the card id as a
        /// texture key, so id 1234 loads "1234".
        /// </summary>
        private void centerGirlSelectAtlasChange( centerGirlEventType _ID ){
            if(_ID == centerGirlEventType.InviteGirl){
                var tempObject = findDeep(this.go_, "Invitation",true);

                uitc_          = (UITextureCacher)tempObject.transform.FindChild("UnitImage").GetComponent<UITextureCacher>();
                uitc_.LoadTexture("4");
            }
            else if(_ID == centerGirlEventType.ApplyYourUnits){
                var tempObject = findDeep(this.go_, "ApplyUnit",true);


                for (int memberCount = 0; memberCount < 7; memberCount++)
                {
                    PlayerCardInfo cardinfo   = FindData.GetPlayerCardInfo(recommendDeck_.PlayerCardIdList[memberCount]);
                    uis_        = (UISprite)tempObject.transform.FindChild("ApplyUnitMember" + memberCount).GetComponent<UISprite>();
                    if(uis_ != null){
                        uis_.color = ValdezoColor.GetFaintColorByValdezoAttribute(cardinfo.MasterCard.Category);
                        uitc_       = (UITextureCacher)uis_.gameObject.transform.FindChild("TextureCacher").GetComponent<UITextureCacher>();
                        if(uitc_ != null){
                           uitc_.LoadTexture( ""+ cardinfo.CardInfo.CardId.ToString());
                        }                 
                    }
                }
            }
        }

        #region "自己紹介"
        /// <summary>
        /// Spawns the introduction prefab into an empty slot, then fills it for the given student.
        /// </summary>
        public void introduction( StudentCouncil _student ){
            if( go_ == null ){
                go_ = Instantiate(Resources.Load(path_ + "TutorialIntroPart"), Vector3.zero, Quaternion.identity) as GameObject;

                go_.transform.parent = this.transform;
                go_.transform.localPosition = new Vector3(0f, 0f, 0f);
                go_.transform.localScale    = new Vector3(1f, 1f, 1f);
                alpha_ = 1f;
            }

            setIntroduction( _student );

        }

        /// <summary>
        /// Looks up the four texture cachers of the introduction in this hierarchy and loads the
        /// set for the student. The appear sound plays for either value.
        /// </summary>
        private void setIntroduction( StudentCouncil _student ){

            charactorTexture_   = findDeep(this.gameObject, "CharaImage",true).GetComponent<UITextureCacher>();
            charactorNameTexture_ = findDeep(this.gameObject, "CharaName",true).GetComponent<UITextureCacher>();
            bgTexture_          = findDeep(this.gameObject, "CharaBG",true).GetComponent<UITextureCacher>();
            stringTexture_      = findDeep(this.gameObject, "CharaCatch",true).GetComponent<UITextureCacher>();


            if( _student == StudentCouncil.KANATA_AMATU){
                charactorTexture_.LoadTexture( "1" );
                charactorNameTexture_.LoadTexture( "1" );
                bgTexture_.LoadTexture( "1" );
                stringTexture_.LoadTexture( "1" );
            }else if( _student == StudentCouncil.MUTSUMI_SHIGINO){
                charactorTexture_.LoadTexture( "2" );
                charactorNameTexture_.LoadTexture( "2" );
                bgTexture_.LoadTexture( "2" );
                stringTexture_.LoadTexture( "2" );
            }
                
            //自己紹介時の効果音を設定する
            MainSoundManager.Instance_.PlaySE( "se_079_appear",  null);
        }




        #endregion

        //吹き出し(イベント終了時まで表示)
        public void tutorialEventProcess(){

            // Runs the progress callback without clearing it, so it can fire on every call.
            if( tutorialEventProgressDelegate_ != null )
            {
                tutorialEventProgressDelegate_();
            }
        }

        //吹き出し(進行)
        public void tutorialEventFin(){

            // The callback is cleared after it runs. A new completion callback registered from
            // inside it is therefore cleared too.
            if( tutorialEventCompleteDelegate_ != null )
            {
                tutorialEventCompleteDelegate_();
                tutorialEventCompleteDelegate_ = null;

            }
        }
        /// <summary>
        /// Hides the marquee and destroys the latest navi character and go_. Clearing go_ right
        /// away lets the next spawner create a fresh prefab, even though Unity removes the
        /// destroyed object only at the end of the frame.
        /// </summary>
        public void tutorialFin(){

            //チュートリアル終了処理
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);

            if( naviCharacter_ != null ){
                Destroy( naviCharacter_ );
            }

            if( go_ != null ){
                Destroy( go_ , 0f);
            }
            go_ = null;

        }

        //吹き出し(進行)
        public void tutorialDisplay(bool _show){
            // Ignored while a fade is still running. Showing reactivates go_ first so Update can
            // fade it in; because spawners leave alpha_ at 1, a show right after a spawn finishes
            // on the next frame.
            if(!showTrigger_){
                showTrigger_ = true;
                show_   = _show;

                if(_show)
                {
                    go_.SetActive(true);
                }
            }
        }



        /// <summary>
        /// Returns the first object with that exact name in GetComponentsInChildren order, which
        /// includes self; it returns null if none matches. Callers chain GetComponent on the result
        /// directly. Where a name repeats, such as ResistrationBtn, they search from a narrower
        /// root.
        /// </summary>
        public GameObject findDeep(GameObject self, string name, bool includeInactive = false)
        {
            Transform[] ts = self.GetComponentsInChildren<Transform>(includeInactive);

            foreach(Transform t in ts)
            {
                if(t.name == name)
                {
                    return t.gameObject;
                }
            }

            return null;
        }




        #region "チュートリアル進行を記録する"
        /// <summary>
        /// Advances the tutorial state only when _StateId is beyond the stored state. The final
        /// state goes through TutorialClose, which sets the clear flag, saves, sends the log, the
        /// track event and the completion analytics. Every other state goes through
        /// TutorialSetstatus. Local state is saved and _function runs only in the server's
        /// callback; if no advance is needed, _function runs at once with no request.
        /// </summary>
        public static void Logger4TutorialEvent( TutorialData.tutorialStatusType _StateId, System.Action _function = null )
        {

            if( DataManager.UserPreference.TutorialState < _StateId ){
                if( _StateId == TutorialData.tutorialStatusType.TutorialFinished )
                {
                    Singleton<ApiManager>.Instance.TutorialClose( () =>
                    {
                        DataManager.UserPreference.TutorialClearFlag = true;
                        DataManager.UserPreference.TutorialState     = TutorialData.tutorialStatusType.TutorialFinished;

                        UserPreferenceUtility.Save( DataManager.UserPreference);
                        Singleton<LogManager>.Instance.SendTutorialLog();

                        //TutorialClear
                        PushControl.ValdezoTrackEvent(PushControl.ValdezoTrackEventTag.TutorialClear);

                        ValdezoFoxWrapper Analytics = new ValdezoFoxWrapper();
                        Analytics.SendLtvTutorialComplete();

                        if(_function != null)
                        {
                            _function();
                        }
                    });
                }else{
                    RequestTutorialSetstatus req = new RequestTutorialSetstatus();
                    // The server receives the enum's integer value.
                    req.Status = (int)_StateId;

                    Singleton<ApiManager>.Instance.TutorialSetstatus(req, () =>
                    {
                        DataManager.UserPreference.TutorialState      = _StateId;

                        UserPreferenceUtility.Save( DataManager.UserPreference);
                        Singleton<LogManager>.Instance.SendTutorialLog();

                        if(_function != null)
                        {
                            _function();
                        }
                    });
                }
            }else{
                if(_function != null)
                {
                    _function();
                }
            }
        }


        /// <summary>
        /// Parameterless shortcuts for recording fixed steps without a continuation, for use where
        /// a plain method reference is needed.
        /// </summary>
        public static void Logger4TutorialEvent_00()
        {
            Logger4TutorialEvent( TutorialData.tutorialStatusType.CenterGirlChoise );
        }
        public static void Logger4TutorialEvent_01()
        {
            Logger4TutorialEvent( TutorialData.tutorialStatusType.GirlsGachaStart );
        }
        public static void Logger4TutorialEvent_02()
        {
            Logger4TutorialEvent( TutorialData.tutorialStatusType.GirlsGachaSubmit );
        }
        public static void Logger4TutorialEvent_03()
        {
            Logger4TutorialEvent( TutorialData.tutorialStatusType.GirlsGachaResultFinish );
        }
        public static void Logger4TutorialEvent_04()
        {
            Logger4TutorialEvent( TutorialData.tutorialStatusType.LessonBefore );
        }
        public static void Logger4TutorialEvent_05()
        {
            Logger4TutorialEvent( TutorialData.tutorialStatusType.LessonBeforeStart );
        }

        //指先アニメーションを、上部のレイアウトに合わせ、親の位置で調整する
        private void SetFingerFitPos( bool isFitToBottom )
        {
            // Finds the finger by the "(Clone)" name Unity gives an instantiated fingerAction
            // prefab. It does nothing if the finger is absent; otherwise it calls the prefab's
            // FitPositionSetter to snap it to the bottom or the top.
            var itm = this.gameObject.transform.Find("fingerAction(Clone)");
            if(itm != null)
            {
                if(isFitToBottom)
                {
                    itm.GetComponent<Valdezo.Scene.Gacha.FitPositionSetter>().SetToBottom();
                }else{
                    itm.GetComponent<Valdezo.Scene.Gacha.FitPositionSetter>().SetToTop();
                }
            }
        }


        #endregion

        #region "代理"
        //吹き出し(イベント終了時まで表示)
        public delegate void tutorialEventProgressDelegate();
        /// <summary>
        /// Signature of the one-shot completion callback that tutorialEventFin runs and then
        /// clears.
        /// </summary>
        public delegate void tutorialEventCompleteDelegate();


        #endregion

    }
    
}
