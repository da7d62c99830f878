using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Valdezo.Scene.InGame;

namespace ValdezoPlayer
{
    /// <summary>
    /// The live's scene (InGameScene): one object holding the director and the managers, with the cameras, UI, pause button, girls'
    /// buttons, mirror ball, the opening's, clear and game-over animations and the continue dialog below it, and the stage beside it, named as the managers find them
    /// (blank art). The clips' end events the code waits for, and the in-game atlas's sprites it reads by name, are
    /// the scene's data too.
    /// </summary>
    public static class InGameScene
    {
        static readonly string[] AtlasSprites = { "Heart_launcher_wave1", "Heart_launcher_wave2" };

        /// <summary>Builds the scene with that manager and note manager (the play's own, or a test's); gives the manager.</summary>
        public static InGameManagerBase Build(Type managerType, Type noteManagerType)
        {
            Common();
            foreach (ClearAnimationMode mode in Enum.GetValues(typeof(ClearAnimationMode)))
                EngineHost.ClipEndEvents[InGameUtility.GetClearAnimationKey(mode)] = "StartClearMotion";
            EngineHost.ClipEndEvents["gameover_1"] = "ChangeStateToMotionFirstEnd";
            EngineHost.ClipEndEvents["continue_1"] = "Last1SecContinueAnimator,EndContinueAnimator";
            // the stage's dance: its game over motion's end reaches the girl's DanceStageObject
            EngineHost.ClipEndEvents["GameOver"] = "EndMotion";
            EngineHost.AllResourcesLoader = (path, type) => path == "Images/InGame/Atlas_14_InGame_Spr_1" && type == typeof(Sprite)
                ? Array.ConvertAll(AtlasSprites, n => (UnityEngine.Object)Blank(n)) : null;

            // the stage (the girls' dance), a root object the live finds by name, with its loader, as the music video's (a test play's director destroys it)
            Make(null, "StageManager", typeof(Valdezo.Scene.DanceScene.StageObject.StageManager), typeof(Valdezo.Scene.DanceScene.DanceSceneManager.InGame3DResourceLoadManager));
            var inGame = Make(null, "InGame");
            inGame.SetActive(false);
            var manager = (InGameManagerBase)inGame.AddComponent(managerType);
            inGame.AddComponent(noteManagerType);
            inGame.AddComponent<ButtonPlayManager>();
            inGame.AddComponent<MusicPlayManager>();
            var t = inGame.transform;
            Make(t, "GameCamera", typeof(Camera)).transform.localPosition = new Vector3(0f, 0f, -10f);
            Make(t, "UICamera", typeof(Camera));
            Make(t, "UI_Root", typeof(UIRoot)).GetComponent<UIRoot>().manualHeight = 720;
            Make(t, "FillScreen", typeof(Animator), typeof(Valdezo.Scene.DanceScene.DanceSceneRenderTextureColorChanger));
            Make(t, "Curtain(Panel)", typeof(UIPanel));
            Make(t, "DirectionManager", typeof(DirectionManager));
            Make(t, "Fever", typeof(FeverManager), typeof(Animator));
            var play = Make(t, "InGamePlay", typeof(UIWidget), typeof(InGamePlayDisplay)).transform;
            var result = Make(play, "Result", typeof(Animator), typeof(Result)).transform;
            Make(result, "other", typeof(UISprite));
            Make(result, "PERFECT_plus", typeof(UISprite));
            var combo = Make(play, "Combo", typeof(Combo)).transform;
            var number = Make(combo, "combo_number", typeof(ComboNumber)).transform;
            foreach (var n in new[] { "Normal", "Great", "Label" }) Make(number, n, typeof(UILabel));
            Make(number, "combo_scale", typeof(Animator));
            Make(Make(number, "combo_unit", typeof(UISprite)).transform, "Background", typeof(UISprite));
            var comboRank = Make(combo, "combo_rank", typeof(Animator), typeof(ComboRankTarget)).transform;
            Make(comboRank, "comborank_1", typeof(UISprite));
            Make(comboRank, "comborank_2", typeof(UISprite));
            var score = Make(play, "Score", typeof(Score)).transform;
            Make(score, "Background", typeof(UISprite)).GetComponent<UISprite>().SetDimensions(1000, 20);
            Make(score, "ScoreNumber", typeof(UILabel));
            Make(score, "MirrorBallIcon", typeof(UISprite), typeof(Animator), typeof(MirrorBallIcon));
            var add = Make(score, "AddScore", typeof(Animator), typeof(AddScore)).transform;
            foreach (var n in new[] { "Normal", "ScoreUp", "MirrorBonus" }) Make(add, n, typeof(UILabel));
            foreach (var r in new[] { "RankC", "RankB", "RankA", "RankS", "RankSS" })
            {
                var rank = Make(score, r, typeof(ScoreRankObject)).transform;
                Make(rank, "Score_rank_arrival", typeof(UIWidget), typeof(Animator), typeof(InGameAnimator));
                Make(rank, "score_rank_white", typeof(UISprite));
                Make(rank, "score_rank_flash", typeof(UISprite));
            }
            Make(Make(play, "IPower", typeof(UISlider), typeof(Animator), typeof(InGameAnimator), typeof(IPower)).transform, "FlontGauge", typeof(UISprite));
            // the pause button, a widget of the display at its top right, which the live reads touches of by its place (a test play's exchanges it for its cancel)
            var pause = Make(play, "Pause", typeof(UIWidget), typeof(PauseButton));
            pause.transform.localPosition = new Vector3(9f, 5f, 0f);
            pause.GetComponent<PauseButton>().ResetButtonProperty(ButtonType.Pause, PauseButton.Radius16_9);
            Make(Make(t, "Launcher", typeof(HeartLancher)).transform, "Heart", typeof(SpriteRenderer));
            foreach (var (type, x) in new[] { (ButtonType.Girl1, -4f), (ButtonType.Girl2, -2.5f), (ButtonType.Girl3, -1f), (ButtonType.GirlLeader, 2.5f), (ButtonType.GirlGuest, 4f), (ButtonType.Girl4, 1f), (ButtonType.Girl5, -5.5f), (ButtonType.Girl6, 5.5f) })
            {
                var girl = Make(t, type.ToString(), typeof(Animator), typeof(InGameAnimator), typeof(GirlButton));
                girl.transform.localPosition = new Vector3(x, -3f, 0f);
                girl.GetComponent<GirlButton>().ResetButtonProperty(type, 0.8f);
                Make(girl.transform, "button", typeof(SpriteRenderer));
                Make(girl.transform, "recognize_up_icon", typeof(SpriteRenderer));
                foreach (var p in new[] { "effect_perfect_root", "effect_great_root", "effect_good_root", "effect_tap_judge", "effect_tap_bishi", "effect_longnote", "attribute", "effect_heart", "effect_redstar", "effect_note" })
                    Make(girl.transform, p, typeof(ParticleSystem), typeof(MeshRenderer));
            }
            var ball = Make(t, "MirrorBall", typeof(SpriteRenderer), typeof(MirrorBallPlayButton));
            ball.transform.localPosition = new Vector3(0f, 3f, 0f);
            ball.GetComponent<MirrorBallPlayButton>().ResetButtonProperty(ButtonType.MirrorBall, 1.3f);
            Make(ball.transform, "Txt_MirrorBonus", typeof(UISprite), typeof(AnimatedAlpha), typeof(Animation), typeof(InGameAnimation), typeof(MirrorBonusText));
            // the opening's animator is on its own object, where its clips' events reach it
            var start = Make(t, "GameStart", typeof(Animator));
            var opening = start.AddComponent<StartAnimController>();
            GameTypes.SetValue(opening, "animator_", start.GetComponent<Animator>());
            Wiring.Fill(opening, start.transform, new List<Component>());
            foreach (ClearAnimationMode mode in Enum.GetValues(typeof(ClearAnimationMode))) Make(t, InGameUtility.GetClearAnimationKey(mode), typeof(Animator), typeof(ClearAnimController));
            Make(t, "GameOver", typeof(Animator), typeof(GameOverAnimController));
            // the end dialogs' coroutines, which an event's live exchanges for its own
            Make(t, "DialogCoroutine", typeof(DialogCoroutine));
            // the continue and pause dialog (a panel) and its parts, found by name
            var dialog = Make(t, "Dialog", typeof(UIPanel), typeof(InGameDialog)).transform;
            foreach (var part in new[] { typeof(Comment), typeof(Header), typeof(LeftButton), typeof(RightButton), typeof(CenterButton) }) Make(dialog, part.Name, part);
            // the store it opens once closed (purchaseDialog_) stands beside it
            dialog.Find("PurchaseDialog").SetParent(t, false);
            // the director wakes first, while the live's display is still shown (a display hides itself as it wakes)
            inGame.AddComponent<InGameDirector>();
            inGame.SetActive(true);
            return manager;
        }

        /// <summary>The girls' buttons, the mirror ball and the pause button of the live shown now (the pause's widget not hidden, as the tutorial hides it), which the live reads touches of by their place.</summary>
        public static IEnumerable<ButtonBase> Buttons()
        {
            return UnityEngine.Object.FindObjectsOfType<ButtonBase>().Where(b => b.gameObject.activeInHierarchy && (b is GirlButton || b is MirrorBallButtonBase || b is PauseButton && b.GetComponent<UIWidget>().enabled));
        }

        /// <summary>
        /// True when a note flying to the button is on it, as the player sees it: it has come as far from the launcher as
        /// the button is and has not left the button's radius.
        /// </summary>
        public static bool NoteOn(GirlButton button)
        {
            var launcher = UnityEngine.Object.FindObjectOfType<HeartLancher>().transform.position;
            var at = button.transform.position;
            return UnityEngine.Object.FindObjectsOfType<NoteFlontBase>().Any(n => n.gameObject.activeInHierarchy && n.TargetButton_ == button
                && InGameUtility.CalcDistanceSquared(n.transform.position, launcher) >= InGameUtility.CalcDistanceSquared(at, launcher)
                && InGameUtility.CalcDistanceSquared(n.transform.position, at) <= button.Radius_ * button.Radius_);
        }

        /// <summary>Presses the screen on the button, through the live's camera.</summary>
        public static void Press(ButtonBase button)
        {
            Input.mousePosition = UnityEngine.Object.FindObjectOfType<InGameManagerBase>().GameCamera_.WorldToScreenPoint(button.transform.position);
            EngineHost.PressScreen();
        }

        static Sprite Blank(string name)
        {
            var sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            sprite.name = name;
            return sprite;
        }

        /// <summary>What the live's and the music video's scenes hold alike: the opening's clip end events, and the taps' effects (kept from the first on).</summary>
        public static void Common()
        {
            EngineHost.ClipEndEvents["GameStart_Sequence_1"] = "CallBackSequence1";
            EngineHost.ClipEndEvents["GameStart_Sequence_2"] = "CallBackSequence2";
            EngineHost.ClipEndEvents["GameStart_Sequence_3"] = "CallBackSequence3";
            Make(null, "TapEffectLayerManager", typeof(Valdezo.TapEffect.TapEffectLayerManager));
        }

        /// <summary>An object of that name below parent with those components, the game's scripts wired as a scene would before they wake.</summary>
        static GameObject Make(Transform parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) if (t.Assembly == typeof(InGameManagerBase).Assembly) Wiring.Fill(go.AddComponent(t), go.transform, new List<Component>()); else go.AddComponent(t);
            go.SetActive(true);
            return go;
        }
    }
}
