using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Valdezo.EventScript;
using Valdezo.EventScript.Command;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion;
using Valdezo.Scene.Avatar.Episode;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Story and event scripts; a packed script file in the downloaded story folder read and run by the script engine; the story motions its characters load.</summary>
    public class ScriptTests
    {
        /// <summary>A command: its name (cmd_Kind_line), enable flag and delay, then its parameters.</summary>
        private static byte[] command(params string[] fields)
        {
            return GameServer.Files.Block("cmd", fields.Select(Encoding.UTF8.GetBytes));
        }

        /// <summary>Writes debug script 1 (one group of those commands) where the downloads put it, and runs it as the theater runs a script, through the game's one event manager, whose every frame executes it; the frames it took.</summary>
        private static int run(params byte[][] commands)
        {
            string file = Path.Combine(Application.persistentDataPath, "str/Debug/ScriptDebug_001.fast.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, GameServer.Files.Block("ScriptDebug", new[] { GameServer.Files.Block("ScriptDebug_001", commands) }));

            ScriptFile.StartDebug(1);
            bool ended = false;
            ScriptFile.SetEndAction(() => ended = true);
            EventManager2.Instance.EventStart();
            int frames = 0;
            Game.RunUntil(() => { frames++; return ended; }, 5);
            return frames;
        }

        [Fact]
        public void AScriptFileIsReadAndRunToItsEnd()
        {
            Screen.SignInWithMasterData();
            MessageName.messageName_ = string.Empty;
            int frames = run(command("cmd_MessageName_1", "1", "0", "Aoi"), command("cmd_WaitFrame_2", "1", "0", "0.5"), command("cmd_ScriptEnd_3", "1", "0"));
            Assert.Equal("Aoi", MessageName.messageName_);
            Assert.InRange(frames, 15, 30);
        }
    
        [Theory]
        [InlineData(false, "Aoi")]
        [InlineData(true, "")]
        public void CommandsBetweenSkipMarksDoNotRun(bool marked, string name)
        {
            Screen.SignInWithMasterData();
            MessageName.messageName_ = string.Empty;
            var commands = new List<byte[]> { command("cmd_MessageName_2", "1", "0", "Aoi"), command("cmd_ScriptEnd_4", "1", "0") };
            if (marked) {
                commands.Insert(0, command("cmd_SkipStart_1", "1", "0"));
                commands.Insert(2, command("cmd_SkipEnd_3", "1", "0"));
            }
            run(commands.ToArray());
            Assert.Equal(name, MessageName.messageName_);
        }

        /// <summary>A menu object's command that hides it (flag 0) or names no object it shows goes on to the script's end.</summary>
        [Theory]
        [InlineData("0", "1")]
        [InlineData("1", "2")]
        public void AMenuObjectCommandShowingNothingGoesOn(string flag, string type)
        {
            Screen.SignInWithMasterData();
            run(command("cmd_DisplayMenuObject_1", "1", "0", flag, type), command("cmd_ScriptEnd_2", "1", "0"));
        }

        /// <summary>The script's executor is ready when it tells of its setup's end, so the one told may run it at once.</summary>
        [Fact]
        public void TheExecutorIsReadyWhenItTellsOfItsSetupsEnd()
        {
            Screen.SignInWithMasterData();
            bool ready = false;
            ScriptExecuteBase.SetNotificationSetupEnd(() => ready = GameObject.Find("ScriptExecute").GetComponent<ScriptExecuteBase>().IsReady_);
            run(command("cmd_ScriptEnd_1", "1", "0"));
            Assert.True(ready);
        }

        /// <summary>The story plate's auto button (as its prefab places it) sends the shown line on by itself, with no tap on the plate's next.</summary>
        [Fact]
        public void TheMessagePlatesAutoSendsTheLineOnByItself()
        {
            var plate = Screen.Dialog<MessagePlate>();
            int sent = 0;
            try {
                plate.SetUp(() => sent++, null, null);
                plate.SetMessage(new MessageData("Aoi", "Hello."));
                Assert.True(ValdezoPlayer.Taps.Tap("AutoBtn", ValdezoPlayer.Taps.Targets()));
                Game.RunUntil(() => sent > 0, 5);
            } finally {
                Screen.Clear();
            }
        }

        /// <summary>
        /// A script's characters share one story motion loader, whose loads overlap when scripts are set up one on another:
        /// each load ends with the clip of its motion (from the story motion table and the motion's bundle), neither
        /// unloading the other's bundle nor adding to its clips.
        /// </summary>
        [Fact]
        public void OverlappingStoryMotionLoadsEachEndWithTheirClip()
        {
            Screen.SignInWithMasterData();
            var loader = new GameObject("ScriptCharacter").AddComponent<StroyMotionLoader>();
            var clips = new List<List<AnimationClip>>();
            IEnumerator load()
            {
                yield return loader.StartCoroutine(loader.LoadStoryMotion(1));
                clips.Add(loader.resutlAnimationClipList);
            }
            try {
                loader.StartCoroutine(load());
                loader.StartCoroutine(load());
                Game.RunUntil(() => clips.Count == 2);
            } finally {
                Object.Destroy(loader.gameObject);
            }
            Assert.All(clips, c => Assert.Equal("StoryMotion_001", Assert.Single(c).name));
        }
    }
}
