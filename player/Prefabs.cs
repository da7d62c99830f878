/*
 * Builds the object Resources.Load returns for a prefab: Load picks the component the object
 * should carry, makes a bare object through EngineHost.NewPrefab, adds that component through
 * Wiring, then adds the children a Named row lists. The component is the requested type when that
 * is a Component. Otherwise it comes from the Named row for the file name. For a path under
 * Prefab/ with no row, it is the game class whose public static path field holds that path, else
 * the class named like the file. Index lazily builds the two tables that Class and ComponentOf
 * read. A load that matches none of these gives null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ValdezoPlayer
{
    /// <summary>
    /// Resources.Load of a prefab: a blank placeholder carrying the component the code asks of it, wired as the
    /// prefab would be (see Wiring). Loaded as a GameObject, a prefab under Prefab/ carries the component that Named
    /// gives, else the game's component whose public path field names it (a dialog's PREFAB_PATH), else the one of its
    /// file's name (acceptableUsePolicyPopUp...), else it is a blank sprite (a dialog's overlay). Anything else is
    /// left to the engine stand-in (a text file, a blank object), but a bundle's model or dance or camera object or an effect named in Named, which carries
    /// the bones, the animator or the particles the code finds.
    /// </summary>
    static class Prefabs
    {
        /// <summary>
        /// Prefab files whose component is named otherwise: (file name, class on the root or "", then the children that
        /// the code finds by name or that no field holds (the menu's entry list), as "path:Class,Class" or a plain path).
        /// </summary>
        static readonly string[][] Named =
        {
            new[] { "CommonUI_", "CommonUIManager", "Menu/MenuPanelController/MenuPanel/MenuDragPanel:Valdezo.Scene.ScrollView.MenuDragPanel", "DialogBase:UIPanel" },
            new[] { "ResultsCardImage", "GachaResultImageBase" },
            new[] { "MessagePlate", "MessagePlate", "BackLogTab", "AutoBtn", "LogWindow", "NextIcon" },
            new[] { "tutorialObject", "tutorialScript", "stealthButton2:UIButton", "stealthButton:UIButton", "stealthButton3:UIButton", "blackFade:UIPanel" },
            new[] { "UserResistration", "tutorialEvents", "InputForm/ResistrationBtn:UIButton", "InputForm/inputNickName:UILabel", "InputForm/inputFamilyName:UILabel", "InputForm/inputFirstName:UILabel", "InputForm/NicknameGroup/InputArea:UIInput", "InputForm/FamilyNameGroup/InputArea:UIInput", "InputForm/FirstNameGroup/InputArea:UIInput", "InputForm/AvatarNameGroupLeft/AvatarName:UILabel", "InputForm/AvatarNameGroupLeft/CatchText:UILabel", "InputForm/AvatarNameGroupRight/AvatarName:UILabel", "InputForm/AvatarNameGroupRight/CatchText:UILabel", "BKFade", "ConfirmDialog/ResistrationBtn:UIButton", "ConfirmDialog/CancelBtn:UIButton", "TutorialFinger" },
            new[] { "EventManager", "", "ScriptEngine:ScriptEngine", "ScriptExecute:ScriptExecute" },
            new[] { "fingerAction", "FitPositionSetter", "Situation/Play/PlayButton:UIButton", "Situation/OK", "Situation/Start", "TutorialFinger:Animator,tutorialEvents" },
            new[] { "NaviCharacter", "", "CharacterAnim/CharacterImage:UITextureCacher" },
            new[] { "lessonPopUp", "lessonPopUp", "MoveParent/noticeText:UILabel" },
            new[] { "dataTransfer1stPopup", "dataTransfer1stPopUp", "MoveParent/code/inputID:UIInput", "MoveParent/code/inputCode:UIInput" },
            new[] { "NormalLoginBonus", "AttendLoginBonusChildDisplay", "BackGround:UISprite" },
            new[] { "CampaignLoginBonus", "CampaignLoginBonusChildDisplay", ":Animator" },
            new[] { "SettingsDisplay", "SettingsDisplayManager", "SettingsTopDisplay:SettingsTopDisplay" },
            new[] { "OtherMenuDisplay", "OtherMenuDisplayManager", "OtherMenuTopDisplay:OtherMenuTopDisplay" },
            new[] { "Shop_GirlsFrameExtention", "ShopDialogGirlsFrameExtention", "TextLabelObj/TextLabel_Number1:UILabel", "TextLabelObj/TextLabel_Number2:UILabel", "TextLabelObj/TextLabel_Number3:UILabel", "TextLabelObj/TextLabel_Number4:UILabel", "TextLabelObj/TextLabel_MaximumNum:UILabel", "LuckStoneIcon/StoneNum_Label:UILabel" },
            new[] { "Shop_GirlsFrameOnStone", "ShopDialogGirlsFrameOnStone", "TextLabelObj/TextLabel_Number1:UILabel", "TextLabelObj/TextLabel_Number2:UILabel", "TextLabelObj/TextLabel_Number3:UILabel", "TextLabelObj/TextLabel_Number4:UILabel", "TextLabelObj/TextLabel_MaximumNum:UILabel" },
            new[] { "Shop_CostumeFrameExtention", "ShopDialogCostumeFrameExtention", "TextLabelObj/TextLabel_Number1:UILabel", "TextLabelObj/TextLabel_Number2:UILabel", "TextLabelObj/TextLabel_Number3:UILabel", "TextLabelObj/TextLabel_Number4:UILabel", "TextLabelObj/TextLabel_MaximumNum:UILabel", "LuckStoneIcon/StoneNum_Label:UILabel" },
            new[] { "Shop_CostumeFrameOnStone", "ShopDialogCostumeFrameOnStone", "TextLabelObj/TextLabel_Number1:UILabel", "TextLabelObj/TextLabel_Number2:UILabel", "TextLabelObj/TextLabel_Number3:UILabel", "TextLabelObj/TextLabel_Number4:UILabel", "TextLabelObj/TextLabel_MaximumNum:UILabel" },
            new[] { "Shop_PhysicalHealing", "ShopDialogPhysicalHealing", "TextLabelObj/TextLabel_Number1:UILabel", "TextLabelObj/TextLabel_Number2:UILabel", "LuckStone/StoneNum_Label:UILabel" },
            new[] { "Shop_PhysicalHealOnStone", "ShopDialogPhysicalHealOnStone", "TextLabelObj/TextLabel_Number1:UILabel", "TextLabelObj/TextLabel_Number2:UILabel" },
            new[] { "IdSearchFailItemPopup", "FriendIdSearchFailPopup" },
            new[] { "NickNameSearchFailItemPopup", "FriendNickNameSearchFailPopup" },
            new[] { "FriendRequestFailPopupDialog", "FriendRequestFailPopup" },
            new[] { "EvolveItemSelectPopup", "CardEvolveItemSelectPopup" },
            new[] { "EvolveItemListPopup", "CardEvolveItemListPopup" },
            new[] { "BeginnerCenterGirlFriendlyPopupNoneOkButton", "BeginnerCenterGirlFriendlyPopup" },
            new[] { "GhostScoreGauge", "GhostScoreGauge", ":UIPanel", "GhostComboBalloon:UISprite", "GhostSkillBalloon:UISprite", "GhostSPBalloon:UISprite", "Label_Combo_Back:UILabel", "Label_Combo_Front:UILabel", "RivalThumbNail:UITextureCacher", "GhostThumbNail:Animator,InGameAnimator", "Balloon:UIWidget" },
            new[] { "Wave_Front", "WaveFlont" },
            new[] { "Wave_Back", "WaveBack" },
            new[] { "SK_chr_001_avatar_001_head", "", "MODEL_00/BODY_SCALE_GP/HEAD_SCALE_GP/head/eye_GP/eye_GP_L/eye_L", "MODEL_00/BODY_SCALE_GP/HEAD_SCALE_GP/head/eye_GP/eye_GP_R/eye_R" },
            new[] { "SK_unf_001_avatar_001_body", "", "MODEL_00:SkinnedMeshRenderer", "MODEL_00/BODY_SCALE_GP/spine2/head" },
            new[] { "SK_unf_001_avatar_001_shoe", "", "MODEL_00:SkinnedMeshRenderer", "MODEL_00/BODY_SCALE_GP" },
            new[] { "SK_chr_002_avatar_002_head", "", "MODEL_00/BODY_SCALE_GP/HEAD_SCALE_GP/head/eye_GP/eye_GP_L/eye_L", "MODEL_00/BODY_SCALE_GP/HEAD_SCALE_GP/head/eye_GP/eye_GP_R/eye_R" },
            new[] { "SK_unf_002_avatar_002_body", "", "MODEL_00:SkinnedMeshRenderer", "MODEL_00/BODY_SCALE_GP/spine2/head" },
            new[] { "SK_unf_002_avatar_002_shoe", "", "MODEL_00:SkinnedMeshRenderer", "MODEL_00/BODY_SCALE_GP" },
            new[] { "SK_chr_003_avatar_003_head", "", "MODEL_00/BODY_SCALE_GP/HEAD_SCALE_GP/head/eye_GP/eye_GP_L/eye_L", "MODEL_00/BODY_SCALE_GP/HEAD_SCALE_GP/head/eye_GP/eye_GP_R/eye_R" },
            new[] { "SK_unf_003_avatar_003_body", "", "MODEL_00:SkinnedMeshRenderer", "MODEL_00/BODY_SCALE_GP/spine2/head" },
            new[] { "SK_unf_003_avatar_003_shoe", "", "MODEL_00:SkinnedMeshRenderer", "MODEL_00/BODY_SCALE_GP" },
            new[] { "Dance001", "", ":Animator" },
            new[] { "Camera001", "", ":Animator" },
            new[] { "stage_001_camera", "", ":Animator" },
            new[] { "GF_clear_camera", "", ":Animator" },
            new[] { "GF_fullcombo_camera", "", ":Animator" },
            new[] { "GF_fullcombo_camera_high", "", ":Animator" },
            new[] { "GF_gameover_camera", "", ":Animator" },
            new[] { "GF_stageclear_camera", "", ":Animator" },
            new[] { "CostumeSkill_001_cam", "", ":Animator" },
            new[] { "CostumeSkill_001_StageEffect", "", ":ParticleSystem" },
            new[] { "cheer_flare.prefab", "", ":ParticleSystem,MeshRenderer" },
            new[] { "HPMaxEffectsPrefab", "", "BarShine:ParticleSystem", "HpKirakiraParticle:ParticleSystem" },
        };

        /// <summary>
        /// Concrete game MonoBehaviours keyed by lower-cased short name; one key may hold several
        /// classes, and lookups take the first.
        /// </summary>
        static ILookup<string, Type> components_;
        /// <summary>
        /// Maps a path string to the first leaf class declaring it in a public static path field.
        /// </summary>
        static Dictionary<string, Type> pathOwners_;

        public static Object Load(string path, Type type)
        {
            // Rows and class names match the last segment only: "Prefab/UI/Sample" gives "Sample".
            var file = Path.GetFileName(path);
            Type component = null;
            string[] named = null;
            bool underPrefab = path.StartsWith("Prefab/");
            // A Component request takes that type even when Named lists the file; named stays
            // null, so no children are added.
            if (typeof(Component).IsAssignableFrom(type)) component = type;
            else if ((type == typeof(Object) || type == typeof(GameObject)) && (underPrefab || path.Contains(".unity3d/") || Named.Any(n => n[0] == file)))
            {
                // A Named row wins over the path tables; its class entry "" makes Class return
                // null, leaving a bare object with children only.
                named = Named.FirstOrDefault(n => n[0] == file);
                // Paths containing ".unity3d/" but absent from Named get no component and no row.
                component = named != null ? Class(named[1]) : underPrefab ? ComponentOf(path) : null;
            }
            // Gives null for an abstract component, or when nothing was chosen and the path lies
            // outside Prefab/ with no Named row.
            if (component != null && component.IsAbstract || component == null && named == null && !underPrefab) return null;
            var prefab = EngineHost.NewPrefab(file);
            Component c = null;
            // Each wiring call starts from its own empty component list.
            if (component != null) c = Wiring.AddWired(prefab, component, new List<Component>());
            else if (underPrefab) Wiring.Blank(prefab, null);
            // Every Prefab/ object ends up with a UIPanel unless one is already there; Named rows
            // outside Prefab/ (models, cameras, effects) get none.
            if (prefab.GetComponent<UIPanel>() == null && underPrefab) prefab.AddComponent<UIPanel>();
            // Skip(2) drops the file name and class entries and keeps the child specs; with no row
            // nothing is added.
            AddChildren(prefab.transform, named?.Skip(2) ?? Enumerable.Empty<string>());
            // A Component request gets the added component, any other request the GameObject
            // itself.
            return typeof(Component).IsAssignableFrom(type) ? c : prefab;
        }

        /// <summary>Adds the children found by name below root, each "path:Class,Class" or a plain path (made where missing; an empty path is root itself).</summary>
        public static void AddChildren(Transform root, IEnumerable<string> children)
        {
            foreach (var child in children)
            {
                // "InputForm/inputNickName:UILabel" splits into the path "InputForm/inputNickName"
                // and the class list "UILabel"; "Situation/OK" has a path only and just creates
                // objects.
                var parts = child.Split(':');
                var at = root;
                // Dropping empty entries makes ":Animator" put its component on root itself.
                foreach (var step in parts[0].Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    // Reusing a found child lets rows sharing a prefix such as "TextLabelObj/"
                    // share one parent, and keeps objects the root's wiring already made.
                    var next = at.Find(step);
                    if (next == null)
                    {
                        next = new GameObject(step).transform;
                        next.SetParent(at, false);
                    }
                    at = next;
                }
                // "Animator,tutorialEvents" puts two components on the same object.
                foreach (var name in parts.Length > 1 ? parts[1].Split(',') : new string[0])
                {
                    var t = PartType(name);
                    // Names that resolve to no type are skipped without error.
                    if (t != null) Wiring.AddWired(at.gameObject, t, new List<Component>());
                }
            }
        }

        /// <summary>The component a part names: the game's by its name or full name, else the engine's or NGUI's by its name.</summary>
        public static Type PartType(string name)
        {
            // Tried in order: a game MonoBehaviour by short name in any case, a game class by
            // exact full name such as "Valdezo.Scene.ScrollView.MenuDragPanel", then a Component
            // type of exactly that name in the assembly defining UIButton.
            return Class(name) ?? GameTypes.Get(name) ?? typeof(UIButton).Assembly.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
        }

        static Type Class(string name)
        {
            Index();
            // An empty name gives null, and a missing key yields an empty sequence from the
            // lookup, so FirstOrDefault gives null instead of throwing.
            return name.Length == 0 ? null : components_[name.ToLowerInvariant()].FirstOrDefault();
        }

        static Type ComponentOf(string path)
        {
            Index();
            Type owner;
            // An exact path claimed by a path field wins; otherwise the file name is matched
            // against class names, ignoring case.
            return pathOwners_.TryGetValue(path, out owner) ? owner : components_[Path.GetFileName(path).ToLowerInvariant()].FirstOrDefault();
        }

        /// <summary>The game's components by name and by the prefab path their public path field names.</summary>
        static void Index()
        {
            // Built once on first use and kept for every later load.
            if (components_ == null)
            {
                // Only concrete, non-generic MonoBehaviours can be placed on a placeholder.
                var types = GameTypes.All.Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters).ToList();
                components_ = types.ToLookup(t => t.Name.ToLowerInvariant());
                pathOwners_ = new Dictionary<string, Type>();
                // A base class (BaseDialog) names the prefabs it loads for others, not its own.
                foreach (var t in types.Where(t => !types.Any(d => d.BaseType == t)))
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                        if (f.FieldType == typeof(string) && (f.IsLiteral || f.IsInitOnly) && f.Name.IndexOf("path", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            string value;
                            // A const is read from metadata; a static readonly field's read runs
                            // the class's static constructor, and if that constructor throws, the
                            // field is skipped.
                            try { value = (string)(f.IsLiteral ? f.GetRawConstantValue() : f.GetValue(null)); }
                            catch (TypeInitializationException) { continue; }
                            // Null values are ignored, and the first class to claim a path keeps
                            // it.
                            if (value != null && !pathOwners_.ContainsKey(value)) pathOwners_[value] = t;
                        }
            }
        }
    }
}
