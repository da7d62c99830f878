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

        public static InGamePlayManager Play(string chart, GameState until, params (float sec, ButtonType button, TouchPhase phase)[] taps) { return Play(chart, until, null, taps); }

        /// <summary>The same, with what the player does before each frame (its typed lines).</summary>
        public static InGamePlayManager Play(string chart, GameState until, Action eachFrame, params (float sec, ButtonType button, TouchPhase phase)[] taps)
        {
            Game.SignIn();
            ScreenHelpers.SettledGameManager();
            SetUpLive(chart);
            var prefabs = EngineHost.ResourceLoader;
            EngineHost.ResourceLoader = (path, type) => NotePrefab(path) ?? prefabs(path, type);
            var manager = BuildScene();
            manager.Taps.AddRange(taps);
            for (int frame = 0; manager.GameStateCurrent_ != until && frame < 60 * 30; frame++)
            {
                eachFrame?.Invoke();
                EngineHost.Step(1f / 60);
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

        static TappedPlayManager BuildScene()
        {
            return (TappedPlayManager)ValdezoPlayer.InGameScene.Build(typeof(TappedPlayManager), typeof(NoteTestPlayManager));   // notes at the chart's own speed
        }
    }
}
