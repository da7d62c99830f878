using System.IO;
using System.Linq;
using System.Text;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory;
using Valdezo.Scene.InGame;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 5: the live's chart, judgement, score, combo, power and where the result goes.</summary>
    public class InGameTests
    {
        [Fact]
        public void ChartGivesEachNoteItsLaneAndLaunchTime()
        {
            Game.Start();
            if (FindData.GetMasterMusic(1001) == null) DataManager.MasterData.MasterMusic.Add(new MasterMusic { Music_id = 1001, Music_recouce_id = 901 });
            string path = MusicScoreUtility.GetMusicScoreFilePath(1001, 1);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string bms = "#TITLE demo\n#BPM 120\n#ArrivalSecond 1.0\n#WAV01 tap.wav\n#00116:01010101\n#00211:0100\n#00213:0001\n";
            File.WriteAllBytes(path, CryptUtility.EncryptSaveData(Encoding.UTF8.GetBytes(bms), "DSC_KEY_16_BYTES", "DSC_IV_16__BYTES"));

            var batches = NoteBatchInfomationListFactory.Instance_.CreateNoteBatchInfomationList(path);

            // one bar is 2 s at BPM 120; each note is launched its arrival second (1 s) before it reaches its button
            var notes = batches.SelectMany(b => b.infomationList_.Select(n => b.GetFloatStartTime().ToString("0.00") + " " + n.buttonType_));
            Assert.Equal(new[] { "-1.00 Girl1", "-0.50 Girl1", "0.00 Girl1", "0.50 Girl1", "1.00 Girl2", "2.00 GirlLeader" }, notes);
            Assert.Equal(1.0f, NoteBatchInfomationListFactory.Instance_.GetArrivalSecond());
        }

        [Theory]
        [InlineData(0f, NoteResultType.Perfect)]
        [InlineData(-0.049f, NoteResultType.Perfect)]
        [InlineData(0.05f, NoteResultType.Great)]
        [InlineData(0.133f, NoteResultType.Great)]
        [InlineData(-0.134f, NoteResultType.Good)]
        [InlineData(0.249f, NoteResultType.Good)]
        [InlineData(0.25f, NoteResultType.Bad)]
        [InlineData(0.333f, NoteResultType.Bad)]
        [InlineData(0.334f, NoteResultType.Miss)]
        [InlineData(-0.416f, NoteResultType.Miss)]
        [InlineData(0.417f, NoteResultType.None)]
        public void TapIsJudgedByHowFarItIsFromTheNote(float seconds, NoteResultType expected)
        {
            Assert.Equal(expected, NoteUtility.GetResult(seconds));
        }

        [Fact]
        public void MissBreaksTheComboAndPowerRunsOutWithoutGoingBelowZero()
        {
            var record = new InGameRecord(null);
            record.InitializeIPower(700);
            for (int i = 0; i < 3; i++) record.AddCombo(1);

            record.AddCombo(-1);
            record.AddIPower((int)InGameUtility.CalcBasePowerPoint(NoteResultType.Miss));
            Assert.Equal(new[] { 0, 3, 300 }, new[] { record.currentCombo_, record.maxCombo_, record.iPower_ });

            record.AddIPower((int)InGameUtility.CalcBasePowerPoint(NoteResultType.Miss));
            Assert.Equal(0, record.iPower_);
            Assert.Equal(0f, record.GetIPowerRate());
        }

        [Theory]
        [InlineData(InGameType.Play, StageResult.GameClear, true, GameManager.Displays.NewRecord)]
        [InlineData(InGameType.Play, StageResult.GameClear, false, GameManager.Displays.GameResult1)]
        [InlineData(InGameType.Play, StageResult.GameOver, true, GameManager.Displays.MusicSelectRotate)]
        [InlineData(InGameType.Play, StageResult.None, false, GameManager.Displays.None)]
        [InlineData(InGameType.Marathon, StageResult.GameRetire, false, GameManager.Displays.EventTop)]
        [InlineData(InGameType.Ghost, StageResult.GameClear, false, GameManager.Displays.EventGhostChallengeResult)]
        public void LiveEndGoesToTheScreenOfItsResult(InGameType type, StageResult result, bool isHighScore, GameManager.Displays expected)
        {
            Assert.Equal(expected, InGameUtility.GetTargetDisplay(type, result, isHighScore));
        }

        [Theory]
        [InlineData(50, 1.00)]
        [InlineData(51, 1.10)]
        [InlineData(800, 1.30)]
        [InlineData(801, 1.35)]
        public void LongComboRaisesTheScoreOfATap(int combo, double rate)
        {
            Assert.Equal((decimal)rate, InGameUtility.GetComboCorrectionRate(combo));
        }
    }
}
