using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
    /// A dialog or singleton field stays empty: the game makes those itself.
    /// </summary>
    static class Wiring
    {
        const int MaxDepth = 5;
        static readonly Type Dialog = GameTypes.Get("Valdezo.Dialog.BaseDialog");
        static readonly List<Component> chain_ = new List<Component>();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        #region what the scenes and prefabs wire that the code relies on
        /// <summary>
        /// What a scene's or prefab's wiring gives beyond a fresh object: an event list of the field's object calling a
        /// method of the owner, the name the code finds its object by, an object held switched off until the code shows it (kept off a display's direct
        /// children, which the display switches on), an array the code indexes past its first element, a field's object
        /// placed inside another field's (element's) object, a script, NGUI or engine part the field's object carries as well (With, at commas; a texture with its material), one spec for several fields (at commas), 
        /// children the code finds by name in the field's object (Children, at semicolons, as Prefabs.Named gives them), a prefab the field holds (made as Resources.Load makes the prefab of that name), or, with no field,
        /// a button at a path inside a field's object or the owner.
        /// </summary>
        class Spec
        {
            public string Owner, Field, Event, Method, Under, Button, Name, With, Children;
            public int Count = 1, UnderIndex;
            public bool Hidden, Asset;
        }

        const string PreTitle = "Valdezo.Scene.PreTitle.PreTitleSceneDisplay", Title = "Valdezo.Scene.Title.TitleSceneTopDisplay",
            Policy = "Valdezo.Dialog.Policy.acceptableUsePolicyPopUp",
            TutorialMovie = "Valdezo.Scene.TutorialMovie.TutorialMovieSceneDisplay", Lesson = "Valdezo.Dialog.lessonPopUp.lessonPopUp";

        static readonly Spec[] Specs =
        {
            new Spec { Owner = "Valdezo.Scene.CommonUI.PopUpDefinition.PopUp", Field = "buttons_", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.PreTitle.LanrorioLogoDisplay", Field = "logoTweenAlpha_", Event = "onFinished", Method = "OnFadIneCompleted" },
            new Spec { Owner = "OpeningMovie", Field = "animationObject_", Hidden = true },
            new Spec { Owner = Policy, Button = "MoveParent/buttons/policyButton", Method = "pressedPolicyButton" },
            new Spec { Owner = Policy, Button = "MoveParent/buttons/rejectButton", Method = "pressedRejectButton" },
            new Spec { Owner = Policy, Button = "MoveParent/buttons/applyButton", Method = "pressedApplyButton" },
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
            new Spec { Owner = "Valdezo.Scene.Avatar.Episode.MessagePlate", Button = "NextButton", Method = "OnClickNext" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.CommonUIManager", Field = "userStatusHeader_", Name = "Header/UserStatus" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.CommonUIManager", Field = "displayHeader_", Name = "Header/Display" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "playButton_", Name = "PlayButton_anim/PlayButton" },
            new Spec { Owner = "Valdezo.AvatarRenderTexture.AvatarCameraManager", Field = "renderTexCamera_", Name = "AvatarCamera" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "missionButton_", Name = "MissonButton_anim/MissionButton" },
            new Spec { Owner = "Valdezo.Scene.Home.MyPage.MyPageTopDisplay", Field = "nextMusic_", With = "BoxCollider" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.AvatarTexture", Field = "avatarUITexture_", Name = "Texture" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyEasyButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyNormalButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyHardButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.MusicSelect.MusicRightPanel", Field = "difficultyExpartButton", Children = "Btn_On;Btn_Off;Btn_Lock" },
            new Spec { Owner = "Valdezo.Scene.PrepareInGame.SelectUnitDisplay.SelectUnitDisplay", Field = "startButton_", Name = "OtherPats/StartButton" },
            new Spec { Owner = "Valdezo.Scene.PrepareInGame.PrepareInGameSceneManager", Field = "appealSelectPopup_", Name = "AppealSelectPopup", Asset = true },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Marquee", Field = "bgPanel_", Name = "MarqueeBG" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Marquee", Field = "textBG_", Name = "MarqueeBG/marqueeWBG", With = "UITexture" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Background", Field = "texture0_", With = "Valdezo.Common.UIResizer" },
            new Spec { Owner = "Valdezo.Scene.CommonUI.Background", Field = "texture1_", With = "Valdezo.Common.UIResizer" },
            new Spec { Owner = "Valdezo.Scene.tutorial.tutorialScript", Field = "messagePlate_", Hidden = true },
            new Spec { Owner = "Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationDisplay", Field = "GachaAnimePrefab", Name = "GachaAnimationSequencer", Asset = true },
            new Spec { Owner = "Valdezo.Scene.Gacha.GachaAnimation.GachaAnimationSequencer", Button = "SkipButton", Method = "TouchOnSkip" },
            new Spec { Owner = "Valdezo.TapEffect.TapEffectLayerManager", Field = "TapEffectPrefab_", With = "Valdezo.TapEffect.ShurikenController" },
            new Spec { Owner = "Valdezo.TapEffect.TapEffectLayerManager", Field = "DrgEffectPrefab_", With = "Valdezo.TapEffect.ShurikenController" },
            new Spec { Owner = TutorialMovie, Button = "TapScreen", Method = "tapScreen" },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Field = "leaderGirl_,girlTopLeft_,girlTopCenter_,girlTopRight_,girlBottomLeft_,girlBottomCenter_,girlBottomRight_", Children = "NowFavorability:UILabel;MaxFavorability:UILabel;Heart:Valdezo.Scene.Home.Girls.GirlsFavoriteHeart" },
            new Spec { Owner = "Valdezo.Scene.Home.Girls.GirlsFavoriteHeart", Field = "heartAnimList_", Count = 5 },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Field = "maxIconList_", Count = 7 },
            new Spec { Owner = "Valdezo.Scene.ResultInGameScene.ImpressionUp", Button = "TapScreen", Method = "OnButton" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "bonusExpNumObj,expNumObj,getFriendPtNumObj,getGalNumObj,levelNumObj,playClearNumObj,playComboNumObj,playScoreNumObj,playerFriendPtNumObj,playerGalNumObj,specialBonusExpNumObj", With = "UILabel" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "expBonusNumObj,getGalFriendPtObj,levelUpObj,scoreBoxObj", With = "Animator" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "getItemIconObjs", With = "UITexture,Valdezo.Scene.GameResult.ResultRewardIcon", Children = "ItemnumberPanel:UISprite;ItemnumberPanel/label_ItemNumber:UILabel" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Button = "TapArea", Method = "OnDisplayTap" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay2", Field = "ProgressBarObj", With = "Valdezo.Scene.Common.ProgressBar.LevelUpProgressBar" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "playScoreNumObj,perfectNumObj,greatNumObj,goodNumObj,badNumObj,missNumObj,playComboNumObj,mirrorComboRateNumObj,mirrorComboRatePercentObj", With = "UILabel" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "latestBestScoreNumObj,latestBestComboNumObj", With = "UILabel,Animator" },
            new Spec { Owner = "Valdezo.Scene.GameResult.ResultDisplay1", Field = "newRecordIconObj,fullComboIconObj,fullMirrorComboIconObj", With = "Animator", Children = "TextImage:UISprite" },
            new Spec { Owner = TutorialMovie, Field = "naviCharacter_", Children = "CharacterAnim/CharacterImage:UITextureCacher" },
            new Spec { Owner = TutorialMovie, Field = "subject_", Name = "suject", Children = "StoryBegining/TitlePanel/TitleLabel:UILabel;StoryBegining/StoryContainer/DialogNumText:UILabel;StoryBegining/Center_Begining:UIPanel" },
            new Spec { Owner = TutorialMovie, Field = "balloon_", Name = "balloon" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventTopDisplay", Field = "specialPrizeTextures_", Count = 3 },
            new Spec { Owner = "Valdezo.Scene.EventScene.Soul.EventSoulTopDisplay", Field = "specialPrizeTextures_", Count = 3 },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "EasyButton", Method = "ToSelectDicisionEasy" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "NormalButton", Method = "ToSelectDicisionNormal" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "HardButton", Method = "ToSelectDicisionHard" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "ExpertButton", Method = "ToSelectDicisionExpert" },
            new Spec { Owner = "Valdezo.Dialog.EventScene.EventSelectDifficultyPopUp", Button = "CloseButton", Method = "OnPressClose" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventRoulette", Button = "TouchArea", Method = "TouchRouletteDisplay" },
            new Spec { Owner = "RouletteManager", Field = "cells_", Count = 8 },
            new Spec { Owner = "RouletteCell", Field = "stars_", Count = 10 },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventAddGettingDisplay", Field = "stars_", Count = 10 },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventAddGettingDisplay", Button = "TouchDisplay", Method = "OnTouchDisplay" },
            new Spec { Owner = "Valdezo.Scene.EventScene.EventAddAchievementPopup", Button = "DisplayTouch", Method = "OnPressDisplayTouch" },
            new Spec { Owner = Lesson, Button = "MoveParent/buttons/rejectButton", Method = "pressedRejectButton" },
            new Spec { Owner = Lesson, Button = "MoveParent/buttons/applyButton", Method = "pressedApplyButton" },
        };

        static Spec SpecOf(Type owner, string field)
        {
            return Specs.FirstOrDefault(s => s.Owner == owner.FullName && s.Field != null && s.Field.Split(',').Contains(field)) ?? new Spec();
        }

        /// <summary>Places and adds what the specs of the owner's class ask for, once its fields are filled.</summary>
        static void Arrange(object owner, Type type)
        {
            var behaviour = owner as MonoBehaviour;
            if (behaviour == null) return;
            LinkButtons(behaviour, type);
            foreach (var spec in Specs.Where(s => s.Owner == type.FullName))
            foreach (var field in spec.Field?.Split(',') ?? new string[] { null })
            {
                var value = field != null ? GameTypes.GetValue(owner, field) : null;
                Transform under = null;
                if (spec.Under != null)
                {
                    var holder = GameTypes.GetValue(owner, spec.Under);
                    under = TransformOf(holder is IList ? ((IList)holder)[spec.UnderIndex] : holder);
                }
                if (spec.Button != null)
                {
                    var at = under ?? behaviour.transform;
                    foreach (var part in spec.Button.Split('/')) at = at.Find(part) ?? Child(part, at).transform;
                    var button = at.gameObject.AddComponent<UIButton>();
                    EventDelegate.Add(button.onClick, new EventDelegate(behaviour, spec.Method));
                    continue;
                }
                if (value == null) continue;
                if (under != null) TransformOf(value).SetParent(under, false);
                if (spec.Event != null)
                    EventDelegate.Add((List<EventDelegate>)GameTypes.GetValue(value, spec.Event), new EventDelegate(behaviour, spec.Method));
                if (spec.Hidden) SetActive(value, false);
                // an array's or list's elements each get the children and parts
                foreach (var item in value is IList ? ((IList)value).Cast<object>() : new[] { value })
                {
                    if (spec.Children != null) Prefabs.AddChildren(TransformOf(item), spec.Children.Split(';'));
                    foreach (var part in spec.With?.Split(',') ?? new string[0])
                    {
                        var with = AddWired(TransformOf(item).gameObject, Prefabs.PartType(part), new List<Component>());
                        if (with is UITexture) ((UITexture)with).material = new Material(Shader.Find("Unlit/Transparent Colored"));
                    }
                }
            }
        }

        /// <summary>
        /// The prefabs' usual wiring of a button field: xxxButton_ calls the owner's public OnXxxButton, OnTapXxxButton,
        /// OnClickXxxButton, PressedXxx, OnClickXxx, OnTapXxx or OnXxx, when there is one and no spec names another.
        /// </summary>
        static void LinkButtons(MonoBehaviour owner, Type type)
        {
            foreach (var f in type.GetFields(Fields).Where(f => f.FieldType == typeof(UIButton) && IsSerialized(f)))
            {
                var button = f.GetValue(owner) as UIButton;
                if (button == null || button.onClick.Count > 0 || Specs.Any(s => s.Owner == type.FullName && s.Field == f.Name && s.Event != null)) continue;
                var stem = ChildName(f.Name);
                var name = stem.EndsWith("Button") ? stem.Substring(0, stem.Length - 6) : stem;
                var method = new[] { "On" + stem, "OnTap" + stem, "OnClick" + stem, "Pressed" + name, "OnClick" + name, "OnTap" + name, "On" + name }
                    .Select(n => type.GetMethod(n, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null))
                    .FirstOrDefault(m => m != null && m.ReturnType == typeof(void));
                if (method != null) EventDelegate.Add(button.onClick, new EventDelegate(owner, method.Name));
            }
        }

        static Transform TransformOf(object value)
        {
            return value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
        }
        #endregion

        /// <summary>
        /// Fills the empty serialized references of owner (a component, or a serializable value below parent). The
        /// components of a serializable value (a button's UIButton, widget...) share its own object, host, unless one
        /// of a related type is there already.
        /// </summary>
        public static void Fill(object owner, Transform parent, IList<Component> shared, int depth = 0, GameObject host = null)
        {
            if (owner is Component) chain_.Add((Component)owner);
            try { FillFields(owner, parent, shared, depth, host); }
            finally { if (owner is Component) chain_.RemoveAt(chain_.Count - 1); }
        }

        static void FillFields(object owner, Transform parent, IList<Component> shared, int depth, GameObject host)
        {
            for (var type = owner.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(Fields))
                {
                    if (!IsSerialized(f) || !Unwired(f.GetValue(owner), f.FieldType)) continue;
                    var spec = SpecOf(type, f.Name);
                    var value = spec.Asset ? Prefabs.Load("Prefab/" + spec.Name, f.FieldType) : (host != null ? OnHost(f.FieldType, host, shared, depth) : null)
                        ?? Make(f.FieldType, spec.Name ?? ChildName(f.Name), spec.Hidden ? Group(parent) : parent, shared, depth, spec.Count);
                    if (value != null) f.SetValue(owner, value);
                }
                Arrange(owner, type);
            }
        }

        /// <summary>True for what the scene's data would replace: nothing, an empty list, a value holding components.</summary>
        static bool Unwired(object current, Type type)
        {
            if (ReferenceEquals(current, null)) return true;
            var list = current as ICollection;
            return list != null && list.Count == 0 || HoldsComponents(type);
        }

        static Component OnHost(Type type, GameObject host, IList<Component> shared, int depth)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || Shared(type, shared) != null || !Makes(type)) return null;
            var parts = host.GetComponents<Component>().Where(c => !(c is Transform)).ToList();
            // The host's own sprite serves as the value's widget or background.
            var widget = parts.FirstOrDefault(c => type.IsInstanceOfType(c));
            if (widget != null && (type == typeof(UIWidget) || type == typeof(UISprite))) return widget;
            if (parts.Any(c => type.IsInstanceOfType(c) || c.GetType().IsAssignableFrom(type) || c is UIWidget && typeof(UIWidget).IsAssignableFrom(type))) return null;
            return AddFilled(host, type, shared, depth);
        }

        /// <summary>The plain child "Group" of parent, which holds the objects kept switched off.</summary>
        static Transform Group(Transform parent)
        {
            return parent.Find("Group") ?? Child("Group", parent).transform;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static string ChildName(string field)
        {
            var name = field.StartsWith("m_") ? field.Substring(2) : field;
            name = name.Trim('_');
            return name.Length == 0 ? field : char.ToUpperInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>A fresh value for a serialized field of that type, or null for what a scene leaves empty.</summary>
        static object Make(Type type, string name, Transform parent, IList<Component> shared, int depth, int count)
        {
            if (typeof(Object).IsAssignableFrom(type)) return NewObject(type, name, parent, shared, depth);
            Type element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var items = new List<object>();
                if (typeof(Object).IsAssignableFrom(element) || IsValue(element))
                    for (int i = 0; i < count; i++)
                    {
                        var item = Make(element, i == 0 ? name : name + i, parent, shared, depth, 1);
                        if (item == null) break;
                        items.Add(item);
                    }
                if (type.IsArray)
                {
                    var a = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            // A serializable value of the game is never null in a loaded scene; its components get an object of their own.
            if (depth < MaxDepth && IsValue(type))
            {
                var value = Activator.CreateInstance(type, true);
                var host = HoldsComponents(type) ? Child(name, parent) : null;
                Fill(value, host != null ? host.transform : parent, shared, depth + 1, host);
                return value;
            }
            return null;
        }

        /// <summary>A class or struct of the game that Unity serializes field by field.</summary>
        static bool IsValue(Type type)
        {
            return (type.IsClass || type.IsValueType && !type.IsPrimitive && !type.IsEnum) && !type.IsAbstract
                && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == GameTypes.Game
                && (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
        }

        static bool HoldsComponents(Type type)
        {
            return IsValue(type) && type.GetFields(Fields).Any(f => IsSerialized(f) && typeof(Component).IsAssignableFrom(f.FieldType));
        }

        /// <summary>The scene's root object, or the component being wired or one it hangs under, of that type (a child's reference to its parent).</summary>
        static Component Shared(Type type, IList<Component> shared)
        {
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
            return shared.FirstOrDefault(c => type.IsInstanceOfType(c)) ?? chain_.LastOrDefault(c => type.IsInstanceOfType(c));
        }

        /// <summary>
        /// False for a component type that a scene leaves empty: abstract, a dialog (made from its prefab when opened), or
        /// a singleton (a static Instance of its own type), which lives outside the scene.
        /// </summary>
        static bool Makes(Type type)
        {
            return !type.IsAbstract && (Dialog == null || !Dialog.IsAssignableFrom(type))
                && !type.GetProperties(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Any(p => p.PropertyType == type && p.Name.StartsWith("Instance"));
        }

        static Object NewObject(Type type, string name, Transform parent, IList<Component> shared, int depth)
        {
            var same = Shared(type, shared);
            if (same != null) return same;
            if (depth >= MaxDepth) return null;
            if (type == typeof(GameObject)) return NewGameObject(name, parent, shared, depth);
            if (type == typeof(Transform)) return Child(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(type)) return Makes(type) ? AddFilled(Child(name, parent), type, shared, depth) : null;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
            try { return type.IsAbstract ? null : (Object)Activator.CreateInstance(type, true); }
            catch (MissingMethodException) { return null; }
        }

        /// <summary>Adds a wired component of that type to a blank object (see Blank).</summary>
        public static Component AddWired(GameObject go, Type type, IList<Component> shared) { return AddFilled(go, type, shared, 0); }

        static Component AddFilled(GameObject go, Type type, IList<Component> shared, int depth)
        {
            Blank(go, type);
            var c = go.GetComponent(type) ?? go.AddComponent(type);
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
            if (type != null && typeof(UIRect).IsAssignableFrom(type) || go.GetComponents<Component>().Any(c => c is UIRect)) return;
            bool script = type != null && type.Assembly == GameTypes.Game;
            if (script) go.AddComponent<UIPanel>();
            if (script || type == null || type.Namespace == null && type.Assembly == typeof(UIRect).Assembly) go.AddComponent<UISprite>();
        }

        /// <summary>A fresh object for a GameObject field: it carries the game's component of the field's name (effectLoader_: EffectLoader), if any.</summary>
        static GameObject NewGameObject(string name, Transform parent, IList<Component> shared, int depth)
        {
            var go = Child(name, parent);
            var named = GameTypes.All.FirstOrDefault(t => t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && Makes(t) && !t.ContainsGenericParameters);
            if (named != null) AddFilled(go, named, shared, depth);
            else Blank(go, null);
            return go;
        }

        /// <summary>A new child of that name; a path's first parts are plain objects it hangs under (made when missing).</summary>
        static GameObject Child(string name, Transform parent)
        {
            var parts = name.Split('/');
            for (int i = 0; i < parts.Length - 1; i++) parent = parent.Find(parts[i]) ?? Child(parts[i], parent).transform;
            var go = new GameObject(parts[parts.Length - 1]);
            go.transform.SetParent(parent, false);
            return go;
        }

        static void SetActive(object value, bool active)
        {
            if (value is IList list && !(value is Object)) { foreach (var item in list) SetActive(item, active); return; }
            TransformOf(value).gameObject.SetActive(active);
        }
    }
}
