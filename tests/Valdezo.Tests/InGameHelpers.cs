using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using SoundDictionary;
using Valdezo.Data;
using Valdezo.Game.NoteData;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.InGame;
using Valdezo.Utility;

namespace Valdezo.Tests
{
    /// <summary>
    /// A live as the in-game scene plays it: its objects (blank art, named as InGamePlayManager looks them up), the prepare
    /// data of music 1001 with a deck of three girls, a chart, and the player's taps put in through InputManager.
    /// </summary>
    public static class InGameHelpers
    {
        /// <summary>The play manager with the player's taps, put in as the touches of the frame they fall in, after the frame's notes are cleared.</summary>
        public class TappedPlayManager : InGamePlayManager
        {
            public readonly List<(float sec, ButtonType button, TouchPhase phase)> Taps = new List<(float, ButtonType, TouchPhase)>();

            protected override OneFrameTotalData ReflectOneFrameData()
            {
                foreach (var tap in Taps.FindAll(t => t.sec <= GetInGameSec()))
                {
                    var button = ButtonManager_.GetButton(tap.button);
                    InputManager_.ExecTouch((int)tap.button, tap.phase, GameCamera_.WorldToScreenPoint(button.CachedTransform_.position));
                    Taps.Remove(tap);
                }
                return base.ReflectOneFrameData();
            }
        }

        /// <summary>Plays the chart (BMS lines) with the taps (chart second, button, phase) until the result is sent, or until the state given; gives the manager.</summary>
        public static InGamePlayManager Play(string chart, params (float sec, ButtonType button, TouchPhase phase)[] taps) { return Play(chart, GameState.Finish, taps); }

        public static InGamePlayManager Play(string chart, GameState until, params (float sec, ButtonType button, TouchPhase phase)[] taps)
        {
            Game.SignIn();
            ScreenHelpers.SettledGameManager();
            SetUpLive(chart);
            var prefabs = EngineHost.ResourceLoader;
            EngineHost.ResourceLoader = (path, type) => NotePrefab(path) ?? prefabs(path, type);
            var manager = BuildScene();
            var start = manager.GetComponentInChildren<StartAnimController>();
            manager.Taps.AddRange(taps);
            for (int frame = 0; manager.GameStateCurrent_ != until && frame < 60 * 30; frame++)
            {
                var state = manager.GameStateCurrent_;
                EngineHost.Step(1f / 60);
                // the animation events at the ends of the opening's clips and of the clear animation
                if (state == GameState.OPFirstAnimStart && start != null)
                {
                    start.CallBackSequence1();
                    start.CallBackSequence2();
                    start.CallBackSequence3();
                }
                if (state == GameState.GameClearAnimStart && frame % 30 == 0) manager.StartCoroutine(manager.OnGameEnd(StageResult.GameClear));
            }
            if (until == GameState.Finish) Game.RunUntil(() => DataManager.ResponseStageClose != null);   // the result sent
            // leaving the scene, as the next screen's load does: the live is dropped and the common UI it hid comes back
            UnityEngine.Object.Destroy(manager.gameObject);
            CommonUIManager.Instance_.gameObject.SetActive(true);
            EngineHost.Step(1f / 60);
            return manager;
        }

        static void SetUpLive(string chart)
        {
            var md = DataManager.MasterData;
            if (FindData.GetMasterMusic(1001) == null)
            {
                md.MasterMusic.Add(new MasterMusic { Music_id = 1001, Music_recouce_id = 901, Category = 1, Type = 1 });
                md.MasterMusicProfile.Add(new MasterMusicProfile { Music_id = 1001, Name = "test" });
                md.MasterStage.Add(new MasterStage { Music_id = 1001, Difficulty = 1, Score_target_c = 100, Score_target_b = 200, Score_target_a = 300, Score_target_s = 400, Score_target_ss = 500, Combo_target_c = 3, Combo_target_b = 6, Combo_target_a = 9, Combo_target_s = 12, Mirror_combo_count = 4 });
            }
            var pd = DataManager.PlayerData;
            var avatar = new PlayerAvatarInfo();
            avatar.AvatarInfo = new AvatarInfo(null) { PlayerAvatarId = "pa1" };
            avatar.MasterAvatar = new MasterAvatar { Avatar_id = 1 };
            avatar.MasterAvatarLevel = new MasterAvatarLevel { Avatar_friendly_rank = 1 };
            avatar.PlayerCharacterInfo = new PlayerCharacterInfo() { MasterCharacter = new MasterCharacter() };
            pd.AvatarList = new List<PlayerAvatarInfo> { avatar };
            pd.CardList = new List<PlayerCardInfo>();
            var deck = new DeckInfo(null) { PlayerCardIdList = new List<string>() };
            int[] categories = { 1, 2, 1 };   // leader, Girl1, Girl2
            for (int i = 0; i < 3; i++)
            {
                var card = new PlayerCardInfo();
                card.CardInfo = new CardInfo(null) { PlayerCardId = "pc" + i, CardId = 100 + i, Attack = 1000, StageLp = 500, Level = 1 };
                card.MasterCard = new MasterCard { Card_id = 100 + i, Category = categories[i], Friendly_max = 100, Evolve_level = 1 };
                card.MasterCardSkill = new MasterCardSkill();
                pd.CardList.Add(card);
                if (!md.MasterCard.Exists(c => c.Card_id == 100 + i)) md.MasterCard.Add(card.MasterCard);
                deck.PlayerCardIdList.Add(card.CardInfo.PlayerCardId);
            }
            var prepare = DataManager.InGamePrepareData;
            prepare.MusicId_ = 1001; prepare.Difficulty_ = 1; prepare.PlayType_ = PlayType.Normal;
            prepare.InGameType_ = InGameType.Play; prepare.GameType_ = GameType.NormalPlay;
            prepare.DeckInfo_ = deck; prepare.PlayerAvatarId_ = "pa1";
            DataManager.UserPreference.OptionEffectSize = 1;

            string path = MusicScoreUtility.GetMusicScoreFilePath(1001, 1);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, CryptUtility.EncryptSaveData(Encoding.UTF8.GetBytes(chart), "DSC_KEY_16_BYTES", "DSC_IV_16__BYTES"));
            NoteDataFileManager.SelectedString = path;
            // the music (cue "bgm_test", 6 s) in the cue sheet where the sound manager looks for it
            var sounds = SoundResourceDictionary.Instance_;
            string sheet = sounds.SoundResourcePath + sounds.GetCueSheetOnCueName("bgm_test") + ".acb";
            Directory.CreateDirectory(Path.GetDirectoryName(sheet));
            File.WriteAllText(sheet, "bgm_test\t6000\n");
        }

        /// <summary>The note and wave prefabs: a sprite with the note's script.</summary>
        static UnityEngine.Object NotePrefab(string path)
        {
            bool test = path.Contains("/Test/");
            Type component = null;
            switch (Path.GetFileName(path))
            {
            case "NoteNormal": component = test ? typeof(NoteTestPlayNormal) : typeof(NoteNormal); break;
            case "NoteLong": component = test ? typeof(NoteTestPlayLong) : typeof(NoteLong); break;
            case "NoteAfterNormal": component = typeof(NoteAfterNormal); break;
            case "NoteMesh": component = typeof(NoteMesh); break;
            case "Wave_Front": component = typeof(WaveFlont); break;
            case "Wave_Back": component = typeof(WaveBack); break;
            }
            if (component == null) return null;
            var prefab = EngineHost.NewPrefab(Path.GetFileName(path));
            prefab.AddComponent<SpriteRenderer>();
            prefab.AddComponent(component);
            return prefab;
        }

        static GameObject Make(Transform parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            // the game's scripts get their serialized references wired as a scene would
            foreach (var t in components) if (t.Assembly == typeof(InGameManagerBase).Assembly) ValdezoPlayer.Wiring.Fill(go.AddComponent(t), go.transform, new List<Component>()); else go.AddComponent(t);
            return go;
        }

        static TappedPlayManager BuildScene()
        {
            var inGame = Make(null, "InGame");
            inGame.SetActive(false);
            var manager = inGame.AddComponent<TappedPlayManager>();
            inGame.AddComponent<NoteTestPlayManager>();   // notes at the chart's own speed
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
            var add = Make(score, "AddScore", typeof(Animator), typeof(AddScore)).transform;
            foreach (var n in new[] { "Normal", "ScoreUp", "MirrorBonus" }) Make(add, n, typeof(UILabel));
            foreach (var r in new[] { "RankC", "RankB", "RankA", "RankS", "RankSS" })
                Make(Make(score, r, typeof(ScoreRankObject)).transform, "Score_rank_arrival", typeof(UIWidget), typeof(Animator), typeof(InGameAnimator));
            Make(Make(play, "IPower", typeof(UISlider), typeof(Animator), typeof(InGameAnimator), typeof(IPower)).transform, "FlontGauge", typeof(UISprite));
            Make(Make(t, "Launcher", typeof(HeartLancher)).transform, "Heart", typeof(SpriteRenderer));
            foreach (var (type, x) in new[] { (ButtonType.Girl1, -4f), (ButtonType.Girl2, -2.5f), (ButtonType.GirlLeader, 2.5f), (ButtonType.GirlGuest, 4f) })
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
            Make(t, "GameStart", typeof(StartAnimController));
            foreach (ClearAnimationMode mode in Enum.GetValues(typeof(ClearAnimationMode))) Make(t, InGameUtility.GetClearAnimationKey(mode), typeof(ClearAnimController));
            Make(t, "GameOver", typeof(Animator), typeof(GameOverAnimController));
            inGame.SetActive(true);
            inGame.AddComponent<InGameDirector>();
            foreach (var key in new[] { "Heart_launcher_wave1", "Heart_launcher_wave2" })
                manager.SpriteAtlasDic_[key] = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
            return manager;
        }
    }
}
