/*
 * Wires a freshly added game component by reflection, giving each empty serialized reference a new
 * blank object, a shared scene object or an enclosing component, and then applies the table of
 * per-class specs. Fill pushes the component onto chain_ and hands it to FillFields, which walks
 * its class levels and gets each missing value from Make, NewObject, OnHost or OfRoot. Nested
 * components come back into Fill through AddFilled, one level deeper each time, until MaxDepth.
 * Once every level's fields hold values, Arrange runs once per level; it places, hides, tags and
 * names objects, adds parts and connects NGUI event delegates, and a dialog then gets
 * LinkHandlers. The shared list passed down holds the scene's root components and, as they are
 * made, its dialogs, so every field of such a type gets one object. chain_ and partCount_ carry
 * the enclosing components and a parent field's Count into the nested calls, and the static
 * loadedDialogs_ cache lasts across all calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata.Ecma335;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ValdezoPlayer
{
    /// <summary>
    /// Fills the serialized references of a new component as a scene's or prefab's wiring does, with blank art:
    /// each empty field marked [SerializeField] or public of an engine object type gets a fresh object of its type,
    /// a child named after the field (dialogYard_ -> "DialogYard"), itself wired the same way a few levels down.
    /// A field of a type that the scene's root objects have (its manager, displays, camera) gets that object, and so does
    /// one of the type of a component it hangs under (a part's reference to its parent).
    /// A singleton field, or one of a dialog the game makes from its prefab, stays empty: the game makes those itself.
    /// Any other dialog is the scene's own, one object whichever fields of the scene hold it.
    /// </summary>
    static class Wiring
    {
        /// <summary>
        /// Depth limit: AddFilled passes depth + 1 to Fill, and so does a serializable value's
        /// Make, while NewObject returns null and Make stops making values once depth reaches this.
        /// AddWired starts at 0, so the root is filled at depth 1, and fields of a component filled
        /// at depth 4 still get objects. At most five nested levels of components are therefore
        /// made, and deeper references stay empty. The limit also ends recursion through types that
        /// refer to one another without being found on chain_.
        /// </summary>
        const int MaxDepth = 5;
        /// <summary>
        /// The game's base dialog class, found by name. It may be null: FillFields and NewObject
        /// test for that, Makes tests it before it calls LoadedDialogs, and LinkHandlers is only
        /// called after that test. LinkHandlers stops its walk up the base classes here.
        /// </summary>
        static readonly Type Dialog = GameTypes.Get("Valdezo.Dialog.BaseDialog");
        /// <summary>
        /// Filled by the first LoadedDialogs call, which scans the game's IL, and returned from
        /// then on, so the scan runs once however many components are wired.
        /// </summary>
        static HashSet<Type> loadedDialogs_;
        /// <summary>
        /// Stack of the components being filled, outermost first. Fill pushes the owner before
        /// FillFields and pops it in a finally block. Shared, OfRoot, Receiver, ListRows and the
        /// Inside test in Arrange read it to find enclosing components, preferring the nearest,
        /// last one where they use Last or LastOrDefault.
        /// </summary>
        static readonly List<Component> chain_ = new List<Component>();
        /// <summary>The Count of the field whose part is being made, handed to its own lists' specs (a settings switch's buttons); 0 for none.</summary>
        static int partCount_;
        /// <summary>
        /// DeclaredOnly returns only the fields a class level declares itself. FillFields,
        /// LinkButtons and SingleEvent therefore walk the levels to reach a base class's private
        /// fields, and no inherited field is visited twice.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        #region what the scenes and prefabs wire that the code relies on
        /// <summary>
        /// What a scene's or prefab's wiring gives beyond a fresh object: an event list (or a single event field, a touch's onLongClick_) of the field's object (or of a part
        /// it carries) calling a method of the owner (or of a component it hangs under), the name the code finds its object by, an object held switched off until the code shows it (kept off a display's direct
        /// children, which the display switches on), an array the code indexes past its first element (Count; on a part's field, replacing its own lists' Count: a settings switch's buttons), a field's object
        /// placed inside another field's (element's) object, the fields' objects (a list's elements) stacked one a row of that height (Row, top
        /// down in the order given) or side by side a column of that width (Column, left to right: a slide panel's boards), a script, NGUI or engine part the field's object carries as well (With, at commas; a texture with its material, an animation with its clip, which plays a second and carries the object across its list; for a field of an abstract part, the first is the field's part), one spec for several fields (at commas), 
        /// a part referring to the field's own component (an input showing the field's label), the values the prefab gives
        /// plain fields of the field's value (Values, name=value at semicolons: a setting slider's kind and range; # a list element's place, an order cell's index; a sound button's lines, made for them; or a property: a label's text, a format with {0}; or one of a part its object carries: a list's area, its widget's pivot and size and its scroll view's clip region; an edge anchor, relative,absolute to the object it is placed under), the parts of an object of its
        /// own that each of the field's objects sits in (In: a label in its button, whose event the spec's is), a dialog the
        /// owner holds as its own rather than the scene's (Own: the sorter's pop-up in its prefab), a list's objects placed
        /// each in the same element of another field's list, a spec that holds only inside a component of that class (Inside, or of one of several at commas:
        /// a shared part's button in one screen's prefab),
        /// children the code finds by name in the field's object (Children, at semicolons, as Prefabs.Named gives them), a prefab the field holds (made as Resources.Load makes the prefab of that name), the tag
        /// the code finds the field's object (or, with no field, the owner's) by, or, with no field,
        /// a button (a toggle, With UIToggle, called with its value) at a path inside a field's object or the owner, or the parts the owner's own object carries; a GameObject
        /// field that holds the object of a scene's root component of that class (Of: the display the code gets from it; first, one being wired
        /// that it hangs under; with a Name of a field of it, that field's object: the display's ranking rewards list; of none, an object of that name in its object: the debug menu's master list), or a part's field the part of its type under it (the scene's shared list, made beside the displays when
        /// there is none; a display's panels, which its tab selectors switch), or a field the prefab leaves empty (Empty; with Under, one that holds that list's element at UnderIndex),
        /// or a part the owner's own object carries (Self: the opening's animator, whose clips' events reach the owner; for a serializable
        /// value's GameObject field, the value's own object, which carries its parts: a reward group's parentObj_ with its label).
        /// </summary>
        class Spec
        {
            /// <summary>
            /// Each string is null when unused. Owner is compared with NameOf of a class. Field,
            /// With, In and Inside are split at commas where they are read, Children and Values at
            /// semicolons, and Button at slashes.
            /// </summary>
            public string Owner, Field, Event, Method, Under, Button, Name, With, Children, Tag, Of, Values;
            /// <summary>
            /// Count defaults to 1, one object for a list field, and FillFields raises it to an
            /// existing array's length when that is larger. UnderIndex picks the element of an
            /// Under list that is the parent, or that an Empty field takes; its default 0 is the
            /// first element.
            /// </summary>
            public int Count = 1, UnderIndex;
            /// <summary>
            /// Spacing in local units; 0 leaves positions alone. Row moves an item to y = -Row *
            /// place, and Column moves it to x = Column * place, each replacing the whole local
            /// position.
            /// </summary>
            public float Row, Column;
            /// <summary>
            /// In names the parts (at commas) of a new box object that each item is moved into and
            /// that then takes the event. Inside is tested only by Arrange; SpecOf picks a spec
            /// whether its Inside holds or not.
            /// </summary>
            public string In, Inside;
            /// <summary>
            /// FillFields reads Empty, Own, Self, Asset and Hidden (for the parent it makes under)
            /// from the single spec SpecOf returns. Arrange applies Hidden again for every matching
            /// spec of the class.
            /// </summary>
            public bool Hidden, Asset, Empty, Own, Self;
        }

        /// <summary>
        /// Class names as NameOf gives them: full names, with '+' before a nested class and `1 or
        /// `2 after a generic one. Constants ending in '.' or '+' are prefixes that the table joins
        /// with a class name.
        /// </summary>
        const string PreTitle = "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", Title = "Valdezo.Scene.Title.TitleSceneTopDisplay",
            Policy = "Valdezo.Dialog.Policy.acceptableUsePolicyPopUp",
            TutorialMovie = "Valdezo.Scene.TutorialMovie.TutorialMovieSceneDisplay", Lesson = "Valdezo.Dialog.lessonPopUp.lessonPopUp",
            DragPanel = "Valdezo.ScrollView.AbstractValdezoDragPanel`1", EditName = "Valdezo.Dialog.FormUnit.FormUnitEditNameDialog",
            Wrapper = "Valdezo.Scene.Common.UI.ScrollView.ScrollViewWrapper`2",
            AutoForm = "Valdezo.Scene.FormUnit.Dialog.FormUnitColorOrderSortDialog",
            FriendScene = "Valdezo.Scene.Friend.", FriendSearch = FriendScene + "Search.FriendSearchTopDisplay", FriendDialog = "Valdezo.Dialog.Friend.",
            NewCard = "Valdezo.Scene.IntroduceAnimation.NewCard.NewCardAnimationDisplay", NewCostume = "Valdezo.Scene.IntroduceAnimation.NewCostume.NewCostumeAnimationDisplay",
            GirlsTop = "Valdezo.Scene.Home.Girls.Top.GirlsTopDisplay", Sorter = "Valdezo.Dialog.Sort.IconSorter",
            Settings = "Valdezo.Scene.HomeDialog.Settings.SettingsTopDisplay", Information = "Valdezo.Scene.HomeDialog.OtherInfromation.OtherInformationPopup",
            TalkDialog = "Valdezo.Dialog.Avatar.AvatarTalkToGirlDialog", DressUp = "Valdezo.Scene.Avatar.AvatarDressUp.AvatarDressUpPlate",
            Plate = "Valdezo.Scene.Avatar.Episode.EpisodePlate+";
        const string ClearCache = "Valdezo.Dialog.Title.ClearCacheConfirmation", ClearUserData = "Valdezo.Dialog.Title.ClearUserData.",
            MigrationSelect = "Valdezo.Dialog.Migration.MigrationSelectDialog", Transfer1st = "Valdezo.Dialog.dataTransferPopUp.dataTransfer1stPopUp";
        /// <summary>
        /// Owner is matched with NameOf by plain string equality, so a name that matches no class
        /// applies to nothing; nothing fails.
        /// </summary>
        const string Sequencer = "Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationSequencer", FreeTop = "Valdezo.Scene.Gacha.FreeGachaTop.FreeGachaTopDisplay",
            FreeResult = "Valdezo.Scene.Gacha.GachaResultDisplay.FreeGachaResultDisplay", PayResult = "Valdezo.Scene.Gacha.GachaResultDisplay.PayGachaResultDisplay",
            TicketResult = "Valdezo.Scene.Gacha.GachaResultDisplay.TicketGachaResultDisplay",
            GachaDialog = "Valdezo.Dialog.Gacha.", GachaPopup = GachaDialog + "GachaPopupBase", PayOnePopup = GachaDialog + "PayGachaOnePopup", PayFirstPopup = GachaDialog + "PayGachaFirstPressPopup",
            PayElevenPopup = GachaDialog + "PayGachaElevenPopup", DailyPopup = GachaDialog + "DailyGachaPopup", PremiumPopup = GachaDialog + "PremiumGachaPopup", FreeOnePopup = GachaDialog + "FreeGachaOnePopup",
            FreeTenPopup = GachaDialog + "FreeGachaTenPopup", GirlsOverPopup = GachaDialog + "GachaGirlsNumOverPopup", CostumeOverPopup = GachaDialog + "GachaCostumeNumOverPopup";
        const string NoLp = "Valdezo.Dialog.MusicPlay.MusicPlayNoHpPopup", NoLpHealed = "Valdezo.Dialog.MusicPlay.MusicPlayHealAfterPopup",
            NoLpNoStone = "Valdezo.Dialog.MusicPlay.MusicPlayNoHpNoStonePopup", GiftTop = "Valdezo.Scene.Gift.GiftTopDisplay";
        const string CostumeScene = "Valdezo.Scene.Costume.", CostumeDialog = "Valdezo.Dialog.Costume.", CostumeTop = CostumeScene + "CostumeTopDisplay", CostumeTab = "Valdezo.Scene.FormUnit.CostumeDisplayTabSelector",
            CostumeAllTab = "Valdezo.Scene.FormUnit.CostumeDisplayAllTabSelector";

        /// <summary>
        /// Order matters in two ways. For each class, SpecOf takes the first spec whose Field list
        /// holds the field, so the creation settings come from that spec alone: Name, Count,
        /// Hidden, Empty, Own, Self, Of, Asset, and With for an abstract field. Arrange then
        /// applies every spec of the class, in the order listed here. That is why ModelParent's
        /// slider_ can have two specs: the first adds the UIEventTrigger with the onPress handler,
        /// and the second, run after it, finds onRelease on that trigger.
        /// </summary>
        static readonly Spec[] Specs =
        {
            new Spec { Owner = "Valdezo.Scene.CommonUI.PopUpDefinition.PopUp", Field = "buttons_", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.PreTitle.LanrorioLogoDisplay", Field = "logoTweenAlpha_", Event = "onFinished", Method = "OnFadIneCompleted" },
            new Spec { Owner = "Valdezo.Scene.PreTitle.LanrorioLogoDisplay", Button = "TouchDisplay", Method = "OnTouchDisplay" },
            new Spec { Owner = "OpeningMovie", Field = "animationObject_", Hidden = true },
            new Spec { Owner = "OpeningMovie", Field = "criManaPlayer", Tag = "ManaPlayer" },
            new Spec { Owner = Policy, Button = "MoveParent/buttons/policyButton", Method = "pressedPolicyButton" },
            new Spec { Owner = Policy, Button = "MoveParent/buttons/rejectButton", Method = "pressedRejectButton" },
            new Spec { Owner = Policy, Button = "MoveParent/buttons/applyButton", Method = "pressedApplyButton" },
            new Spec { Owner = PreTitle, Tag = "PreTitleScene" },
            new Spec { Owner = PreTitle, Field = "gameObject_", Count = 4, Hidden = true },
            new Spec { Owner = PreTitle, Field = "dataTransferButton_", Under = "gameObject_", UnderIndex = 0 },
            new Spec { Owner = PreTitle, Field = "gameStartButton_", Under = "gameObject_", UnderIndex = 1 },
            new Spec { Owner = PreTitle, Field = "repaymentButton", Hidden = true },
            new Spec { Owner = Title, Field = "nextSceneButton_", Event = "onClick", Method = "PressedButton", Name = "ButtonStart" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.DisplayHeader", Field = "displayTitleLabel_", Name = "Title" },
            new Spec { Owner = Title, Field = "repaymentButton", Hidden = true },
            new Spec { Owner = Title, Field = "cacheClearGO_", Hidden = true },
            new Spec { Owner = Title, Under = "cacheClearGO_", Button = "ClearCacheButton", Method = "OnClickClearCache" },
            new Spec { Owner = Title, Under = "cacheClearGO_", Button = "ClearUserDataButton", Method = "OnClickClearUserData" },
            new Spec { Owner = ClearCache, Button = "YesButton", Method = "OnClickYes" },
            new Spec { Owner = ClearCache, Button = "NoButton", Method = "OnClickNo" },
            new Spec { Owner = ClearUserData + "ClearUserDataConfirmation", Field = "confirmationYesButton_", Name = "YesButton", Event = "onClick", Method = "OnClickYes" },
            new Spec { Owner = ClearUserData + "ClearUserDataConfirmation", Button = "NoButton", Method = "OnClickNo" },
            new Spec { Owner = ClearUserData + "ClearUserDataConfirmation", Button = "CheckButton", Method = "OnClickCheackConfirmation" },
            new Spec { Owner = ClearUserData + "ClearUserDataConfirmation", Field = "cheackMarkObject_", Hidden = true },
            new Spec { Owner = ClearUserData + "ClearUserDataRealySure", Field = "confirmationYesButton_", Name = "YesButton", Event = "onClick", Method = "OnClickYes" },
            new Spec { Owner = ClearUserData + "ClearUserDataRealySure", Button = "NoButton", Method = "OnClickNo" },
            new Spec { Owner = ClearUserData + "ClearUserDataRealySure", Button = "CheckButton", Method = "OnClickCheackConfirmation" },
            new Spec { Owner = ClearUserData + "ClearUserDataRealySure", Field = "cheackMarkObject_", Hidden = true },
            new Spec { Owner = MigrationSelect, Under = "dataTransferObject_", Button = "DataTransferButton", Method = "OnDataTransferButton" },
            new Spec { Owner = MigrationSelect, Under = "accountInterchangeObject_", Button = "GameCenterButton", Method = "OnGameCenterButton" },
            new Spec { Owner = MigrationSelect, Button = "CloseButton", Method = "OnClickClose" },
            new Spec { Owner = "Valdezo.Dialog.Migration.StartGCMigrationDialog", Button = "StartButton", Method = "OnStartMigration" },
            new Spec { Owner = "Valdezo.Dialog.Migration.StartGCMigrationDialog", Button = "CancelButton", Method = "OnCancel" },
            new Spec { Owner = "Valdezo.Dialog.Migration.ErrorGCMigrationDialog", Button = "OkButton", Method = "OnOk" },
            new Spec { Owner = "Valdezo.Dialog.Migration.CompleteGCMigrationDialog", Button = "OkButton", Method = "OnOk" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.StartAICDialog", Button = "StartButton", Method = "OnStartInterChange" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.StartAICDialog", Button = "CancelButton", Method = "OnCancel" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.UpdateAICDialog", Button = "StartButton", Method = "OnStartAccountInterChange" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.UpdateAICDialog", Button = "CancelButton", Method = "OnCancel" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.UpdateAICDialog2", Button = "StartButton", Method = "OnStartAccountInterChange" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.UpdateAICDialog2", Button = "CancelButton", Method = "OnCancel" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.RemoveAICDialog", Button = "RemoveButton", Method = "OnRemoveAccountInterChange" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.RemoveAICDialog", Button = "CancelButton", Method = "OnCancel" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.RemoveAICDialog2", Button = "RemoveButton", Method = "OnRemoveAccountInterChange" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.RemoveAICDialog2", Button = "CancelButton", Method = "OnCancel" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.CompleteAICDialog", Button = "OkButton", Method = "OnOk" },
            new Spec { Owner = "Valdezo.Dialog.InterChange.CompleteRemoveAICDialog", Button = "OkButton", Method = "OnOk" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseDialogAgeConfirm", Button = "RegistButton", Method = "OnRegistAge" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseDialogAgeConfirm", Button = "CloseButton", Method = "CloseAgeDialog" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseDialogAgeInputConfirm", Field = "ExecConfirmForm,ErrorConfirmForm", Hidden = true },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseDialogAgeInputConfirm", Under = "ExecConfirmForm", Button = "OkButton", Method = "ExecutePuchase" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseDialogAgeInputConfirm", Under = "ExecConfirmForm", Button = "CancelButton", Method = "BeforeAgeConfirmDialog" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseDialogAgeInputConfirm", Under = "ErrorConfirmForm", Button = "BackButton", Method = "BeforeAgeConfirmDialog" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseUserCancel", Button = "ContactButton", Method = "PressContact" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseOverThresholdAlertPopup", Button = "ContinueButton", Method = "OnContinueButton" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseOverThresholdAlertPopup", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = Settings, Field = "seVolumeSlider_", Event = "onChange", Method = "OnChangedSESlider" },
            new Spec { Owner = Settings, Field = "voiceVolumeSlider_", Event = "onChange", Method = "OnChangedVoiceSlider" },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherInfromation.BuyInformationPopup", Button = "CloseButton", Method = "CloseButton" },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherInfromation.BuyInformationPopup", Field = "backButton", Event = "onClick", Method = "ReturnButton" },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherInfromation.BuyInformationPopup", Field = "repaymentButton,repaymentLabel", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherInfromation.PurchaseInformationPopup", Button = "CloseButton", Method = "CloseButton" },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherInfromation.PurchaseInformationPopup", Field = "backButton", Event = "onClick", Method = "ReturnButton" },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherInfromation.PurchaseInformationPopup", Field = "repaymentButton,repaymentLabel", Hidden = true },
            new Spec { Owner = Transfer1st, Field = "applyButton_", Name = "MoveParent/buttons/applyButton", Event = "onClick", Method = "pressedApplyButton" },
            new Spec { Owner = Transfer1st, Button = "MoveParent/buttons/rejectButton", Method = "pressedRejectButton" },
            new Spec { Owner = "Valdezo.Dialog.dataTransferPopUp.dataTransfer2ndPopUp", Button = "MoveParent/buttons/applyButton", Method = "pressedApplyButton" },
            new Spec { Owner = "Valdezo.Dialog.MailSettingErrorPopup", Button = "OkButton", Method = "OnOkButton" },
            new Spec { Owner = "Valdezo.Dialog.ReviewPopup", Button = "RefuseButton", Method = "OnRefuseButton" },
            new Spec { Owner = "Valdezo.Dialog.ReviewPopup", Button = "LaterButton", Method = "OnLaterButton" },
            new Spec { Owner = "Valdezo.Dialog.ReviewPopup", Button = "ReviewButton", Method = "OnReviewButton" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.MessagePlate", Button = "NextButton", Method = "OnClickNext" },
            new Spec { Owner = "TheaterMainDisplay", Field = "episodePlate_", Hidden = true },
            new Spec { Owner = "Valdezo.Character.PictureStory", Field = "characterTextureList", Count = 6 },
            new Spec { Owner = "Valdezo.Common.StaticScripts.CharacterSimpleTexture", With = "Valdezo.Common.StaticScripts.EasyScale" },
            new Spec { Owner = "TheaterDebug", Button = "DebugDisplayButton", Method = "Test_OnClickDebugDisplay" },
            new Spec { Owner = "TheaterDebug", Button = "DebugButton", Method = "Test_OnClickDebug" },
            new Spec { Owner = "TheaterDebugDisplay", With = "TheaterDebugRoot" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.MessagePlate", Button = "MessageViewContainer/AutoButtonParent/AutoBtn", Method = "OnClickAuto" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.MessagePlate", Button = "MessageViewContainer/LogButtonParent/BackLogTab", Method = "OnCllickLogButton" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.MessagePlate", Button = "LogViewContainer/Frame/CloseLogBtn", Method = "OnClickCloseMessageLog" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.EpisodePlate", Button = "BeginingViewContainer/Container/StartButton", Method = "OnClickBeginContainerStart" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "nextStoryContainer", Name = "Container/NextStoryContainer" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "nextLevelContainer", Name = "Container/NextLevelContainer" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "nextLevelContainerEpisode", Name = "Container/NextLevelContainer/Episode" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "nextLevelContainerStory", Name = "Container/NextLevelContainer/Story" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "nextLvNumberLabelEpisode", Name = "Container/NextLevelContainer/Episode/NextLvNumberLabelEpisode", Values = "text={0}" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "nextLvNumberLabelStory", Name = "Container/NextLevelContainer/Story/NextLvNumberLabelStory", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Parts.AvatarBoardPlate+ViewContainer", Field = "labelAvatarLevel,labelCVName", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollRowAvatarList+LockView", Field = "lvText", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollRowAvatarSimple+BadgeContainer", Field = "goodFriendLevelLabel", Name = "GoodFriendLevelBase/GoodFriendLevelLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollRowAvatarSimple+BadgeContainer", Field = "getStoneLabel", Name = "GetStoneBase/GetStoneLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollRowMusic+ViewContainer", Field = "vocalNameLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Theater.ScrollView.ScrollRowTheater+BadgeContainer", Field = "levelLabel", Name = "LevelBase/LevelLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Theater.ScrollView.ScrollRowTheater+BadgeContainer", Field = "getStoneLabel", Name = "GetStoneBase/GetStoneLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarList.CenterGirlNum", Field = "label", Values = "text={0}/{1}" },
            new Spec { Owner = DressUp, Field = "closetCapacityLabel", Values = "text={0}/{1}" },
            new Spec { Owner = "Valdezo.Dialog.Theater.CharacterProfileDialog+ProfileContainer", Field = "ageLabel,heightLabel,weightLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Dialog.Theater.CharacterProfileDialog+FooterContainer", Field = "cvNameLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Dialog.Theater.TheaterTitleDialog", Field = "getRackStornLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarFavoriteDialog+ViewContainer", Field = "nameLable", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarEpisodeRewardDialog", Field = "nextMessageLabel", Under = "nextObj", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarEpisodeRewardDialog", Button = "CloseButton", Method = "OnClickClose" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarTalkResultDialog", Field = "bonusNumText", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.RequireIconContainer", Field = "haveLabel", Values = "text={0}" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.EpisodePlate", Button = "EndingViewContainer/Container/NextStoryContainer/NextStoryButton", Method = "OnClickNextStory" },
            new Spec { Owner = "Valdezo.Scene.MusicVideo.MusicVideoPausePopUp", Field = "finishButton_", Event = "onClick", Method = "OnPressFinishButton" },
            new Spec { Owner = "Valdezo.Scene.MusicVideo.MusicVideoPausePopUp", Field = "resumeButton_", Event = "onClick", Method = "OnPressResumeButton" },
            new Spec { Owner = "Valdezo.Scene.MusicVideo.MusicVideoLyricsButton", Inside = "Valdezo.Scene.MusicVideo.MusicVideoPausePopUp", Field = "button_", Event = "onClick", Method = "OnPressLyricsButton" },
            new Spec { Owner = "TheaterDebug", Button = "BackgroundButton", Method = "Test_OnClickBackground" },
            new Spec { Owner = "TheaterDebug", Button = "TheaterTopButton", Method = "Test_OnClickTheaterTop" },
            new Spec { Owner = "TheaterDebug", Button = "EffectPlayButton", Method = "OnClickEffectPlay" },
            new Spec { Owner = "TheaterDebug", Button = "CameraButton", Method = "OnClickCameraPosition" },
            new Spec { Owner = "TheaterDebug", Button = "PositionButton", Method = "OnClickPosition" },
            new Spec { Owner = "TheaterDebug", Button = "MessageButton", Method = "OnClickMessageSpeed" },
            new Spec { Owner = "TheaterDebug", Button = "BgmButton", Method = "PlayBgm" },
            new Spec { Owner = "TheaterDebug", Button = "ProfileButton", Method = "displayProfile" },
            new Spec { Owner = "TheaterDebug", Button = "DebugLabelButton", Method = "OnClickDebugLabel" },
            new Spec { Owner = "TheaterDebug", Button = "FormatButton", Method = "OnClickFormat" },
            new Spec { Owner = "TheaterDebug", Button = "AutoPlayButton", Method = "OnClickAutoPlay" },
            new Spec { Owner = "TheaterDebug", Button = "DebugMenu/StorySelect/AutoPlayStoryButton", Method = "OnClickAutoPlayStory" },
            new Spec { Owner = "TheaterDebug", Button = "DebugMenu/EpisodeSelect/AutoPlayEpisodeButton", Method = "OnClickAutoPlayEpisode" },
            new Spec { Owner = "TheaterDebug", Button = "DebugMenu/ActionSelect/AutoPlayActionButton", Method = "OnClickAutoPlayAction" },
            new Spec { Owner = "TheaterDebug", Button = "OnOffButton", Method = "OnClickOnOff" },
            new Spec { Owner = "TheaterDebug", Button = "Tap0Button", Method = "Test_OnClickOrTap0" },
            new Spec { Owner = "TheaterDebug", Button = "Tap1Button", Method = "Test_OnClickOrTap1" },
            new Spec { Owner = "TheaterDebug", Button = "Tap2Button", Method = "Test_OnClickOrTap2" },
            new Spec { Owner = "TheaterDebug", Button = "Tap3Button", Method = "Test_OnClickOrTap3" },
            new Spec { Owner = "TheaterDebug", Button = "Tap4Button", Method = "Test_OnClickOrTap4" },
            new Spec { Owner = "TheaterDebug", Button = "Tap5Button", Method = "Test_OnClickOrTap5" },
            new Spec { Owner = "TheaterDebug", Button = "Tap6Button", Method = "Test_OnClickOrTap6" },
            new Spec { Owner = "TheaterDebug", Children = "DebugPanel/Label:UILabel;ScriptDebugButton:UILabel;MessageButton/Label:UILabel;DebugLabelButton/Label:UILabel;FormatButton/Label:UILabel;DebugMenu/DebugSelect" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Field = "cameraTransform_", With = "Camera" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "ScreenShotButton", Method = "PressSaveScreenShotButton" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "CameraRotateButton", Method = "PressCameraRotate" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "ChangeComboBoxButton", Method = "PressChangeComboBox" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "PreMotionButton", Method = "PressPreMotion" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "NextMotionButton", Method = "PressNextMotion" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "CloseUpButton", Method = "PressCloseButton" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "AwayButton", Method = "PressAwayButton" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "ExpertToggle", With = "UIToggle", Method = "OnValueChanged" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "HeadSkillToggle", With = "UIToggle", Method = "OnChangeUsePlayerHeadCostumeSkill" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "BodySkillToggle", With = "UIToggle", Method = "OnChangeUsePlayerBodyCostumeSkill" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Button = "ShoeSkillToggle", With = "UIToggle", Method = "OnChangeUsePlayerShoeCostumeSkill" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Field = "slider_", With = "UIEventTrigger", Event = "onPress", Method = "OnPointerDown" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Field = "slider_", Event = "onRelease", Method = "OnPointerUp" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelPreviewDisplay", Button = "ReturnButton", Method = "ReturnMenuScene" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuScene", With = "Valdezo.Game.NoteData.NoteDataFileManager" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Field = "masterMusicScrollViewObj_", Of = "Valdezo.Scene.Menu.MenuScene", Name = "MasterMusicScrollViewObj" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Field = "masterMusicScrollView_", Under = "masterMusicScrollViewObj_" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Field = "panel_", Of = "Valdezo.Scene.Menu.MenuScene" },
            new Spec { Owner = "Valdezo.Scene.Menu.DebugMasterMusicScrollView", Field = "originalCell_", Hidden = true, With = "Valdezo.Scene.Menu.DebugMasterMusicCell,UILabel,UIButton,BoxCollider" },
            new Spec { Owner = "Valdezo.Scene.Menu.DebugMasterMusicScrollView", Field = "musicObjList_", Empty = true },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "LeftDifButton", Method = "OnLeftDifButton" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "RightDifButton", Method = "OnRightDifButton" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "StartButton", Method = "PressedStartButton" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "AutoPlayButton", Method = "OnAutoPlayStartButton" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "CancelButton", Method = "PressedCancelButton" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "IngameSettingButton", Method = "OnIngameSettingBtn" },
            new Spec { Owner = "Valdezo.Scene.Menu.MenuSceneDisplay", Button = "ChangeScrollViewButton", Method = "OnClickChangeScrollView" },
            new Spec { Owner = "Valdezo.Scene.Menu.InGameSettingDisplay", Button = "SaveButton", Method = "OnSaveBtn" },
            new Spec { Owner = "Valdezo.Scene.Menu.InGameSettingDisplay", Button = "ReturnButton", Method = "OnReturnBtn" },
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.EpisodePlate", Button = "EndingViewContainer/Container/CloseButton", Method = "OnClose" },
            new Spec { Owner = Plate + "BeginingViewContainer", Field = "AvatarEpisodeContainer", Name = "AvatarEpisodeContainer" },
            new Spec { Owner = Plate + "BeginingViewContainer", Field = "StoryContainer", Name = "StoryContainer" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "AvatarEpisodeContainer", Name = "AvatarEpisodeContainer" },
            new Spec { Owner = Plate + "EndingViewContainer", Field = "StoryContainer", Name = "StoryContainer" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollRowAvatarList", With = "Valdezo.Parts.UIButtonTween.UIButtonTween,Animator" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarTalk", Button = "TalkButton", Method = "NGUICallbackOnClickTalk" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarDetailDisplay", Button = "DressUpButton", Method = "OnCickDressUp" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarMenu", Under = "episodeButtonPanel", Button = "EpisodeButton", Method = "NGUICallbackOnClickEpisode" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarMenu", Button = "MemoriesButton", Method = "NGUICallbackOnClickMemories" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarMenu", Button = "MensHeartButton", Method = "NGUICallbackOnClickMensHeart" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarMenu", Button = "AppreciationButton", Method = "NGUICallbackOnClickAppreciation" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarMenu", Under = "secretTwentyButtonPanel", Button = "SecretButton", Method = "NGUICallbackOnClickSecret" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarStatusPlate", Button = "FavoriteButton", Method = "NGUICallbackOnClickFavorite" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDetail.AvatarStatusPlate", Button = "ProfileButton", Method = "NGUICallbackOnClickProfile" },
            new Spec { Owner = "Valdezo.Dialog.Theater.CharacterProfileDialog", Button = "ProfileContainer/DetailButton", Method = "NGUICallbackDetailGo" },
            new Spec { Owner = "Valdezo.Dialog.Theater.CharacterProfileDialog", Button = "DetailContainer/ProfilePageButton", Method = "NGUICallbackDetailBack" },
            new Spec { Owner = DressUp, Field = "dressResetButton", Event = "onClick", Method = "OnClickReset" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUp.AvatarDressIcon", Field = "XButton", Event = "onClick", Method = "OnCLickDressDelete" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollViewAvatarDressUp", Under = "iconSorter_", Button = "SortConditionObj/SortConditionButton", Method = "OnSortConditionBtn" },
            new Spec { Owner = "Valdezo.Scene.Avatar.ScrollView.ScrollViewAvatarDressUp", Under = "iconSorter_", Button = "SortConditionObj/SortOrderButton", Method = "OnSortOrderBtn" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.AvatarDressUpAfterDisplay", Field = "flipXButtonParent_,flipYButtonParent_", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.AvatarDressUpAfterDisplay", Under = "flipXButtonParent_", Button = "FlipXButton", Method = "OnTapFlipXButton" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.AvatarDressUpAfterDisplay", Under = "flipYButtonParent_", Button = "FlipYButton", Method = "OnTapFlipYButton" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.AvatarDressUpAfterDisplay", Button = "ChangeStageButton", Method = "OnTapChangeStageButton" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.AvatarDressUpAfterDisplay", Field = "changeScreenButtonWidget_", With = "UIButton", Event = "onClick", Method = "OnClickChangeOrientButton" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.MotionBtnGroup", Field = "motionHeadbutton", With = "UIButton", Event = "onClick", Method = "NGUIOnClickCallbackHead" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.MotionBtnGroup", Field = "motionBodybutton", With = "UIButton", Event = "onClick", Method = "NGUIOnClickCallbackBody" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.MotionBtnGroup", Field = "motionLegbutton", With = "UIButton", Event = "onClick", Method = "NGUIOnClickCallbackLeg" },
            new Spec { Owner = TalkDialog, Button = "Container/TalkEnableButton", Method = "OnClickBefriendButton" },
            new Spec { Owner = TalkDialog, Button = "Container/TalkDisableButton", Method = "OnClickBefriendButton" },
            new Spec { Owner = TalkDialog, Button = "CloseButton", Method = "OnClickClose" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarTalkResultDialog", Field = "mainContentsParent_", Empty = true },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarTalkResultDialog", Field = "allEffectPrefab", With = "Animator" },
            new Spec { Owner = "Valdezo.Dialog.Avatar.AvatarTalkResultDialog", Field = "eventFowarder", With = "BoxCollider" },
            new Spec { Owner = DressUp, Field = "dressChangeButton", Event = "onClick", Method = "OnClickDressChange" },
            new Spec { Owner = DressUp, Field = "tabAllEnable,tabAllDisable", With = "UIButton", Event = "onClick", Method = "OnClickTabAll" },
            new Spec { Owner = DressUp, Field = "tabHeadEnable,tabHeadDisable", With = "UIButton", Event = "onClick", Method = "OnClickTabHead" },
            new Spec { Owner = DressUp, Field = "tabBodyEnable,tabBodyDisable", With = "UIButton", Event = "onClick", Method = "OnClickTabBody" },
            new Spec { Owner = DressUp, Field = "tabLegEnable,tabLegDisable", With = "UIButton", Event = "onClick", Method = "OnClickTabLeg" },
            new Spec { Owner = "Valdezo.Scene.Avatar.AvatarDressUpAfter.AvatarDressUpAfterDisplay", Field = "deviceCameraObject_", With = "DeviceCameraRender" },
            new Spec { Owner = "Valdezo.Scene.Common.UI.ScrollView.AnimationScrollRow", With = "Animation" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.CommonUIManager", Field = "userStatusHeader_", Name = "Header/UserStatus" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.CommonUIManager", Field = "displayHeader_", Name = "Header/Display" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.MenuPanelController", Field = "menuButton_", Name = "MenuPanel/MenuButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Menu", Under = "menuPanelController_", Button = "MenuPanel/MenuButton", Method = "OnMenuButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Menu", Under = "menuPanelController_", Button = "MenuPanel/SettingButton", Method = "OnSettingButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Menu", Under = "menuPanelController_", Button = "MenuPanel/GiftButton", Method = "OnGiftTransitionButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Menu", Under = "menuPanelController_", Button = "MenuPanel/MessageTransitionButton", Method = "OnMessageTransitionButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Menu", Button = "SmallHomeButton", Method = "OnMyPageTransitionButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "playButton_", Name = "PlayButton_anim/PlayButton" },
            new Spec { Owner = "Valdezo.AvatarRenderTexture.AvatarCameraManager", Field = "renderTexCamera_", Name = "AvatarCamera" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "missionButton_", Name = "MissonButton_anim/MissionButton" },
            new Spec { Owner = "Valdezo.Parts.ButtonSwitch.ButtonSwitch", Field = "switchObjectList_", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "nextMusic_", With = "BoxCollider" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Button = "NextMusic", Method = "OnNextMusicButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Button = "EventJumpButton", Method = "OnEventJumpButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Under = "bannerSlidePanel_", Button = "ContainerList", Method = "OnBannerClick" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "bannerSlidePanel_", Values = "isRoop=true" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "electionButton", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.ElectionButton", With = "UIButton", Event = "onClick", Method = "OnElectionButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.ElectionButton", Field = "ticketNumBadgeBg,ticketNumLabel", Under = "ticketNumBadge" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "lessonTimeObj", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "lessonTimeTitle,lessonTimeLabel", Under = "lessonTimeObj" },
            new Spec { Owner = "Valdezo.Common.My2dCardView.My2dCardViewObj", Field = "slidePanel_", Values = "isRoop=true" },
            new Spec { Owner = "Valdezo.Scene.Mission.MissionDetailPopup", Field = "progressCounter_,progressBar_", Under = "progressParent_" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageLeftTopContainer+Container3d", Field = "changeButton", Name = "Container/ChangeButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageLeftTopContainer+Container3d", Field = "transitionButton", Name = "Container/TransitionButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageLeftTopContainer+Container2d", Field = "changeButton", Name = "Container/ChangeButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.AvatarTexture", Field = "avatarUITexture_", Name = "Texture" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyEasyButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyNormalButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyHardButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyExpartButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "mucsicDifficultyStarList", Count = 11 },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "playGaulButton", Event = "onClick", Method = "OnStartButton" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicSelectScene", Button = "NextMusicButton", Method = "OnNextMusicButton" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicSelectScene", Button = "PrevMusicButton", Method = "OnPrevMusicButton" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicSelectScene", Button = "ChangeBtnNm", Method = "OnDifficultyButton" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicLeftPanel", Field = "rankingButton", Event = "onClick", Method = "OnRankingButton" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.TotalRankingEachMusicDisplay", Field = "rivalTab_", Event = "onClick", Method = "OnRivalButton" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.TotalRankingEachMusicDisplay", Field = "topTab_", Event = "onClick", Method = "OnTopUserButton" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.TotalRankingEachMusicDisplay", Field = "friendTab_", Event = "onClick", Method = "OnFriendButton" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.TotalRankingEachMusicDisplay", Button = "HomeButton", Method = "OnHomeButton" },
            new Spec { Owner = "GoToModelDebugSceneButton", Button = "ModelDebugButton", Method = "GoToModelDebugScene" },
            new Spec { Owner = "Valdezo.Scene._3DModelDebug.ModelParent", Field = "overrideAnimatorControllerList_", Empty = true },
            new Spec { Owner = "Valdezo.Scene.PrepareInGame.SelectUnitDisplay.SelectUnitDisplay", Field = "startButton_", Name = "OtherPats/StartButton" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Marquee", Field = "bgPanel_", Name = "MarqueeBG" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Marquee", Field = "textBG_", Name = "MarqueeBG/marqueeWBG", With = "UITexture" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Background", Field = "texture0_", With = "Valdezo.Common.UIResizer" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Background", Field = "texture1_", With = "Valdezo.Common.UIResizer" },
            new Spec { Owner = "Valdezo.Scene.tutorial.tutorialScript", Field = "messagePlate_", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationDisplay", Field = "GachaAnimePrefab", Name = "GachaAnimationSequencer", Asset = true },
            new Spec { Owner = Sequencer, Button = "SkipButton", Method = "TouchOnSkip" },
            new Spec { Owner = Sequencer, With = "Animator" },
            new Spec { Owner = Sequencer, Field = "GachaCard", Name = "Card/GachaCard", With = "UITextureCacher" },
            new Spec { Owner = Sequencer, Field = "GachaCostume", Name = "Card/GachaCard_Costume", With = "UITextureCacher" },
            new Spec { Owner = Sequencer, Field = "PayGachaBGObject,FreeGachaBGObject", With = "UITextureCacher" },
            new Spec { Owner = FreeTop, Field = "AnimationBase", Of = "Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationDisplay" },
            new Spec { Owner = FreeTop, Field = "GachaDisplayObject", With = "Valdezo.Scene.Gacha.GachaDisplayObjectController" },
            new Spec { Owner = FreeTop, Field = "FriendPointLabel,LuckStoneLabel,use_one_button_obj,UsePointLabel,PlayNumberLabel", With = "UILabel" },
            new Spec { Owner = FreeTop, Under = "FreeButtonSet", Button = "FreeFirstButton", Method = "TouchFreeOnFreeGacha" },
            new Spec { Owner = FreeTop, Under = "FreeButtonSet", Button = "FreeOnceButton", Method = "TouchFreeGachaOne" },
            new Spec { Owner = FreeTop, Under = "FreeButtonSet", Button = "Free11TimesButton", Method = "TouchFreeGachaTenTimes" },
            new Spec { Owner = "Valdezo.Scene.Gacha.GachaResultDisplay.GachaResultBase", Field = "OneMoreButtonObj,ManyMoreButtonObj", Hidden = true },
            new Spec { Owner = FreeResult, Field = "FriendPointLabel,UsePointLabel,NumOfTimeLabel,use_one_button_obj", With = "UILabel" },
            new Spec { Owner = FreeResult, Field = "OneMoreButtonObj", With = "UIButton", Event = "onClick", Method = "FreeGachaOnAny", Hidden = true },
            new Spec { Owner = FreeResult, Field = "ManyMoreButtonObj", With = "UIButton", Event = "onClick", Method = "FreeGachaTen", Hidden = true },
            new Spec { Owner = PayResult, Field = "OneMoreButtonObj", With = "UIButton", Event = "onClick", Method = "PayGachaOnOnce", Hidden = true },
            new Spec { Owner = PayResult, Field = "ManyMoreButtonObj", With = "UIButton", Event = "onClick", Method = "PayGachaEleven", Hidden = true },
            new Spec { Owner = TicketResult, Field = "oneMoreButton", Under = "OneMoreButtonObj" },
            new Spec { Owner = TicketResult, Field = "elevenMoreButton", Under = "ManyMoreButtonObj" },
            new Spec { Owner = GachaPopup, Field = "backButton_", With = "UIButton", Event = "onClick", Method = "OnCloseButton" },
            new Spec { Owner = PayOnePopup, Field = "use_text_one_play_num_label,use_one_play_label", With = "UILabel" },
            new Spec { Owner = PayOnePopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "PlayPayGachaOneTime" },
            new Spec { Owner = PayOnePopup, Field = "buyStoneButton_", Under = "lackContainer_", Event = "onClick", Method = "BuyLuckStone" },
            new Spec { Owner = PayFirstPopup, Field = "use_luckstone_button_label,pratic_stone_num_label,shortage_stone_num_label", With = "UILabel" },
            new Spec { Owner = PayFirstPopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "PlayPayGachaFirstTime" },
            new Spec { Owner = PayFirstPopup, Field = "buyStoneButton_", Under = "lackContainer_", Event = "onClick", Method = "BuyLuckStone" },
            new Spec { Owner = PayElevenPopup, Field = "use_luckstone_button_label,pratic_stone_num_label,shortage_stone_num_label", With = "UILabel" },
            new Spec { Owner = PayElevenPopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "PlayPayGachaElevenTimes" },
            new Spec { Owner = PayElevenPopup, Field = "buyStoneButton_", Under = "lackContainer_", Event = "onClick", Method = "BuyLuckStone" },
            new Spec { Owner = DailyPopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "PlayPayGachaElevenTimes" },
            new Spec { Owner = DailyPopup, Under = "lackContainer_", Button = "BuyStoneButton", Method = "BuyLuckStone" },
            new Spec { Owner = PremiumPopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "PlayPayGachaElevenTimes" },
            new Spec { Owner = PremiumPopup, Under = "lackContainer_", Button = "BuyStoneButton", Method = "BuyLuckStone" },
            new Spec { Owner = FreeOnePopup, Field = "FreeOneGachaTextLabel,HaveFriendPointLabel,ButtonPointLabel,NotEnoughTextLabel,NotEnoughFriendPointLabel", With = "UILabel" },
            new Spec { Owner = FreeOnePopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "TouchFreeGachaOneTime" },
            new Spec { Owner = FreeTenPopup, Field = "p_PlayTextLabel,p_FrendPointTextLabel,p_PlayButtonTextLabel,s_PlayTextLabel,s_FrendPointTextLabel,FriendNonPointLabel", With = "UILabel" },
            new Spec { Owner = FreeTenPopup, Under = "playGachaContainer_", Button = "PlayButton", Method = "PlayFreeGachaTenTime" },
            new Spec { Owner = GirlsOverPopup, Field = "GirlsNumLimitLabel,GirlsNumLabel", With = "UILabel" },
            new Spec { Owner = GirlsOverPopup, Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = GirlsOverPopup, Button = "LessonButton", Method = "OnPressGotoGirlsLesson" },
            new Spec { Owner = GirlsOverPopup, Button = "GraduationButton", Method = "OnPressGotoGirlsGraduation" },
            new Spec { Owner = CostumeOverPopup, Field = "CostumeNumLimitLabel,CostumeNumLabel", With = "UILabel" },
            new Spec { Owner = CostumeOverPopup, Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = CostumeOverPopup, Button = "SellButton", Method = "PressToCosutumeSell" },
            new Spec { Owner = CostumeOverPopup, Button = "PowerUpButton", Method = "PressToCostumePowerUp" },
            new Spec { Owner = "Valdezo.Scene.Gacha.InvitationCenter.InvitationCenterTopDisplay", Field = "GachaFooter", Children = "Release_Label:UILabel;InvitationPossibleNum_Label:UILabel;WhiteConection;FooterWhiteNoticeBG;WhiteConection_circle" },
            new Spec { Owner = GachaDialog + "InvitationCenter.CenterInvitationConfirmPopUp", Field = "MusicArtWork", With = "Valdezo.Common.UITextureCacher" },
            new Spec { Owner = GachaDialog + "InvitationCenter.CenterInvitationConfirmPopUp", Field = "InvitationUIButton", Name = "InviteButton_Image", Under = "InvitationButton", With = "BoxCollider", Event = "onClick", Method = "TouchInvitation" },
            new Spec { Owner = GachaDialog + "InvitationCenter.CenterInvitationConfirmPopUp", Button = "SwitchDescriptionButton", Method = "OnSwitchDescription" },
            new Spec { Owner = GachaDialog + "InvitationCenter.CenterInvitationConfirmPopUp", Button = "CloseButton", Method = "ClosePopup" },
            new Spec { Owner = Sequencer, Button = "TouchArea", Method = "ExecTouchCallback" },
            new Spec { Owner = "Valdezo.Scene.Gacha.IntroduceAnimationScene", Button = "ShopButton", Method = "MoveToShop" },
            new Spec { Owner = GachaDialog + "PurchaseListPopup", Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = "Valdezo.Scene.Shop.ShopStoneList.ShopBuyLuckStoneObject", Inside = GachaDialog + "PurchaseListPopup", With = "UIButton", Event = "onClick", Method = "PurcahseJudgment" },
            new Spec { Owner = "Valdezo.Scene.Shop.ShopStoneList.ShopBuyLuckStoneObject", Field = "BounusTextLabel", Under = "BounusBatch" },
            new Spec { Owner = NoLp, Field = "TextLabel5,TextLabel6,TextLabel8,TextLabel9,TextLabel10,LuckStoneNum,CancelButtonLabel", With = "UILabel" },
            new Spec { Owner = NoLp, Button = "HealingButton", Method = "OnExecHealing" },
            new Spec { Owner = NoLp, Button = "CancelButton", Method = "OnCloseButton" },
            new Spec { Owner = NoLpHealed, Field = "TextLabel7,OKButtonLabel", With = "UILabel" },
            new Spec { Owner = NoLpHealed, Button = "OKButton", Method = "OnCloseButton" },
            new Spec { Owner = NoLpNoStone, Field = "TextLabel5,TextLabel6,TextLabel8,TextLabel9,TextLabel10,TextLabel11,CancelButtonLabel", With = "UILabel" },
            new Spec { Owner = NoLpNoStone, Field = "buyButton", Event = "onClick", Method = "OnExecHealing" },
            new Spec { Owner = NoLpNoStone, Field = "backButton", Event = "onClick", Method = "OnCloseButton" },
            new Spec { Owner = "Valdezo.Dialog.MusicPlay.MusicPlayGirlsLimitOverPopup", Field = "TextLabel1,TextLabel2,CancelButtonLabel,SellButtonLabel,PowerupButtonLabel,GirlsNumLimitLabel,GirlsNumLabel", With = "UILabel" },
            new Spec { Owner = "Valdezo.Dialog.MusicPlay.MusicPlayCostumeLimitOverPopup", Field = "TextLabel3,TextLabel4,CancelButtonLabel,SellButtonLabel,PowerupButtonLabel,CostumeNumLimitLabel,CostumeNumLabel", With = "UILabel" },
            new Spec { Owner = "Valdezo.Dialog.MusicPlay.MusicPlayLyricsPopup", Field = "MusicArtworkObj", With = "UITexture" },
            new Spec { Owner = "Valdezo.Dialog.MusicPlay.MusicPlayLyricsPopup", Field = "TitleLabelObj,SongSingerLabelObj,SongWriterLabelObj,SongGirlsLabelObj,LyricsLabelObj", With = "UILabel" },
            new Spec { Owner = "Valdezo.TapEffect.TapEffectLayerManager", Field = "TapEffectPrefab_", With = "Valdezo.TapEffect.ShurikenController" },
            new Spec { Owner = "Valdezo.TapEffect.TapEffectLayerManager", Field = "DrgEffectPrefab_", With = "Valdezo.TapEffect.ShurikenController" },
            new Spec { Owner = TutorialMovie, Button = "TapScreen", Method = "tapScreen" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Field = "leaderGirl_,girlTopLeft_,girlTopCenter_,girlTopRight_,girlBottomLeft_,girlBottomCenter_,girlBottomRight_", Children = "NowFavorability:UILabel;MaxFavorability:UILabel;Heart:Valdezo.Scene.Home.Girls.GirlsFavoriteHeart" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.GirlsFavoriteHeart", Field = "heartAnimList_", Count = 5 },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.GirlsCharacterName", Inside = "Valdezo.Scene.Home.Girls.GirlList.GirlDetailDisplay", Field = "backButton_", Event = "onClick", Method = "OnBackButtonToGirlList" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.GirlList.GirlListDisplay", Field = "emptyMessage_", Name = "EmptyMessage/Label" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonBaseSelectDisplay", Field = "emptyMessage_", Name = "EmptyMessage/Label" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonMaterialSelectDisplay", Field = "emptyMessage_", Name = "EmptyMessage/Label" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceBaseSelectDisplay", Field = "emptyMessage_", Name = "EmptyMessage/Label" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceMaterialSelectDisplay", Field = "emptyMessage_", Name = "EmptyMessage/Label" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Graduation.GraduationSelectDisplay", Field = "emptyMessage_", Name = "EmptyMessage/Label" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonMaterialSelectDisplay", Field = "decitionButton_", Event = "onClick", Method = "OnDecisionPartnerButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonMaterialSelectDisplay", Field = "clearButton_", Event = "onClick", Method = "OnResetPartnerButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Graduation.GraduationSelectDisplay", Field = "decitionButton_", Event = "onClick", Method = "OnDecisionSellButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Graduation.GraduationSelectDisplay", Field = "clearButton_", Event = "onClick", Method = "OnResetButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonAnimationDisplay", Button = "TapScreen", Method = "OnScreenTap" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonResultDisplay", Field = "continueButton_", Event = "onClick", Method = "OnLessonContinueButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonResultDisplay", Button = "LessonTopButton", Method = "OnLessonTopButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonResultDisplay", Field = "skillNameLabel_", Name = "Skill/SkillNameLabel" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonResultDisplay", Field = "leaderSkillNameLabel_", Name = "LeaderSkill/LeaderSkillNameLabel" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceInfoDisplay+MaterialGirlObjects", Field = "decisionButton_", Name = "DecisionButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceInfoDisplay+MaterialItemObjects", Field = "decisionButton_", Name = "DecisionButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceAnimationDisplay", Field = "particle_", With = "MeshRenderer" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceAnimationDisplay", Button = "TapScreen", Method = "OnScreenTap" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceResultDisplay", Field = "continueButton_", Event = "onClick", Method = "OnAdvanceContinueButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceResultDisplay", Button = "AdvanceTopButton", Method = "OnAdvanceTopButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceResultDisplay", Field = "abilityNameLabel_", Name = "Ability/AbilityNameLabel" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceResultDisplay", Field = "leaderSkillNameLabel_", Name = "LeaderSkill/LeaderSkillNameLabel" },
            new Spec { Owner = GirlsTop, Field = "lessonWidget_", With = "UIButton", Event = "onClick", Method = "OnLessonButton" },
            new Spec { Owner = GirlsTop, Field = "advanceWidget_", With = "UIButton", Event = "onClick", Method = "OnAdvanceButton" },
            new Spec { Owner = GirlsTop, Field = "graduationWidget_", With = "UIButton", Event = "onClick", Method = "OnGraduationButton" },
            new Spec { Owner = GirlsTop, Field = "girlsListWidget_", With = "UIButton", Event = "onClick", Method = "OnGirlListButton" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Field = "maxIconList_", Count = 7 },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Button = "TapScreen", Method = "OnButton" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "bonusExpNumObj,expNumObj,getFriendPtNumObj,getGalNumObj,levelNumObj,playClearNumObj,playComboNumObj,playScoreNumObj,playerFriendPtNumObj,playerGalNumObj,specialBonusExpNumObj", With = "UILabel" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "expBonusNumObj,getGalFriendPtObj,levelUpObj,scoreBoxObj", With = "Animator" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "getItemIconObjs", With = "UITexture,Valdezo.Scene.GameResult.ResultRewardIcon", Children = "ItemnumberPanel:UISprite;ItemnumberPanel/label_ItemNumber:UILabel" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Button = "TapArea", Method = "OnDisplayTap" },
            new Spec { Owner = "Valdezo.Dialog.ResultInGame.ReleaseDifficultyPopup", Button = "OKButton", Method = "OnOKButton" },
            new Spec { Owner = "Valdezo.Dialog.ResultInGame.ReleaseCenterGirlPopup", Field = "okButtin_", Event = "onClick", Method = "OnOKButton" },
            new Spec { Owner = "Valdezo.Scene.InGame.LeftButton", With = "UIButton", Event = "onClick", Method = "ExecuteEventDelegate" },
            new Spec { Owner = "Valdezo.Scene.InGame.RightButton", With = "UIButton", Event = "onClick", Method = "ExecuteEventDelegate" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "ProgressBarObj", With = "Valdezo.Scene.Common.ProgressBar.LevelUpProgressBar" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplayHiScore", Field = "NewRecordObj", With = "SpriteRenderer,Animator" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplayHiScore", Field = "crackerObj,TotalRecordIconObj", With = "Animator" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "playScoreNumObj,perfectNumObj,greatNumObj,goodNumObj,badNumObj,missNumObj,playComboNumObj,mirrorComboRateNumObj,mirrorComboRatePercentObj", With = "UILabel" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "latestBestScoreNumObj,latestBestComboNumObj", With = "UILabel,Animator" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "newRecordIconObj,fullComboIconObj,fullMirrorComboIconObj", With = "Animator", Children = "TextImage:UISprite" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "clearRankIconObj", Count = 5, Hidden = true },
            new Spec { Owner = TutorialMovie, Field = "naviCharacter_", Children = "CharacterAnim/CharacterImage:UITextureCacher" },
            new Spec { Owner = TutorialMovie, Field = "subject_", Name = "suject", Children = "StoryBegining/TitlePanel/TitleLabel:UILabel;StoryBegining/StoryContainer/DialogNumText:UILabel;StoryBegining/Center_Begining:UIPanel" },
            new Spec { Owner = TutorialMovie, Field = "balloon_", Name = "balloon" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventTopDisplay", Field = "specialPrizeTextures_", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulTopDisplay", Field = "specialPrizeTextures_", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.EventGhostTopDisplay", Field = "specialPrizeTextures_", Count = 3 },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "EasyButton", Method = "ToSelectDicisionEasy" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "NormalButton", Method = "ToSelectDicisionNormal" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "HardButton", Method = "ToSelectDicisionHard" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "ExpertButton", Method = "ToSelectDicisionExpert" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "CloseButton", Method = "OnPressClose" },
            new Spec { Owner = "Valdezo.Dialog.EventSoulChooseLpPopUp", Button = "NormalNeedLpPlayButton", Method = "OnTapNomalNeedLpPlayButton" },
            new Spec { Owner = "Valdezo.Dialog.EventSoulChooseLpPopUp", Field = "doubleNeedLpPlayButton", Event = "onClick", Method = "OnTapDubleNeedLpPlayButton" },
            new Spec { Owner = "Valdezo.Dialog.SelectSpendNoteSoulPopup", Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = "Valdezo.Dialog.SelectSpendNoteSoulPopup", Field = "leftPlayButton", Event = "onClick", Method = "OnTapLeftButton" },
            new Spec { Owner = "Valdezo.Dialog.SelectSpendNoteSoulPopup", Field = "centerPlayButton", Event = "onClick", Method = "OnTapCenterButton" },
            new Spec { Owner = "Valdezo.Dialog.SelectSpendNoteSoulPopup", Field = "rightPlayButton", Event = "onClick", Method = "OnTapRightButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRoulette", Button = "TouchArea", Method = "TouchRouletteDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.EventGhostRouletteDisplay", Button = "TouchArea", Method = "TouchRouletteDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.EventGhostShowChallengeStageDisplay", Button = "TouchArea", Method = "TouchDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostHoldPointDisplay", Field = "stages", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostChallengeResultDisplay", Button = "TouchDisplay", Method = "OnTouchDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostHoldPointDisplay", Button = "TouchDisplay", Method = "OnTouchDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostChallengeResultEndDisplay", Button = "TouchDisplay", Method = "OnTouchDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostDoubleUpSelectDisplay", Field = "playerHPBarPrefab", With = "Valdezo.Scene.Common.UI.ProgressBar.PlayerStatusBar" },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostDoubleUpSelectDisplay", Button = "AbstainButton", Method = "OnTouchButtonAbstain" },
            new Spec { Owner = "Valdezo.Scene.EventGhostResultScene.EventGhostDoubleUpSelectDisplay", Button = "NextStageButton", Method = "OnTouchButtonNextStage" },
            new Spec { Owner = "RouletteManager", Field = "cells_", Count = 8 },
            new Spec { Owner = "RouletteManager", Field = "CenterCell_", Under = "cells_", UnderIndex = 2, Empty = true },
            new Spec { Owner = "RouletteCell", Field = "stars_", Count = 10 },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventAddGettingDisplay", Field = "stars_", Count = 10 },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventAddGettingDisplay", Button = "TouchDisplay", Method = "OnTouchDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventAddAchievementPopup", Button = "DisplayTouch", Method = "OnPressDisplayTouch" },
            new Spec { Owner = "Valdezo.Scene.EventMarathonRankingScene.EventMarathonRankingTop", Field = "nowPrizeIcon1_,nowPrizeIcon2_,nowPrizeIcon3_,nowPrizeIcon4_,nextPrizeIcon1_,nextPrizeIcon2_,nextPrizeIcon3_,nextPrizeIcon4_",
                Children = "GirlIcon/Image;GirlIcon/Flame:UISprite;GirlIcon/PrizeNum:UILabel;LuckStone/PrizeNum:UILabel;Money/PrizeNum:UILabel;Item/PrizeNum:UILabel" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRankingParts", Field = "girlRoundIcon_", Children = "Flame:UISprite" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRankingParts", Field = "rankNum_", Under = "normalRankingIcon_" },
            new Spec { Owner = "Valdezo.Scene.EventScene.RewardEventRankingParts", Field = "image1",
                Children = "GirlIcon/GirlTitle:UILabel;GirlIcon/Flame:UISprite;GirlIcon/RaritySprite:UISprite;Costume/GirlTitle:UILabel;LuckStone/PrizeNum:UILabel;Money/PrizeNum:UILabel" },
            new Spec { Owner = "Valdezo.Scene.EventScene.RewardEventRankingParts", Field = "image2,image3,image4,rewardcard_,itemLabel", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.EventScene.RewardEventRankingParts", Field = "rankNum,eventPointNum", Under = "rankNum_" },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.RewardEventGhostRankingParts", Field = "luckStoneObjs_,girlIconObjs_,moneyObjs_,costumeObjs_", Under = "itemImage_" },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.RewardEventGhostRankingParts", Field = "itemLabel", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.RewardEventGhostRankingParts", Field = "rankNum,eventPointNum", Under = "rankNum_" },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.RewardEventGhostRankingParts+BasePartsObj", Field = "parentObj_", Self = true },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.RewardEventSoulRankingParts", Field = "luckStoneObjs_,girlIconObjs_,moneyObjs_,costumeObjs_", Under = "itemImage_" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.RewardEventSoulRankingParts", Field = "itemLabel", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.RewardEventSoulRankingParts", Field = "rankNum,eventPointNum", Under = "rankNum_" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.RewardEventSoulRankingParts+BasePartsObj", Field = "parentObj_", Self = true },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRewardTabSelector", Field = "GirlAndCostumeTab,RewardViewTab,rankingTab", Children = "Enable;Disable" },
            new Spec { Owner = "Valdezo.Scene.EventMarathonRankingScene.EventMarathonRankingTop", Field = "ribalButton_", Event = "onClick", Method = "OnPressRivalButton" },
            new Spec { Owner = "Valdezo.Scene.EventMarathonRankingScene.EventMarathonRankingTop", Field = "topUserButton_", Event = "onClick", Method = "OnPressTopUserButton" },
            new Spec { Owner = "Valdezo.Scene.EventMarathonRankingScene.EventMarathonRankingTop", Field = "frendButton_", Event = "onClick", Method = "OnPressFrendButton" },
            new Spec { Owner = "Valdezo.Scene.EventMarathonRankingScene.EventMarathonRankingTop", Button = "PrizeButton", Method = "OnPressPrize" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulRankingTopDisplay", Field = "ribalButton_", Event = "onClick", Method = "OnPressRivalButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulRankingTopDisplay", Field = "topUserButton_", Event = "onClick", Method = "OnPressTopUserButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulRankingTopDisplay", Field = "frendButton_", Event = "onClick", Method = "OnPressFrendButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulRankingTopDisplay", Button = "PrizeButton", Method = "OnPressPrize" },
            new Spec { Owner = "Valdezo.Scene.EventGhostRankingScene.EventGhostRankingTopDisplay", Field = "ribalButton_", Event = "onClick", Method = "OnPressRivalButton" },
            new Spec { Owner = "Valdezo.Scene.EventGhostRankingScene.EventGhostRankingTopDisplay", Field = "topUserButton_", Event = "onClick", Method = "OnPressTopUserButton" },
            new Spec { Owner = "Valdezo.Scene.EventGhostRankingScene.EventGhostRankingTopDisplay", Field = "frendButton_", Event = "onClick", Method = "OnPressFrendButton" },
            new Spec { Owner = "Valdezo.Scene.EventGhostRankingScene.EventGhostRankingTopDisplay", Button = "PrizeButton", Method = "OnPressPrize" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRewardTabSelector", Field = "slidePanel_,rewardView_", Of = "Valdezo.Scene.DisplayBase" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRewardTabSelector", Field = "scrollviewRewardRanking_", Of = "Valdezo.Scene.DisplayBase", Name = "rewardEventRanking_" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeDisplay", Field = "slidePanel_,rewardView_", Of = "Valdezo.Scene.DisplayBase" },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulPrizeDisplay", Field = "slidePanel_,rewardView_", Of = "Valdezo.Scene.DisplayBase" },
            new Spec { Owner = "Valdezo.Scene.EventGhostScene.EventGhostPrizeDisplay", Field = "slidePanel_,rewardView_", Of = "Valdezo.Scene.DisplayBase" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRewardTabSelector", Field = "GirlAndCostumeTab", With = "UIButton", Event = "onClick", Method = "SelectGirlAndCostume" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRewardTabSelector", Field = "RewardViewTab", With = "UIButton", Event = "onClick", Method = "SelectRewardView" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRewardTabSelector", Field = "rankingButton_", Event = "onClick", Method = "OnPressRankingButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlidePanel", Field = "containerList", Count = 3, Column = 5000, Under = "moveTarget" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlideBoard", Field = "girlParts_,costumeParts_", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlidePanel", Field = "leftArrowButton_", Event = "onClick", Method = "OnLeftButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlidePanel", Field = "rightArrowButton_", Event = "onClick", Method = "OnRightButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlideBoardGirlParts", Field = "howToGetButton", Event = "onClick", Method = "OnPressHowToGetPopup" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlideBoardGirlParts", Field = "soundButton_", Event = "onClick", Method = "OnGirlVoiceButton" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventPrizeSlideBoardCostumeParts", Field = "howToGetButton", Event = "onClick", Method = "OnPressHowToGetPopup" },
            new Spec { Owner = Lesson, Button = "MoveParent/buttons/rejectButton", Method = "pressedRejectButton" },
            new Spec { Owner = Lesson, Button = "MoveParent/buttons/applyButton", Method = "pressedApplyButton" },
            new Spec { Owner = DragPanel, With = "BoxCollider" },
            new Spec { Owner = Sorter, Field = "sorterPopUp_", Own = true },
            new Spec { Owner = Sorter, Field = "checkParentArray_", Count = 6, Under = "sorterPopUp_", With = "UIButton", Event = "onClick", Method = "OnCheckButton" },
            new Spec { Owner = Sorter, Field = "checkArray_", Count = 6, Under = "checkParentArray_", Hidden = true },
            new Spec { Owner = Sorter, Field = "labelArray_", Count = 16, Under = "sorterPopUp_", In = "UIButton", Event = "onClick", Method = "OnConditionButton" },
            new Spec { Owner = Sorter, Field = "decisionButton_", Under = "sorterPopUp_", With = "UIButton", Event = "onClick", Method = "OnDicisionButton" },
            new Spec { Owner = Sorter, Under = "sorterPopUp_", Button = "CloseButton", Method = "OnCloseBtn" },
            new Spec { Owner = "Valdezo.ScrollView.AllGirlIconDragPanel", Values = "pivot=BottomLeft;width=1920;height=1080" },
            new Spec { Owner = "Valdezo.ScrollView.AllCostumeIconCellDragPanel", Values = "pivot=BottomLeft;width=1920;height=1080" },
            new Spec { Owner = "Valdezo.ScrollView.AllGirlIconDragPanel", Field = "scrollView_", Values = "clipping=SoftClip;baseClipRegion=960,540,1920,1080" },
            // each costume screen hands the list its own clip region; the cells stand from its bottom-left corner
            new Spec { Owner = "Valdezo.ScrollView.AllCostumeIconCellDragPanel", Field = "scrollView_", Values = "clipping=SoftClip" },
            new Spec { Owner = "Valdezo.ScrollView.AllCostumeIconCellDragPanel", Field = "cellParentpanel_", Under = "scrollView_", Values = "pivot=BottomLeft;leftAnchor=0,0;rightAnchor=0,0;bottomAnchor=0,0" },
            new Spec { Owner = "Valdezo.ScrollView.AllGirlIconDragPanel", Under = "iconSorter_", Button = "SortConditionObj/SortConditionButton", Method = "OnSortConditionBtn" },
            new Spec { Owner = "Valdezo.ScrollView.AllGirlIconDragPanel", Under = "iconSorter_", Button = "SortConditionObj/SortOrderButton", Method = "OnSortOrderBtn" },
            new Spec { Owner = DragPanel, Field = "cellParentpanel_", Under = "scrollView_" },
            // a scroll view's bars stand beside its content, not among the widgets it measures (the code reads their value only)
            new Spec { Owner = "UIScrollView", Field = "horizontalScrollBar,verticalScrollBar", Hidden = true },
            // an item a group (the lists' code passes an item's index where it takes a group's), the groups standing down the list
            new Spec { Owner = Wrapper, Values = "pivot=TopLeft;width=960;height=540;MaxCellMember=1" },
            new Spec { Owner = Wrapper, Field = "scrollView_", Values = "movement=Vertical;clipping=SoftClip;baseClipRegion=480,-270,960,540" },
            // by class (Inside, as a class's own spec is set before its base's): the lists whose cells stand side by side scroll across, a friend's
            // card (550 by 800), a song's ranking (430 by 770, its end taken along x), the prepare screen's (ScrollTweenCellBase, moved across)
            new Spec { Owner = Wrapper, Field = "scrollView_", Values = "movement=Horizontal",
                Inside = FriendScene + "ScrollView.ScrollViewFriendList," + FriendScene + "ScrollView.ScrollViewFriendApprovalList," + FriendScene + "ScrollView.ScrollViewFriendsSearchResultList,"
                    + "Valdezo.Scene.ResultInGameScene.ScrollViewTotalRankingEachMusic,Valdezo.Scene.PrepareInGame.ScrollView.ScrollViewSelectGuestList,"
                    + "Valdezo.Scene.PrepareInGame.ScrollView.ScrollViewSelectCenterGirlList" },
            // the music list's rows (258 high) stand in a screen's height, its three songs at once
            new Spec { Owner = Wrapper, Inside = "Valdezo.Scene.ResultInGameScene.ScrollViewMusicList", Values = "height=1080" },
            new Spec { Owner = Wrapper, Field = "scrollView_", Inside = "Valdezo.Scene.ResultInGameScene.ScrollViewMusicList", Values = "baseClipRegion=480,-540,960,1080" },
            new Spec { Owner = "Valdezo.Scene.ScrollView.ValdezoSimpleDragPanelBase", Field = "cellParentpanel_", Under = "scrollView_" },
            new Spec { Owner = "Valdezo.Scene.ScrollView.MenuDragPanel", Field = "playCell_,inviteCell_,formUnitCell_,girlsCell_,closetCell_,theatorCell_,avatarCell_,shopCell_,friendCell_,profileCell_,otherCell_", Under = "cellParentpanel_", Row = 100 },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitTopDisplay", Button = "EditDeckNameButton", Method = "onEditDeckNameButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitTopDisplay", Button = "ChangeOrderButton", Method = "onChangeOrderButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitTopDisplay", Button = "AutoFormButton", Method = "onAutoFormButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitTopDisplay", Button = "DeleteUnitButton", Method = "onDeleteUnitButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitChangeOrderDisplay", Field = "decideButton_", Event = "onClick", Method = "OnDecisionButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.ChangeOrder.ChangeOrderTouchWidget", Field = "orderCellList_", Count = 8, Row = 100, Values = "orderIndex_=#" },
            new Spec { Owner = AutoForm, Field = "decideButton_", Event = "onClick", Method = "OnClickDecision" },
            new Spec { Owner = AutoForm, Button = "CloseButton", Method = "OnClickClose" },
            new Spec { Owner = AutoForm, Button = "PinkButton", Method = "OnClickColorPink" },
            new Spec { Owner = AutoForm, Button = "OrangeButton", Method = "OnClickColorOrange" },
            new Spec { Owner = AutoForm, Button = "YellowButton", Method = "OnClickColorYellow" },
            new Spec { Owner = AutoForm, Button = "GreenButton", Method = "OnClickColorGreen" },
            new Spec { Owner = AutoForm, Button = "BlueButton", Method = "OnClickColorBlue" },
            new Spec { Owner = AutoForm, Button = "CostumeButton", Method = "OnClickCostume" },
            new Spec { Owner = AutoForm, Button = "GirlButton", Method = "OnClickGirl" },
            new Spec { Owner = "Valdezo.Dialog.FormUnit.FormUnitDeckDeleteDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = "Valdezo.Dialog.FormUnit.FormUnitDeckDeleteDialog", Button = "CancelButton", Method = "OnClickCancel" },
            new Spec { Owner = "Valdezo.Dialog.FormUnit.FormUnitFirstDialog", Button = "DecisionButton", Method = "OnDecisionButton" },
            new Spec { Owner = "Valdezo.Dialog.Sort.IconSorter", With = "Valdezo.Dialog.Sort.SorterCondition" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.DeckDetailSlideBoard", Field = "leaderGirlIcon_,memberGirlIcons_", Count = 6, With = "BoxCollider" },
            new Spec { Owner = EditName, Field = "deckNameLabel_", With = "UIInput", Event = "onChange", Method = "OnChangeInput" },
            new Spec { Owner = EditName, Field = "decideButton_", Event = "onClick", Method = "OnClickDecision" },
            new Spec { Owner = FriendScene + "Top.FriendTopDisplay", Field = "newFriendBadgeLabel_", Under = "friendListButton_" },
            new Spec { Owner = FriendScene + "Top.FriendTopDisplay", Field = "scrollViewNewFriendList_", Hidden = true },
            new Spec { Owner = FriendScene + "Top.FriendTopDisplay", Field = "approvalBadgeLabel_", Under = "approvalButton_" },
            new Spec { Owner = FriendScene + "Top.FriendTopDisplay", Field = "messageBadgeLabel_", Under = "messageButton_" },
            new Spec { Owner = FriendSearch, Field = "idSearchInput_", Event = "onChange", Method = "OnIDSearchInputChanged" },
            new Spec { Owner = FriendSearch, Field = "nameSearchInput_", Event = "onChange", Method = "OnNameSearchInputChanged" },
            new Spec { Owner = FriendSearch, Field = "idSearchButton_", With = "UIButton", Event = "onClick", Method = "OnIDSearchButton" },
            new Spec { Owner = FriendSearch, Field = "nameSearchButton_", With = "UIButton", Event = "onClick", Method = "OnNameSearchButton" },
            new Spec { Owner = FriendScene + "Search.FriendNameSearchListParts", Button = "RequestFriendButton", Method = "OnFriendRequestButton" },
            new Spec { Owner = FriendScene + "Approval.WaitOfApprovalListParts", Button = "ApprovalButton", Method = "OnApprovalButton" },
            new Spec { Owner = FriendScene + "Approval.WaitOfApprovalListParts", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = FriendScene + "Request.RequestFriendListParts", Button = "RequestCancelButton", Method = "OnRequestCancelButton" },
            new Spec { Owner = FriendScene + "Request.RequestFriendListParts", Button = "BodyButton", Method = "OnBodyButton" },
            new Spec { Owner = FriendScene + "FriendList.FriendListParts", Button = "FriendCancelButton", Method = "OnFriendCancelButton" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "messageInput_", Event = "onChange", Method = "OnMessageInputChanged" },
            new Spec { Owner = FriendScene + "Invite.FriendInviteDisplay", Field = "input_", With = "BoxCollider", Event = "onChange", Method = "OnInputChanged" },
            new Spec { Owner = FriendScene + "Message.FriendMessageParts", Field = "commentLabelFriendOne_,dateLabelFriendOne_,commentLabelFriendTwo_,dateLabelFriendTwo_,commentLabelFriendThree_,dateLabelFriendThree_,commentLabelFriendFour_,dateLabelFriendFour_,commentLabelMyOne_,dateLabelMyOne_,commentLabelMyTwo_,dateLabelMyTwo_,commentLabelMyThree_,dateLabelMyThree_,commentLabelMyFour_,dateLabelMyFour_", With = "UILabel" },
            new Spec { Owner = FriendDialog + "FriendIdSearchFailPopup", Button = "OKButton", Method = "OnOKButton" },
            new Spec { Owner = FriendDialog + "FriendNickNameSearchFailPopup", Button = "OKButton", Method = "OnOKButton" },
            new Spec { Owner = FriendDialog + "FriendStatusPopupDialogBase", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = FriendDialog + "FriendApprovalFailPopupDialog", Button = "CheckFriendButton", Method = "OnCheckFriendButton" },
            new Spec { Owner = FriendDialog + "FriendApprovalFailPopupDialog", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = FriendDialog + "FriendMessagePlatePopup", Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = FriendDialog + "FriendInviteSuccessPopup", Button = "OKButton", Method = "OnOKButton" },
            new Spec { Owner = FriendDialog + "FriendInviteFailPopup", Button = "OKButton", Method = "OnOKButton" },
            new Spec { Owner = GiftTop, Field = "getMultiButton_", Children = "GetMultiButton_Flash" },
            new Spec { Owner = GiftTop, Button = "AllTab", Method = "OnAllTab" },
            new Spec { Owner = GiftTop, Button = "GirlTab", Method = "OnGirlTab" },
            new Spec { Owner = GiftTop, Button = "CostumeTab", Method = "OnCostumeTab" },
            new Spec { Owner = GiftTop, Button = "OtherTab", Method = "OnOtherTab" },
            new Spec { Owner = GiftTop, Field = "filterOnButton_,filterOffButoon_", Event = "onClick", Method = "OnFilterButton" },
            new Spec { Owner = "Valdezo.Dialog.Gift.GiftGetMultiPopup", Button = "OKButton", Method = "OnOKButton" },
            new Spec { Owner = GiftTop, Button = "GiftLogButton", Method = "OnGiftLogButton" },
            new Spec { Owner = GiftTop, Button = "SortButton", Method = "OnSortButton" },
            new Spec { Owner = GiftTop, Field = "beforePageButton_", Event = "onClick", Method = "OnBackPageButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageBannerSlidePanel", Button = "LeftArrowButton", Method = "OnLeftArrowButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageBannerSlidePanel", Button = "RightArrowButton", Method = "OnRightArrowButton" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Under = "messagePlate_", Button = "TemplateTextBoxButton", Method = "OnTemplateTextBoxButton" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Under = "messagePlate_", Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel0_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton1" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel1_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton2" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel2_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton3" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel3_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton4" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel4_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton5" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel5_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton6" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel6_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton7" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel7_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton8" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel8_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton9" },
            new Spec { Owner = FriendScene + "Message.MessageTopDisplay", Field = "templateTextLabel9_", Children = "Label:UILabel", With = "UIButton", Event = "onClick", Method = "OnButton10" },
            new Spec { Owner = FriendScene + "Approval.WaitOfApprovalListDisplay", Button = "RequestingButton", Method = "OnRequestingButton" },
            new Spec { Owner = "Valdezo.SoundPlay.SoundButton", Field = "targetlinesData", Values = "dataType=Character" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Field = "balloons_", Count = 7, Children = "Label:UILabel" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUpVoiceDisplay", Field = "character_", Children = "Texture:UITextureCacher" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUpVoiceDisplay", Button = "TapScreen", Method = "OnButton" },
            new Spec { Owner = "Valdezo.Dialog.NewMusicPlayGoalsPopup", Field = "fullFullObj_", Event = "onClick", Method = "OnFullFullIcon" },
            new Spec { Owner = "Valdezo.Dialog.NewMusicPlayGoalsPopup", Field = "scoreRankNums_,scoreRankButtons_,scoreRankClears_", Count = 5 },
            new Spec { Owner = "Valdezo.Dialog.NewMusicPlayGoalsPopup", Field = "comboRankNums_,comboRankButtons_,comboRankClears_,mirrorRankNums_,mirrorRankButtons_,mirrorRankClears_,clearRankNums_,clearRankButtons_,clearRankClears_", Count = 4 },
            new Spec { Owner = "Valdezo.Scene.InGame.CenterButton", With = "UIButton", Event = "onClick", Method = "ExecuteEventDelegate" },
            new Spec { Owner = NewCard, Field = "title_logo,background01,background02,hi_card_image,low_card_image", With = "Valdezo.Common.UITextureCacher" },
            new Spec { Owner = NewCard, Field = "LimitDaysObject", With = "UILabel" },
            new Spec { Owner = NewCard, Field = "AnimationObject", Children = "Animation/Sequenser:NewCardAnimationSeqenser,Animator" },
            new Spec { Owner = "NewCardAnimationSeqenser", Button = "SkipButton", Method = "SkipAnimation" },
            new Spec { Owner = NewCostume, Field = "TitleLogo,background01,background02,HeadCostumeImage,BodyCostumeImage,FootCostumeImage,SeriesImageObject", With = "Valdezo.Common.UITextureCacher" },
            new Spec { Owner = NewCostume, Field = "LimitDaysObject", With = "UILabel" },
            new Spec { Owner = NewCostume, Field = "AnimationObject", Children = "Animation/Sequenser:NewCostumeAnimationSequenser,Animator" },
            new Spec { Owner = "NewCostumeAnimationSequenser", Button = "SkipButton", Method = "SkipAnimation" },
            new Spec { Owner = "Valdezo.Scene.LoginBonus.AttendLoginBonusChildDisplay", Field = "animatorController_", With = "Valdezo.Scene.LoginBonus.AttendLoginBonusAnimatorController,Animator" },
            new Spec { Owner = "Valdezo.Scene.LoginBonus.AttendLoginBonusChildDisplay", Field = "cellPrefab_", With = "Animator" },
            new Spec { Owner = "Valdezo.Scene.LoginBonus.AttendLoginBonusChildDisplay", Field = "closeWidgetInput_", With = "BoxCollider" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogPhysicalHealing", Button = "ExecButton", Method = "OnExecHealing" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogPhysicalHealing", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogGirlsFrameExtention", Button = "ExecButton", Method = "OnExecGirlsFrameExtention" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogGirlsFrameExtention", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogCostumeFrameExtention", Button = "ExecButton", Method = "OnExecCostumeFrameExtention" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogCostumeFrameExtention", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogPhysicalHealOnStone", Field = "buyStoneButton_", Event = "onClick", Method = "ToShopStoneListDisplay" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogGirlsFrameOnStone", Field = "buyStoneButton_", Event = "onClick", Method = "ToShopStoneListDisplay" },
            new Spec { Owner = "Valdezo.Dialog.Shop.ShopDialogCostumeFrameOnStone", Field = "buyStoneButton_", Event = "onClick", Method = "ToShopStoneListDisplay" },
            new Spec { Owner = "Valdezo.Dialog.Shop.PurchaseUserCancel", Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = "Valdezo.Dialog.Theater.TheaterTitleDialog", Button = "ReadButton", Method = "NguiCallbackOnClickReadButton" },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.HomeDialogManager", Button = "CloseButton", Method = "OnCloseButton" },
            new Spec { Owner = Settings, Field = "bgmVolumeSlider_", Values = "Enum_=VolumeBgm" },
            new Spec { Owner = Settings, Field = "seVolumeSlider_", Values = "Enum_=VolumeSe" },
            new Spec { Owner = Settings, Field = "voiceVolumeSlider_", Values = "Enum_=VolumeVoice" },
            new Spec { Owner = Settings, Field = "tapTimigSlider_", Values = "Enum_=TapTiming;ExtendsMinusSide=true;Range_=10" },
            new Spec { Owner = Settings, Field = "categoryTabNormal_,categoryTabMusicSelect_", Hidden = true },
            new Spec { Owner = Settings, Field = "modeSelectSwitch_", Count = 4 },
            new Spec { Owner = Settings, Field = "noteLauncherClearSwitch_", Count = 2 },
            new Spec { Owner = Settings, Field = "resetButton_", Event = "onClick", Method = "OnPushResetButton" },
            new Spec { Owner = Settings, Button = "ResetButton2", Method = "OnPushResetButton2" },
            new Spec { Owner = "Valdezo.Scene.TapTimingSettingScene.TapTimingSettingDemoDisplay", Field = "skipButton_", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherMenu.OtherMenuCellManager", Field = "cells_", Count = 10 },
            new Spec { Owner = "Valdezo.Scene.HomeDialog.OtherMenu.OtherMenuCell", Field = "label_,button_", Under = "sprite_" },
            new Spec { Owner = Information, Button = "CloseButton", Method = "CloseButton" },
            new Spec { Owner = Information, Button = "UsePolicyButton", Method = "OnUsePlicyButton" },
            new Spec { Owner = Information, Button = "BusinessButton", Method = "OnBusinessButton" },
            new Spec { Owner = Information, Button = "SettlementButton", Method = "OnSettlementButton" },
            new Spec { Owner = Information, Button = "CurrencyButton", Method = "OnCurrencyButton" },
            new Spec { Owner = Information, Button = "CreditButton", Method = "OnCreditButton" },
            new Spec { Owner = CostumeTop, Field = "powerupWidget_", With = "UIButton", Event = "onClick", Method = "OnPowerUpButton" },
            new Spec { Owner = CostumeTop, Field = "exceedLimitWidget_", With = "UIButton", Event = "onClick", Method = "OnExceedLimitButton" },
            new Spec { Owner = CostumeTop, Field = "sellWidget_", With = "UIButton", Event = "onClick", Method = "OnSellButton" },
            new Spec { Owner = CostumeTop, Field = "costumeListWidget_", With = "UIButton", Event = "onClick", Method = "OnCostumeListButton" },
            new Spec { Owner = CostumeScene + "CostumeListDisplayBase", Field = "dragPanel_", Of = CostumeScene + "CostumeScene" },
            new Spec { Owner = "Valdezo.Scene.PrepareMusicVideo.MVCostumeSelectDisplay", Field = "dragPanel_", Of = "Valdezo.Scene.PrepareMusicVideo.PrepareMusicVideoSceneManager" },
            new Spec { Owner = "Valdezo.Scene.InGame.StartAnimController", Field = "animator_", Self = true },
            new Spec { Owner = CostumeScene + "CostumePowerUpInfoDisplay", Button = "MaterialCostumeButton", Method = "OnMaterialCostumeButotn" },
            new Spec { Owner = CostumeScene + "CostumePowerUpInfoDisplay", Field = "appealAfterLabel_", Under = "appealAfterWidget_" },
            new Spec { Owner = CostumeScene + "CostumePowerUpInfoDisplay", Field = "appealUpRateLabel_", Under = "appealRateWidget_" },
            new Spec { Owner = CostumeScene + "CostumePowerUpInfoDisplay", Field = "randomSelectButton_", Event = "onClick", Method = "OnRecommendButton" },
            new Spec { Owner = CostumeScene + "CostumePowerUpMaterialSelectDisplay", Field = "decideButton_", Event = "onClick", Method = "OnDecisionButton" },
            new Spec { Owner = CostumeScene + "CostumePowerUpMaterialSelectDisplay", Button = "ResetButton", Method = "OnResetButton" },
            new Spec { Owner = CostumeScene + "CostumePowerUpAnimationDisplay", Field = "powerUpAnimation_", With = "Animator" },
            new Spec { Owner = CostumeScene + "CostumePowerUpAnimationDisplay", Button = "TapScreen", Method = "OnScreenTap" },
            new Spec { Owner = CostumeScene + "CostumePowerUpResultDisplay", Field = "continueButton_", Event = "onClick", Method = "OnContinueButton" },
            new Spec { Owner = CostumeScene + "CostumePowerUpResultDisplay", Button = "BackToPowerUpTopButton", Method = "OnBackToPowerUpTopButton" },
            new Spec { Owner = CostumeScene + "CostumeSellSelectDisplay", Button = "ResetButton", Method = "OnResetButton" },
            new Spec { Owner = CostumeScene + "CostumeDetailDisplay", Button = "BackButton", Method = "OnBackButton" },
            new Spec { Owner = CostumeScene + "CostumeDetailDisplay", Field = "costumeDetailSlideBoard_", Empty = true },
            new Spec { Owner = CostumeScene + "RevolutionStar", Field = "starSpriteList_,reflectionhAnimList_", Count = 3 },
            new Spec { Owner = CostumeScene + "RevolutionStar", In = "UIWidget" },
            new Spec { Owner = "Valdezo.Scene.Avatar.MensHeart.ViewContainer", Field = "iconList,starIconList", Count = 15 },
            new Spec { Owner = CostumeScene + "CostumeExceedLimitAnimationDisplay", Button = "TapScreen", Method = "OnScreenTap" },
            new Spec { Owner = CostumeDialog + "CostumeSellConfirmDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumeSellConfirmDialog", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = CostumeDialog + "CostumeSellIncludeRareDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumeSellIncludeRareDialog", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = CostumeDialog + "CostumeSellCompleteDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumePowerUpIncludeRareDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumePowerUpIncludeRareDialog", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = CostumeDialog + "CostumeSimpleWarningDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumeExceedLimitConfirmDialog", Button = "OKButton", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumeExceedLimitConfirmDialog", Field = "miracleSenseIconList_", Count = 3 },
            new Spec { Owner = CostumeDialog + "CostumeExceedLimitConfirmDialog", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = CostumeDialog + "CostumeDetailDialog", Field = "backButton_", With = "UIButton", Event = "onClick", Method = "OnClickClose" },
            new Spec { Owner = CostumeDialog + "CostumeExceedLimitFirstPopup", Button = "DecisionButton", Method = "OnDecisionButton" },
            new Spec { Owner = CostumeDialog + "CostumeExceedLimitFirstPopup", Button = "CancelButton", Method = "OnCancelButton" },
            new Spec { Owner = CostumeTab, Field = "CostumeHead", Children = "SpriteTabHeadEnable;SpriteTabHeadDisable", With = "UIButton", Event = "onClick", Method = "SelectHeadTab" },
            new Spec { Owner = CostumeTab, Field = "CostumeBody", Children = "SpriteBodyEnable;SpriteBodyDisable", With = "UIButton", Event = "onClick", Method = "SelectBodyTab" },
            new Spec { Owner = CostumeTab, Field = "CostumeFoot", Children = "SpriteFootEnable;SpriteFootDisable", With = "UIButton", Event = "onClick", Method = "SelectFootTab" },
            new Spec { Owner = CostumeAllTab, Field = "CostumeAll", Children = "SpriteTabAllEnable;SpriteTabAllDisable", With = "UIButton", Event = "onClick", Method = "SelectAllTab" },
            new Spec { Owner = CostumeAllTab, Field = "CostumeMist", Children = "SpriteTabMistEnable;SpriteTabMistDisable", With = "UIButton", Event = "onClick", Method = "SelectMistTab" },
            new Spec { Owner = GirlsTop, Button = "EvolveItemListButton", Method = "OnEvolveItemListButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.GirlList.GirlDetailDisplay", Button = "VoiceButton", Method = "OnVoiceButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Advance.AdvanceResultDisplay", Button = "GirlVoiceButton", Method = "OnGirlVoiceButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonResultDisplay", Button = "GirlVoiceButton", Method = "OnGirlVoiceButton" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.Lesson.LessonResultDisplay", Button = "SkipLevelUpButton", Method = "SkipLevelUpAnimation" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.CardMaximiser", With = "Valdezo.Scene.Common.UI.UiTouchForSwipe", Event = "onClick_", Method = "OnNormalTap", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.CardMaximiser", Event = "onLongClick_", Method = "OnLongTap" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.MaterialGirlIcon", Event = "onLongClick_", Method = "OnLongClick" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.MaterialGirlIcon", Event = "onSwipe_", Method = "OnSwipe" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.MaterialGirlCard", Event = "onLongClick_", Method = "OnLongClick" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.MaterialGirlCard", Event = "onSwipe_", Method = "OnSwipe" },
            new Spec { Owner = CostumeScene + "MaterialCostumeIcon", Field = "performanceLabel_,performanceBaseLabel_,stageLpLabel_,stageLpBaseLabel_,levelLabel_,levelBaseLabel_", Under = "iconContainer_" },
            new Spec { Owner = CostumeScene + "MaterialCostumeIcon", Event = "onClick_", Method = "OnNormalTap" },
            new Spec { Owner = CostumeScene + "MaterialCostumeIcon", Event = "onLongClick_", Method = "OnLongTap" },
            new Spec { Owner = CostumeScene + "MaterialCostumeIcon", Event = "onSwipe_", Method = "OnSwipe" },
            new Spec { Owner = CostumeTop, Button = "MiracleSenseButton", Method = "OnMiracleSenseButton" },
            new Spec { Owner = "Valdezo.ScrollView.AllCostumeIconCellDragPanel", Under = "iconSorter_", Button = "SortConditionObj/SortConditionButton", Method = "OnSortConditionBtn" },
            new Spec { Owner = "Valdezo.ScrollView.AllCostumeIconCellDragPanel", Under = "iconSorter_", Button = "SortConditionObj/SortOrderButton", Method = "OnSortOrderBtn" },
            new Spec { Owner = CostumeScene + "CostumePowerUpInfoDisplay", Field = "costumeCardTexture_", With = "Valdezo.Scene.Common.UI.UiTouchForSwipe", Event = "onClick_", Method = "OnNormalTapCostume" },
            new Spec { Owner = CostumeScene + "CostumePowerUpInfoDisplay", Field = "costumeCardTexture_", Event = "onLongClick_", Method = "OnLongTapCostume" },
            new Spec { Owner = CostumeScene + "CostumePowerUpResultDisplay", Button = "SkipLevelUpButton", Method = "SkipLevelUpAnimation" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitTopDisplay", Button = "ChangeCostumeButton", Method = "MoveToSelectCostume" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitChangeCostumeDisplay", Field = "decideButton_", Event = "onClick", Method = "OnDecisionButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitChangeCostumeDisplay", Field = "clearButton_", Event = "onClick", Method = "OnClearSelectionButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitChangeCostumeDisplay", Field = "dressUpSchoolButton_", Event = "onClick", Method = "OnResetCostumeButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitChangeCostumeDisplay", Field = "rightArrow_", With = "UIButton", Event = "onClick", Method = "OnRightArrowButton" },
            new Spec { Owner = "Valdezo.Scene.FormUnit.FormUnitChangeCostumeDisplay", Field = "leftArrow_", With = "UIButton", Event = "onClick", Method = "OnLeftArrowButton" },
        };

        /// <summary>The spec of a field that type declares: the owner's class's or that of a class between (a prefab of the subclass wiring it).</summary>
        static Spec SpecOf(Type owner, Type type, string field)
        {
            // Walks from the owner's own class up to and including the declaring class; the loop
            // ends when t reaches that class's base. A spec written for a subclass therefore wins
            // over one for the class that declares the field, and classes above the declarer are
            // never searched.
            for (var t = owner; t != type.BaseType; t = t.BaseType)
            {
                // A spec matches only when its Field list, split at commas, holds the exact field
                // name; a class-wide spec with no Field never matches here.
                var spec = Specs.FirstOrDefault(s => s.Owner == NameOf(t) && s.Field != null && s.Field.Split(',').Contains(field));
                if (spec != null) return spec;
            }
            // No spec: a blank one with Count 1 and every flag false, so the field is made plainly
            // under its ChildName.
            return new Spec();
        }

        /// <summary>Places and adds what the specs of the owner's class ask for, once all its fields are filled.</summary>
        static void Arrange(object owner, Type type)
        {
            // Only components get the spec handling here; FillFields sets a serializable value's
            // Values itself.
            var behaviour = owner as MonoBehaviour;
            if (behaviour == null) return;
            // The convention-based links run before this class's specs, so the check for an
            // existing onClick in LinkButtons sees what the filling left, not what the specs below
            // add.
            LinkButtons(behaviour, type);
            // Takes each spec whose Owner is exactly this class level (Arrange runs once per
            // level, most derived first) and whose Inside, if set, names the class of some
            // component on chain_, the owner included. A spec with no Field runs once with field
            // null, standing for the owner itself. The lyrics button's button_ spec, for instance,
            // applies only while a MusicVideoPausePopUp is being filled around it.
            foreach (var spec in Specs.Where(s => s.Owner == NameOf(type) && (s.Inside == null || chain_.Any(c => s.Inside.Split(',').Contains(NameOf(c.GetType()))))))
            foreach (var field in spec.Field?.Split(',') ?? new string[] { null })
            {
                // The field's value as FillFields left it, or the owner itself for a class-wide
                // spec, so With, Event, Tag and Values can act on the owner's own object.
                var value = field != null ? GameTypes.GetValue(owner, field) : behaviour;
                // The Under field's value; it is filled already, since Arrange runs only after
                // every level's fields are done.
                var holder = spec.Under != null ? GameTypes.GetValue(owner, spec.Under) : null;
                // The parent for the field's object: the Under object's transform, or for a list
                // the transform of its element at UnderIndex. With PreTitle's specs,
                // dataTransferButton_ goes into the first of the four gameObject_ objects and
                // gameStartButton_ into the second.
                var under = holder != null ? TransformOf(holder is IList ? ((IList)holder)[spec.UnderIndex] : holder) : null;
                // A Button spec makes a clickable object at a path that calls Method on the owner;
                // it ignores the field's value, Values, Row, Hidden and the rest.
                if (spec.Button != null)
                {
                    // The path starts at the Under object when there is one (Title's cache buttons
                    // sit in cacheClearGO_), else at the owner's object.
                    var at = under ?? behaviour.transform;
                    // Each part of the path reuses a direct child of that name when there is one
                    // and makes it otherwise. Specs that share a prefix such as MoveParent/buttons
                    // build it once, and a button object that a field already made gets the
                    // handler on that same object.
                    foreach (var part in spec.Button.Split('/')) at = at.Find(part) ?? Child(part, at).transform;
                    // Button specs target the owner directly, without Receiver, so Method must
                    // belong to the owner's class.
                    var call = new EventDelegate(behaviour, spec.Method);
                    // Here With serves only to pick the toggle; no other With part is added for a
                    // Button spec.
                    if (spec.With == "UIToggle")
                    {
                        // a toggle calls its method with its value, as the prefab binds it
                        var toggle = at.gameObject.AddComponent<UIToggle>();
                        // Each parameter of the method is bound to the toggle's value member, so
                        // the handler receives the toggle's state when onChange fires; a method
                        // without parameters has none to bind.
                        foreach (var p in call.parameters) { p.obj = toggle; p.field = "value"; }
                        // A toggle's handler goes on onChange, not onClick, so it runs on each
                        // change of state.
                        EventDelegate.Add(toggle.onChange, call);
                    }
                    else EventDelegate.Add(at.gameObject.AddComponent<UIButton>().onClick, call);
                    // Nothing further for a Button spec: the path object is not placed, hidden or
                    // tagged.
                    continue;
                }
                // an empty field with Under holds that field's element at UnderIndex (the roulette's centre cell, its third)
                if (spec.Empty && holder is IList) { GameTypes.SetValue(owner, field, ((IList)holder)[spec.UnderIndex]); continue; }
                // Nothing to act on: the field was left empty (a singleton, a dialog loaded from
                // its prefab, the depth limit), or a null came back from Self, Of or Asset.
                if (value == null) continue;
                // The tag goes on the field's object, or for a class-wide spec such as PreTitle's
                // on the owner's, where the game finds it by tag.
                if (spec.Tag != null) TransformOf(value).gameObject.tag = spec.Tag;
                // A single object moves under the Under object and keeps its local position. Lists
                // are parented item by item below, so each item can go into its matching element.
                if (under != null && !(value is IList)) TransformOf(value).SetParent(under, false);
                // Single fields listed together in one spec stack by their place in Field. With
                // MenuDragPanel's eleven cells at Row 100, playCell_ stays at y 0, inviteCell_
                // goes to -100 and otherCell_, the eleventh, to -1000.
                if (spec.Row > 0 && !(value is IList)) TransformOf(value).localPosition = new Vector3(0f, -spec.Row * Array.IndexOf(spec.Field.Split(','), field), 0f);
                // Switched off after being placed; a list is switched off item by item through
                // SetActive.
                if (spec.Hidden) SetActive(value, false);
                // an array's or list's elements each get the place, children, parts and event
                var items = value is IList ? ((IList)value).Cast<object>().ToList() : new List<object> { value };
                // Each item gets its place, box, children, values, parts and event in that order.
                // Parts come before the event so Connect can find an event that a part brings.
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    // The object Connect searches for the event; an In box takes over this role.
                    object at = item;
                    // A list item goes into the same-index element of an Under list, else into the
                    // Under object. The sorter's six checkArray_ marks each sit in their own
                    // checkParentArray_ button, while its sixteen labelArray_ labels all go into
                    // sorterPopUp_. An Under list must therefore have at least as many elements as
                    // this list.
                    if (under != null && value is IList) TransformOf(item).SetParent(holder is IList ? TransformOf(((IList)holder)[i]) : under, false);
                    // orderCellList_, eight cells at Row 100, gets y 0, -100 and so on to -700,
                    // the first cell at the top.
                    if (spec.Row > 0 && value is IList) TransformOf(item).localPosition = new Vector3(0f, -spec.Row * i, 0f);
                    // containerList, three boards at Column 5000, gets x 0, 5000 and 10000. Row
                    // and Column each overwrite the whole position, so a spec uses one or the
                    // other.
                    if (spec.Column > 0 && value is IList) TransformOf(item).localPosition = new Vector3(spec.Column * i, 0f, 0f);
                    // The item is wrapped in a new object that carries the In parts and takes the
                    // item's event.
                    if (spec.In != null)
                    {
                        // The box is a new sibling named after the item plus Box (a label
                        // LabelArray3 gets LabelArray3Box), made in the item's current parent.
                        // That is why the Under parenting above has to happen first.
                        var box = Child(TransformOf(item).name + "Box", TransformOf(item).parent);
                        // The item moves into the box, which takes the item's place in the
                        // hierarchy, while the item keeps its local position inside it.
                        TransformOf(item).SetParent(box.transform, false);
                        // Each In part is added to the box and wired with an empty shared list, so
                        // the box becomes, for instance, the UIButton that a label sits in.
                        foreach (var part in spec.In.Split(',')) AddWired(box, Prefabs.PartType(part), new List<Component>());
                        // Connect then searches the box's parts for the event, so the sorter's
                        // labels are clicked through their boxes' UIButton.
                        at = box;
                    }
                    // Named children are added below the item from the semicolon list, for code
                    // that finds them by name.
                    if (spec.Children != null) Prefabs.AddChildren(TransformOf(item), spec.Children.Split(';'));
                    // A # in Values becomes the item's index i; a single field gets 0.
                    SetValues(item, spec.Values, i);
                    foreach (var part in spec.With?.Split(',') ?? new string[0])
                    {
                        // Each part goes on the item's own object and is wired with the item as
                        // its only shared component, so the part's fields of the item's type point
                        // back at the item.
                        var with = AddWired(TransformOf(item).gameObject, Prefabs.PartType(part), item is Component ? new List<Component> { (Component)item } : new List<Component>());
                        // A texture widget gets a new material on the Unlit/Transparent Colored
                        // shader to draw with.
                        if (with is UITexture) ((UITexture)with).material = new Material(Shader.Find("Unlit/Transparent Colored"));
                        // An Animation gets a one-second clip named after its object that carries
                        // the item across its list. The span is the item's widget width times
                        // ListRows, so the item's object must carry a UIWidget. A row at x 150,
                        // 300 wide, in a list of four rows spans 1200 and runs from -450 to 750.
                        if (with is Animation) ((Animation)with).clip = Clip(with.name, TransformOf(item).localPosition, TransformOf(item).GetComponent<UIWidget>().width * ListRows());
                    }
                    // The handler runs Method on the owner or, if the owner lacks it, on the
                    // nearest enclosing component that has it. It is connected after With so
                    // Connect can find an event that a With part brings, as the edit-name dialog's
                    // UIInput brings onChange for deckNameLabel_.
                    if (spec.Event != null) Connect(at, spec.Event, new EventDelegate(Receiver(behaviour, spec.Method), spec.Method));
                }
            }
        }

        /// <summary>Sets the plain fields (or properties: a label's text) that a spec's Values name on a field's value, # its place in its list.</summary>
        static void SetValues(object item, string values, int i)
        {
            // Values is split at semicolons and each pair at '='. The name before the first '=' is
            // used, and the text after it runs up to any further '='; a null Values sets nothing.
            foreach (var pair in values?.Split(';').Select(v => v.Split('=')) ?? new string[0][])
            {
                // A field of the value's own class, public or not, or a public field it inherits.
                // When there is none, the name is tried as a property.
                var plain = item.GetType().GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // # stands for the item's place in its list: the eighth order cell gets
                // orderIndex_ 7.
                var text = pair[1] == "#" ? i.ToString() : pair[1];
                // SetProperty searches the value and then the parts its object carries, so a name
                // may belong to the list's widget or scroll view instead of the value.
                if (plain == null) { SetProperty(item, pair[0], text); continue; }
                // An AnchorPoint field is built from relative,absolute. Any other field is parsed
                // to its own type, so Enum_=VolumeBgm is read by name and isRoop=true as the
                // field's type requires.
                plain.SetValue(item, plain.FieldType == typeof(UIRect.AnchorPoint) ? Anchor(item, text) : Parse(plain.FieldType, text));
            }
        }

        /// <summary>An edge anchor from a spec's relative,absolute, its target the object the field's object is placed under (a list's cell parent
        /// kept at its scroll view's clipped area).</summary>
        static UIRect.AnchorPoint Anchor(object item, string text)
        {
            // relative,absolute: '0,0' gives relative 0 and absolute 0.
            var v = text.Split(',');
            // The target is the item's parent at this moment, so Arrange must have parented the
            // item (Under) before SetValues runs, as it does for cellParentpanel_ under
            // scrollView_. relative is parsed with the invariant culture and absolute as an
            // integer.
            return new UIRect.AnchorPoint(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture)) { target = TransformOf(item).parent, absolute = int.Parse(v[1]) };
        }

        /// <summary>Sets a property of the value, or of a part its object carries (a list's widget's pivot and size, its scroll view's clipping and
        /// clip region: x,y,z,w), from its text.</summary>
        static void SetProperty(object item, string name, string text)
        {
            // The value itself is tried first, then the parts its object carries in the order
            // GetComponents returns them. The first with a writable property of that name, public
            // or not, takes the text, and First throws when none has one.
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var set = new[] { item }.Concat(item is Component ? ((Component)item).GetComponents<Component>() : new Component[0])
                .Select(o => (owner: o, property: o.GetType().GetProperty(name, any))).First(o => o.property?.CanWrite == true);
            // Parse gives the property's type: baseClipRegion's '960,540,1920,1080' becomes that
            // Vector4 (x,y,z,w), and clipping's 'SoftClip' is read by name as an enum value.
            set.property.SetValue(set.owner, Parse(set.property.PropertyType, text));
        }

        /// <summary>A field's or property's value from a spec's text: an enum's name, a Vector4's x,y,z,w, or a plain value.</summary>
        static object Parse(Type type, string text)
        {
            // Enums by name, everything else through Convert.ChangeType with the invariant
            // culture, so '0.5' reads the same in every device locale.
            if (type != typeof(Vector4)) return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            // A Vector4 needs at least four comma-separated floats; any after the fourth are
            // ignored.
            var v = text.Split(',').Select(t => float.Parse(t, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector4(v[0], v[1], v[2], v[3]);
        }

        /// <summary>A blank clip of a second whose curves carry its object along x over that width, through that place at its middle (a carousel
        /// row's path across its list: the rows, spread over the clip, stand side by side a row's width apart, the one shown first at the middle).</summary>
        static AnimationClip Clip(string name, Vector3 place, float width)
        {
            // The clip is a second long, with keys at times 0 and 1.
            var clip = new AnimationClip { name = name, length = 1f };
            // x starts half the span left of the place at time 0 and ends half the span right of
            // it at time 1. Both keys have zero tangents, so the curve is symmetric and passes
            // through place.x at half a second.
            clip.SetCurve("", typeof(Transform), "localPosition.x", new AnimationCurve { keys = new[] { new Keyframe { value = place.x - width / 2f }, new Keyframe { time = 1f, value = place.x + width / 2f } } });
            // y and z are single-key curves, so the row keeps its height and depth throughout.
            clip.SetCurve("", typeof(Transform), "localPosition.y", new AnimationCurve { keys = new[] { new Keyframe { value = place.y } } });
            clip.SetCurve("", typeof(Transform), "localPosition.z", new AnimationCurve { keys = new[] { new Keyframe { value = place.z } } });
            return clip;
        }

        /// <summary>How many rows the animated list being wired shows (its cellCount), which its rows' clip spreads over; one for none.</summary>
        static int ListRows()
        {
            // The nearest enclosing component on chain_ whose direct base class is the generic
            // AnimationScrollView`2; a class one more step down its hierarchy does not count.
            var list = chain_.LastOrDefault(c => c.GetType().BaseType.IsGenericType && NameOf(c.GetType().BaseType) == "Valdezo.Scene.Common.UI.ScrollView.AnimationScrollView`2");
            // cellCount is read by reflection and cast to int. Outside such a list the span stays
            // one row's width.
            return list != null ? (int)GameTypes.GetValue(list, "cellCount") : 1;
        }

        /// <summary>
        /// Adds the handler to the event list of that name on the field's value, or on a part its object carries (an input's onChange on
        /// its label); an event that is one EventDelegate field (a UiTouchForSwipe's onClick_, onLongClick_, onSwipe_) is set to it.
        /// </summary>
        static void Connect(object value, string name, EventDelegate handler)
        {
            // Candidates are the value, then every part on its object. The first with a public
            // member of that name, or an EventDelegate field of that name, is used, and First
            // throws when none has either, so the event must exist by the time Connect runs.
            var owner = new[] { value }.Concat(TransformOf(value).GetComponents<Component>()).First(o => o.GetType().GetMember(name).Length > 0 || SingleEvent(o.GetType(), name) != null);
            var single = SingleEvent(owner.GetType(), name);
            // A single EventDelegate field is overwritten, dropping any handler it held, while an
            // event list keeps its earlier handlers and gets this one added.
            if (single != null) single.SetValue(owner, handler);
            else EventDelegate.Add((List<EventDelegate>)GameTypes.GetValue(owner, name), handler);
        }

        /// <summary>The EventDelegate field of that name that type or a base class declares, or null.</summary>
        static FieldInfo SingleEvent(Type type, string name)
        {
            // Base classes are checked one by one with DeclaredOnly, so a private field declared
            // in a base class is found as well.
            for (; type != null; type = type.BaseType)
            {
                var f = type.GetField(name, Fields);
                // Only a field of exactly type EventDelegate counts; a List<EventDelegate> of that
                // name goes down the list path in Connect.
                if (f != null && f.FieldType == typeof(EventDelegate)) return f;
            }
            return null;
        }

        /// <summary>The owner when it has the method, else the nearest component being wired that it hangs under and that has it.</summary>
        static MonoBehaviour Receiver(MonoBehaviour owner, string method)
        {
            // Only public instance methods count, matched by name alone, whatever their
            // parameters.
            Func<Component, bool> has = c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public) != null;
            // Falls back to the innermost component on chain_ that has the method; Last throws
            // when none has it.
            return has(owner) ? owner : (MonoBehaviour)chain_.Last(has);
        }

        /// <summary>The name a spec gives its owner by: the full name, a generic class's without its arguments (AbstractValdezoDragPanel`1).</summary>
        static string NameOf(Type type)
        {
            // FullName puts '+' before a nested class's name, which is why several constants end
            // in '+'.
            return type.IsGenericType ? type.GetGenericTypeDefinition().FullName : type.FullName;
        }

        /// <summary>
        /// The prefabs' usual wiring of a button field: xxxButton_ (a button, or the sprite of one, which carries it) calls the
        /// owner's public OnXxxButton, OnTapXxxButton, OnClickXxxButton, PressedXxx, OnClickXxx, OnTapXxx or OnXxx (in any case:
        /// okButton_ calls OnOKButton), when there is one and no spec names another.
        /// </summary>
        static void LinkButtons(MonoBehaviour owner, Type type)
        {
            // This level's serialized fields that are UIButtons, or UISprites whose ChildName ends
            // in Button.
            foreach (var f in type.GetFields(Fields).Where(f => (f.FieldType == typeof(UIButton) || f.FieldType == typeof(UISprite) && ChildName(f.Name).EndsWith("Button")) && IsSerialized(f)))
            {
                var value = f.GetValue(owner) as Component;
                // The button the field's object carries already, if any; a UISprite field's object
                // may carry none.
                var button = value?.GetComponent<UIButton>();
                // Skipped: an empty field; a button that already has an onClick handler, so no
                // link is doubled across the levels Arrange runs; or a field that a spec of this
                // class names, as its whole Field, together with an Event.
                if (value == null || button != null && button.onClick.Count > 0 || Specs.Any(s => s.Owner == NameOf(type) && s.Field == f.Name && s.Event != null)) continue;
                // For okButton_ the stem is OkButton; name drops a trailing Button, giving Ok.
                var stem = ChildName(f.Name);
                var name = stem.EndsWith("Button") ? stem.Substring(0, stem.Length - 6) : stem;
                // Tried in this order, ignoring case: the first public, parameterless, void method
                // of the class or its bases wins. For okButton_, OnOkButton matches OnOKButton,
                // and a field close_ would try OnClose, OnTapClose, OnClickClose, PressedClose and
                // so on.
                var method = new[] { "On" + stem, "OnTap" + stem, "OnClick" + stem, "Pressed" + name, "OnClick" + name, "OnTap" + name, "On" + name }
                    .Select(n => type.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase, null, Type.EmptyTypes, null))
                    .FirstOrDefault(m => m != null && m.ReturnType == typeof(void));
                // The handler goes on the existing button, or on a UIButton added to the field's
                // object.
                if (method != null) EventDelegate.Add((button ?? value.gameObject.AddComponent<UIButton>()).onClick, new EventDelegate(owner, method.Name));
            }
        }

        /// <summary>
        /// The prefabs' usual wiring of a dialog's handler that no field or spec connects: its public OnXxxButton, OnClickXxx or
        /// OnTapXxx is called by a button XxxButton on the dialog (the beginner pop-ups' CloseButton, the first visits' DecisionButton).
        /// </summary>
        static void LinkHandlers(MonoBehaviour owner)
        {
            // Every event list reachable from the dialog: each component on it or below it,
            // inactive ones included, and each of their List<EventDelegate> fields, public or not,
            // that is not null.
            var lists = owner.GetComponentsInChildren<Component>(true).SelectMany(c => c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(List<EventDelegate>)).Select(f => (List<EventDelegate>)f.GetValue(c))).Where(l => l != null).ToList();
            // From the dialog's own class up to the base dialog class, not including it.
            // LinkHandlers is only called for dialogs, so the walk reaches Dialog before it runs
            // out of base classes.
            for (var type = owner.GetType(); type != Dialog; type = type.BaseType)
            foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(m => m.ReturnType == typeof(void) && m.GetParameters().Length == 0))
            {
                // OnClickClose and OnClickCloseButton both give Close: group 1 is lazy and an
                // optional trailing Button is dropped. OnCancelButton gives Cancel through group
                // 2, and OnOk matches neither and is left alone.
                var handler = System.Text.RegularExpressions.Regex.Match(m.Name, "^On(?:Click|Tap)(\\w+?)(?:Button)?$|^On(\\w+)Button$");
                // A method that some list already calls, for instance through a Button spec or
                // LinkButtons (both run in Arrange before this), gets no second button.
                if (!handler.Success || lists.Any(l => l.Contains(new EventDelegate(owner, m.Name)))) continue;
                // One of the two groups is always empty, so joining them gives the name, such as
                // CloseButton or CancelButton. Child always makes a new object, directly on the
                // dialog's own object.
                var button = Child(handler.Groups[1].Value + handler.Groups[2].Value + "Button", owner.transform).AddComponent<UIButton>();
                EventDelegate.Add(button.onClick, new EventDelegate(owner, m.Name));
                // The new list joins the ones being checked, so a same-named method declared again
                // in a base class, met later in the walk, counts as linked.
                lists.Add(button.onClick);
            }
        }

        /// <summary>
        /// The transform of a field's value: a GameObject's or component's own, or for a
        /// serializable value that of the first of its fields holding a component. First throws
        /// when the value holds none.
        /// </summary>
        static Transform TransformOf(object value)
        {
            // a serializable value's components share its object (a setting's slider and its number)
            if (!(value is Object)) value = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Select(f => f.GetValue(value)).First(v => v is Component);
            return value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
        }
        #endregion

        /// <summary>
        /// Fills the empty serialized references of owner (a component, or a serializable value below parent). The
        /// components of a serializable value (a button's UIButton, widget...) share its own object, host, unless one
        /// of a related type is there already or a spec names the object.
        /// </summary>
        public static void Fill(object owner, Transform parent, IList<Component> shared, int depth = 0, GameObject host = null)
        {
            // Only components go on chain_. Serializable values are filled without being pushed,
            // so Receiver, Shared and OfRoot never return them.
            if (owner is Component) chain_.Add((Component)owner);
            // finally keeps chain_ balanced when filling throws, so later calls never see a stale
            // enclosing component.
            try { FillFields(owner, parent, shared, depth, host); }
            finally { if (owner is Component) chain_.RemoveAt(chain_.Count - 1); }
        }

        /// <summary>
        /// Fills each class level's fields of owner, then runs Arrange for every level and, for a
        /// dialog, LinkHandlers. Fill wraps it so that chain_ holds owner meanwhile.
        /// </summary>
        static void FillFields(object owner, Transform parent, IList<Component> shared, int depth, GameObject host)
        {
            // Class levels visited, most derived first; Arrange later runs over them in this
            // order.
            var levels = new List<Type>();
            // The Count that the enclosing FillFields handed down for this part is taken and
            // cleared at once. The parts made for this owner's own fields therefore do not inherit
            // it unless this call hands them one.
            var partCount = partCount_;
            partCount_ = 0;
            // Stops at the engine's component base classes, whose fields are never wired, and at
            // object for a serializable value.
            for (var type = owner.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                levels.Add(type);
                // Each level's own fields, including its private ones (Fields is DeclaredOnly).
                foreach (var f in type.GetFields(Fields))
                {
                    var current = f.GetValue(owner);
                    // Skips fields the engine would not serialize, and values that are wired
                    // already (see Unwired).
                    if (!IsSerialized(f) || !Unwired(current, f.FieldType)) continue;
                    // The spec is looked up from the owner's actual class down to the declaring
                    // level, so a subclass's spec overrides its base's.
                    var spec = SpecOf(owner.GetType(), type, f.Name);
                    // Empty leaves the field as it is; Arrange later fills an Empty field that has
                    // an Under list.
                    if (spec.Empty) continue;
                    // The object's name: the spec's Name, which may be a path such as
                    // Container/NextStoryContainer, else the field's ChildName.
                    var name = spec.Name ?? ChildName(f.Name);
                    // An array the code makes with a size holds as many objects in the scene.
                    // A part's field's Count replaces its lists' own (the settings' mode select holds four buttons, the note launcher two).
                    var count = Math.Max(spec.Count > 1 && partCount > 1 ? partCount : spec.Count, current is Array ? ((Array)current).Length : 0);
                    // a field of an abstract part holds the part its spec's With names first
                    var fieldType = f.FieldType.IsAbstract && spec.With != null ? Prefabs.PartType(spec.With.Split(',')[0]) : f.FieldType;
                    // Handed to the nested FillFields of the component made for this field, and 0
                    // for anything else. With Count 4 on the field and Count 3 on a list in the
                    // part's own spec, that list gets four objects, because count takes the
                    // handed-down Count when both are above 1.
                    partCount_ = typeof(Component).IsAssignableFrom(fieldType) ? spec.Count : 0;
                    // Self puts the part on the owner's own object, or in a serializable value
                    // returns its host object. Of looks the value up through OfRoot, and Asset
                    // loads the prefab named Name under Prefab/. Otherwise the value's host may
                    // carry it (OnHost, only when the spec gives no Name), and if that yields
                    // nothing Make creates it. ?? binds only to this last branch, so a null from
                    // Self, Of or Asset is kept. Make builds under a new prefab for a template,
                    // under Group for a Hidden field, else under parent. An Own dialog leaves the
                    // shared parts of its type out, so it gets one of its own.
                    var value = spec.Self ? (owner is Component ? AddFilled(((Component)owner).gameObject, fieldType, shared, depth) : host) : spec.Of != null ? OfRoot(GameTypes.Get(spec.Of), fieldType, name, spec.Name != null, shared, depth) : spec.Asset ? Prefabs.Load("Prefab/" + spec.Name, fieldType) : (host != null && spec.Name == null ? OnHost(owner, fieldType, host, shared, depth) : null)
                        ?? Make(fieldType, name, IsTemplate(f) ? EngineHost.NewPrefab(name).transform : spec.Hidden ? Group(parent) : parent,
                            spec.Own ? shared.Where(c => !fieldType.IsInstanceOfType(c)).ToList() : shared, depth, count);
                    // a serializable value with no constructor of no arguments, whose values a spec gives, is made as Unity makes it
                    if (value == null && spec.Values != null && fieldType.IsDefined(typeof(SerializableAttribute), false)) value = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(fieldType);
                    // Cleared again whether or not a nested fill read it (Shared may have returned
                    // an existing part), so the next field starts from 0.
                    partCount_ = 0;
                    // A null leaves the field as it was: null, or the empty list or array it held.
                    if (value != null) f.SetValue(owner, value);
                    // a serializable value's field (the plate's level labels) takes its values here, as Arrange wires components only
                    if (value != null && !(owner is Component)) SetValues(value, spec.Values, 0);
                }
            }
            // once the base classes' fields are filled too, as a subclass's spec may place or add to one of them
            foreach (var type in levels) Arrange(owner, type);
            // Runs after every level's Arrange, so the buttons that specs and LinkButtons have
            // connected are already in the lists it checks.
            if (Dialog != null && Dialog.IsInstanceOfType(owner)) LinkHandlers((MonoBehaviour)owner);
        }

        /// <summary>True for what the scene's data would replace: nothing, an empty list or one with empty places, a value holding components, or an array of them.</summary>
        static bool Unwired(object current, Type type)
        {
            // Only a true null reference counts; an engine object that merely compares equal to
            // null is left in place.
            if (ReferenceEquals(current, null)) return true;
            var list = current as IList;
            // Unwired also means an empty list or array, or an array of engine objects with an
            // empty place: a new GameObject[3] is refilled and keeps its three places through
            // count. The same goes for an array of serializable values that hold components, and
            // for any serializable value with component fields, even one a field initializer
            // already made, since its parts still need objects.
            return list != null && (list.Count == 0 || type.IsArray && (typeof(Object).IsAssignableFrom(type.GetElementType()) && list.Contains(null) || HoldsComponents(type.GetElementType()))) || HoldsComponents(type);
        }

        /// <summary>
        /// True for a row's or effect's template (cellPrefab_, rowPrefab_, TapEffectPrefab_...), which the code copies
        /// with Instantiate: a prefab, outside the scene, so it neither wakes nor shows itself.
        /// </summary>
        static bool IsTemplate(FieldInfo f)
        {
            // Matches on a field name containing prefab in any case (TapEffectPrefab_,
            // playerHPBarPrefab) together with an engine object type; a list named that way does
            // not count.
            return f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && typeof(Object).IsAssignableFrom(f.FieldType);
        }

        /// <summary>
        /// For a field of a serializable value: a part on the value's host object, shared with the
        /// value's other fields, or null so that Make gives the field an object of its own.
        /// </summary>
        static Component OnHost(object owner, Type type, GameObject host, IList<Component> shared, int depth)
        {
            // A script of the game held in the value (a balloon, an icon), but a widget, is an object of its own.
            if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.Assembly == GameTypes.Game && !typeof(UIRect).IsAssignableFrom(type) || Shared(type, shared) != null || !Makes(type)) return null;
            // The host's parts so far, Transform aside; the value's earlier fields may have added
            // some.
            var parts = host.GetComponents<Component>().Where(c => !(c is Transform)).ToList();
            // The host's own sprite serves as the value's widget or background, for one field (another is an object of its own).
            var widget = parts.FirstOrDefault(c => type.IsInstanceOfType(c));
            // A UIButton field filled earlier brings a UISprite through Blank. A later UISprite or
            // UIWidget field takes that sprite while no field of the value holds it, and a second
            // such field gets an object of its own.
            if (widget != null && (type == typeof(UIWidget) || type == typeof(UISprite)))
                return owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => f.GetValue(owner) == widget) ? null : widget;
            // When the host already has a part of this type, of a base type of it, or any widget
            // (one widget per object), the field gets an object of its own, as a UILabel field
            // does after a UISprite one.
            if (parts.Any(c => type.IsInstanceOfType(c) || c.GetType().IsAssignableFrom(type) || c is UIWidget && typeof(UIWidget).IsAssignableFrom(type))) return null;
            // Otherwise the part is added to the host and wired there.
            return AddFilled(host, type, shared, depth);
        }

        /// <summary>The plain child "Group" of parent, which holds the objects kept switched off.</summary>
        static Transform Group(Transform parent)
        {
            // Found by name and made once, so every hidden field under one parent shares a single
            // Group.
            return parent.Find("Group") ?? Child("Group", parent).transform;
        }

        /// <summary>
        /// Unity's rule for a field it saves: public or marked [SerializeField], and neither
        /// readonly, const nor [NonSerialized].
        /// </summary>
        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>
        /// An object name from a field: dialogYard_ gives DialogYard, m_label gives Label and
        /// _icon_ gives Icon. A name that is only underscores, or just m_, is kept as it is.
        /// </summary>
        static string ChildName(string field)
        {
            var name = field.StartsWith("m_") ? field.Substring(2) : field;
            name = name.Trim('_');
            return name.Length == 0 ? field : char.ToUpperInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>A fresh value for a serialized field of that type, or null for what a scene leaves empty.</summary>
        static object Make(Type type, string name, Transform parent, IList<Component> shared, int depth, int count)
        {
            // Engine objects are made one at a time; count matters only for collections.
            if (typeof(Object).IsAssignableFrom(type)) return NewObject(type, name, parent, shared, depth);
            // The element type of T[] or List<T>; other generic collections get none and fall
            // through below.
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var items = new List<object>();
                // Only engine objects and the game's serializable values are made; a list of
                // numbers or strings stays empty.
                if (typeof(Object).IsAssignableFrom(element) || IsValue(element))
                    for (int i = 0; i < count; i++)
                    {
                        // Elements are named name, name1, name2 and so on (Cells, Cells1, Cells2
                        // for three). A type that Shared resolves gives the same object in every
                        // place.
                        var item = Make(element, i == 0 ? name : name + i, parent, shared, depth, 1);
                        // The first null (a singleton type, a loaded dialog, the depth limit) ends
                        // the list, so it may hold fewer than count items, or none.
                        if (item == null) break;
                        // a list of keyed pairs (a switch's tabs) holds its keys in order
                        if (element.GetField("Key")?.FieldType == typeof(int)) element.GetField("Key").SetValue(item, i);
                        items.Add(item);
                    }
                if (type.IsArray)
                {
                    // The array is as long as the items actually made, which can be less than
                    // count.
                    var a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                // Any List<T> has a public parameterless constructor, so Activator can build it.
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            // NGUI's event is never null in a loaded scene (empty where the scene connects none), nor is an engine curve (flat).
            if (type == typeof(EventDelegate) || type == typeof(AnimationCurve)) return Activator.CreateInstance(type);
            // A serializable value of the game is never null in a loaded scene; its components get an object of their own.
            if (depth < MaxDepth && IsValue(type))
            {
                // A non-public parameterless constructor is allowed, matching what IsValue
                // accepts.
                var value = Activator.CreateInstance(type, true);
                // Only a value with component fields gets an object of its own, its host, named
                // like the field; otherwise its fields' objects go straight under parent.
                var host = HoldsComponents(type) ? Child(name, parent) : null;
                // Filled one level deeper, with the host passed on so that OnHost can put parts on
                // it.
                Fill(value, host != null ? host.transform : parent, shared, depth + 1, host);
                return value;
            }
            // Strings, numbers, other types and values at the depth limit stay as they are.
            return null;
        }

        /// <summary>A class or struct of the game that Unity serializes field by field.</summary>
        static bool IsValue(Type type)
        {
            // A [Serializable] class of the game's own assembly with a parameterless constructor,
            // or such a struct, and never abstract, an enum or a primitive; engine and library
            // types do not count.
            return (type.IsClass || type.IsValueType && !type.IsPrimitive && !type.IsEnum) && !type.IsAbstract
                && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == GameTypes.Game
                && (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
        }

        /// <summary>
        /// True for a game serializable value that declares at least one serialized field of a
        /// component type.
        /// </summary>
        static bool HoldsComponents(Type type)
        {
            // Only fields the type declares itself are checked (Fields is DeclaredOnly), and of
            // those only serialized ones.
            return IsValue(type) && type.GetFields(Fields).Any(f => IsSerialized(f) && typeof(Component).IsAssignableFrom(f.FieldType));
        }

        /// <summary>
        /// The object of the component being wired (or one it hangs under) of that class, else of the scene's root one, or for a part's
        /// field the part of its type under it (a list the scene shares, the panels a display and its tab selectors switch), made there
        /// when the root holds none yet.
        /// </summary>
        static Object OfRoot(Type root, Type fieldType, string name, bool named, IList<Component> shared, int depth)
        {
            // The nearest enclosing component of the root class, else a scene root or enclosing
            // component of it from Shared. One must be found, since the code below reads it
            // without a check.
            var of = chain_.LastOrDefault(root.IsInstanceOfType) ?? Shared(root, shared);
            // a GameObject field whose spec names a field of the root holds that field's object, made there first (a display's list its tab selectors show)
            var held = fieldType == typeof(GameObject) ? of.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) : null;
            // A non-public instance field of that name on the root class that is still empty is
            // filled first with a fresh object under the root, so the root's field and this one
            // end up on the same object.
            if (held != null && held.GetValue(of) == null) held.SetValue(of, Make(held.FieldType, ChildName(name), of.transform, shared, depth, 1));
            // The field is a GameObject, so it gets that object's GameObject, as a tab selector's
            // spec naming the display's rewardEventRanking_ does.
            if (held != null) return TransformOf(held.GetValue(of)).gameObject;
            // one whose spec names no field of the root holds an object of that name in the root's (the debug menu's master list, which no display switches)
            if (fieldType == typeof(GameObject) && named) return NewObject(fieldType, name, of.transform, shared, depth);
            // A GameObject field with no Name gets the root's own object. A component field gets
            // the first part of its type anywhere under the root, inactive ones included, or a new
            // one made under the root when there is none.
            return fieldType == typeof(GameObject) ? of.gameObject
                : (Object)of.GetComponentsInChildren<Component>(true).FirstOrDefault(fieldType.IsInstanceOfType) ?? NewObject(fieldType, name, of.transform, shared, depth);
        }

        /// <summary>The scene's root object, or the component being wired or one it hangs under, of that type (a child's reference to its parent).</summary>
        static Component Shared(Type type, IList<Component> shared)
        {
            // The engine's base classes are excluded, since every component would match them.
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            // Scene roots and dialogs already made come first, then the nearest enclosing
            // component: a part's field of its holder's type gets the holder.
            return shared.FirstOrDefault(c => type.IsInstanceOfType(c)) ?? chain_.LastOrDefault(c => type.IsInstanceOfType(c));
        }

        /// <summary>
        /// False for a component type that a scene leaves empty: abstract, a dialog the game makes from its prefab when
        /// opened, or a singleton (a static Instance of its own type), which lives outside the scene.
        /// </summary>
        static bool Makes(Type type)
        {
            // A dialog type counts as loaded only when LoadedDialogs found it as a type argument.
            // FlattenHierarchy also finds a public static Instance... property declared in a base
            // class, so a generic singleton base whose Instance has the subclass's type marks the
            // subclass too.
            return !type.IsAbstract && (Dialog == null || !Dialog.IsAssignableFrom(type) || !LoadedDialogs().Contains(type))
                && !type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(p => p.PropertyType == type && p.Name.StartsWith("Instance"));
        }

        /// <summary>
        /// The dialogs the game makes from their prefab: the type arguments of the generic calls of its code that take a
        /// path (CreateDialog&lt;T&gt;(path), GetDialog&lt;T&gt;(path)).
        /// </summary>
        static HashSet<Type> LoadedDialogs()
        {
            // Computed once; later calls return the cached set.
            if (loadedDialogs_ != null) return loadedDialogs_;
            loadedDialogs_ = new HashSet<Type>();
            // Every method and constructor, static or instance, public or not, that each game type
            // declares.
            foreach (var t in GameTypes.All)
            foreach (var m in t.GetMethods(Fields | BindingFlags.Static).Cast<MethodBase>().Concat(t.GetConstructors(Fields | BindingFlags.Static)))
            {
                // Abstract and extern methods have no body and give an empty array.
                var il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
                // a call or callvirt of a generic method's instance (a MethodSpec token, 0x2B......)
                for (int i = 0; i + 4 < il.Length; i++)
                {
                    // Scans byte by byte, not instruction by instruction, so an operand byte can
                    // look like a call. A call's token is the four little-endian bytes after the
                    // opcode, and its last byte, the table, must be MethodSpec.
                    if (il[i] != OpCodes.Call.Value && il[i] != OpCodes.Callvirt.Value || il[i + 4] != (byte)TableIndex.MethodSpec) continue;
                    MethodBase callee;
                    // The token is resolved in the declaring module with the type's and method's
                    // generic arguments, so calls inside generic code resolve. A token read from a
                    // misaligned byte throws ArgumentException and is skipped.
                    try { callee = t.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), t.GetGenericArguments(), m.IsGenericMethod ? m.GetGenericArguments() : null); }
                    catch (ArgumentException) { continue; }
                    // Only callees that take a string (the prefab path) count; their generic
                    // arguments that are dialogs are recorded.
                    if (callee.GetParameters().Any(p => p.ParameterType == typeof(string)))
                        loadedDialogs_.UnionWith(callee.GetGenericArguments().Where(Dialog.IsAssignableFrom));
                }
            }
            return loadedDialogs_;
        }

        /// <summary>
        /// A fresh engine object of the type for a field, made under parent, or null where the
        /// scene would leave the field empty.
        /// </summary>
        static Object NewObject(Type type, string name, Transform parent, IList<Component> shared, int depth)
        {
            var same = Shared(type, shared);
            // A scene root, a dialog already made or an enclosing component of the type is reused,
            // even past the depth limit.
            if (same != null) return same;
            // Beyond the depth limit nothing new is made, so deep references stay null.
            if (depth >= MaxDepth) return null;
            if (type == typeof(GameObject)) return NewGameObject(name, parent, shared, depth);
            // A Transform field gets a plain new child's transform, without Blank's widget.
            if (type == typeof(Transform)) return Child(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                // Abstract, loaded-dialog and singleton types stay null.
                if (!Makes(type)) return null;
                // Added to a new child named after the field and wired one level deeper.
                var c = AddFilled(Child(name, parent), type, shared, depth);
                // the scene's dialog serves each field of its type
                if (Dialog != null && Dialog.IsAssignableFrom(type)) shared.Add(c);
                // The new component or reused one goes to the field.
                return c;
            }
            // A ScriptableObject is created in memory and attached to no object.
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
            // a texture the scene holds (art the build lacks) is a blank placeholder
            if (type == typeof(Texture2D)) return new Texture2D(2, 2);
            // Any other engine type through a parameterless constructor, public or not; a type
            // that has none stays null.
            try { return type.IsAbstract ? null : (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return null; }
        }

        /// <summary>Adds a wired component of that type to a blank object (see Blank).</summary>
        public static Component AddWired(GameObject go, Type type, IList<Component> shared) { return AddFilled(go, type, shared, 0); }

        /// <summary>
        /// Adds, or reuses, a component of the type on go after giving go its blank widgets, then
        /// wires the component's fields with go as their parent.
        /// </summary>
        static Component AddFilled(GameObject go, Type type, IList<Component> shared, int depth)
        {
            // Blank runs before the component is added, so a game script's object already carries
            // its panel and sprite when the script's fields are filled and when OnHost or Connect
            // look at its parts.
            Blank(go, type);
            // A part of the type the object carries already is reused and wired, such as a With
            // part that is present before the spec adds it.
            var c = go.GetComponent(type) ?? go.AddComponent(type);
            // depth + 1: each nested component counts toward MaxDepth.
            Fill(c, go.transform, shared, depth + 1);
            return c;
        }

        /// <summary>
        /// Makes go a blank object of a UI prefab for a component of that type (null: for a GameObject field): a game's
        /// script sits on a panel and a sprite, an NGUI part or a plain object on a sprite (a button's widget), unless
        /// it has a panel or widget already.
        /// </summary>
        public static void Blank(GameObject go, Type type)
        {
            // Nothing is added for an NGUI panel or widget type itself, or to an object that
            // already has any UIRect, so a second part added to the same object adds nothing.
            if (type != null && typeof(UIRect).IsAssignableFrom(type) || go.GetComponents<Component>().Any(c => c is UIRect)) return;
            // A script of the game's own assembly, as opposed to an engine or NGUI part.
            bool script = type != null && type.Assembly == GameTypes.Game;
            // A game script's object gets a UIPanel.
            if (script) go.AddComponent<UIPanel>();
            // A UISprite goes on a game script's object, on a GameObject field's object (type
            // null), and on an NGUI part in the global namespace of NGUI's assembly such as
            // UIButton. Engine parts such as Animator get nothing.
            if (script || type == null || type.Namespace == null && type.Assembly == typeof(UIRect).Assembly) go.AddComponent<UISprite>();
        }

        /// <summary>A fresh object for a GameObject field: it carries the game's component of the field's name (effectLoader_: EffectLoader), if any.</summary>
        static GameObject NewGameObject(string name, Transform parent, IList<Component> shared, int depth)
        {
            // The child is named like the field, and that name also picks the component below.
            var go = Child(name, parent);
            // A game MonoBehaviour whose simple class name equals the object name, that Makes
            // allows and that is not an open generic: effectLoader_ gets an EffectLoader. If
            // several namespaces share the name, the first type found wins.
            var named = GameTypes.All.FirstOrDefault(t => t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && Makes(t) && !t.ContainsGenericParameters);
            if (named != null) AddFilled(go, named, shared, depth);
            else Blank(go, null);
            // Either way the object carries something: the named component, or Blank's sprite.
            return go;
        }

        /// <summary>A new child of that name; a path's first parts are plain objects it hangs under (made when missing).</summary>
        static GameObject Child(string name, Transform parent)
        {
            var parts = name.Split('/');
            // Each leading part is found as a direct child or made, so
            // Container/NextStoryContainer reuses an existing Container.
            for (int i = 0; i < parts.Length - 1; i++) parent = parent.Find(parts[i]) ?? Child(parts[i], parent).transform;
            // The last part is always a new object, even when a sibling of that name exists.
            var go = new GameObject(parts[parts.Length - 1]);
            // Passing false keeps the new object at its parent's origin with the default local
            // rotation and scale, instead of adjusting it to keep its place in the world.
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>
        /// Switches a field's object, or every object of a list field, on or off.
        /// </summary>
        static void SetActive(object value, bool active)
        {
            // A list or array that is not itself an engine object is switched item by item,
            // recursively.
            if (value is IList list && !(value is Object)) { foreach (var item in list) SetActive(item, active); return; }
            // A serializable value is switched through the object of its first component field
            // (see TransformOf).
            TransformOf(value).gameObject.SetActive(active);
        }
    }
}
