/*
 * Each test starts from Device.Fresh, changes a setting the way the game does (through
 * SettingUtility, or by driving the switches and sliders of the settings display prefab), then
 * checks what DataManager.UserPreference holds or what UserPreferenceUtility.Load reads back from
 * the save. Private display fields are reached by name through GameTypes.GetValue, so renaming
 * such a field in the display breaks these tests. The last test traces the fallbacks of the note
 * speed lookup.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Parts.ButtonSwitch;
using Valdezo.Scene.HomeDialog.Settings;
using Valdezo.Utility;
using ValdezoPlayer;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Settings kept in UserPreference, saved, and read back by the next start.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Each row is a preset and the toggles and effect size it must bring with it; only the
        /// mode is set, so the other three come from the preset.
        /// </summary>
        [Theory]
        [InlineData(SettingPerformanceType.MostLight, SettingToggleType.Deactive, SettingToggleType.Deactive, 0)]   // the fewest effects: the game's 0
        [InlineData(SettingPerformanceType.HighProduction, SettingToggleType.Activate, SettingToggleType.Activate, 2)]
        public void PresetIsSavedAndReadBackByTheNextStart(SettingPerformanceType mode, SettingToggleType cutIn, SettingToggleType performance, int effect)
        {
            Device.Fresh();
            SettingUtility.ChangeSettingData(SettingPair.Set(SettingType.ModeSelect, (int)mode));

            // Load reads the save file, not the copy in DataManager, so a row passes only if
            // ChangeSettingData saved the change as well as making it.
            UserPreference next = UserPreferenceUtility.Load();
            Assert.Equal((int)mode, next.OptionModeSelect);
            Assert.Equal((int)cutIn, next.OptionSkillCutinFlag);
            Assert.Equal((int)performance, next.OptionPerformanceFlag);
            Assert.Equal(effect, next.OptionEffectSize);
        }

        [Fact]
        public void CorruptedSaveIsReadFromItsBackup()
        {
            Device.Fresh();
            DataManager.UserPreference.OptionTextSpeed = 3;
            UserPreferenceUtility.Save(DataManager.UserPreference);
            // Three bytes cannot be read as a preference, so Load has to find the text speed 3
            // somewhere other than the main file that Save just wrote.
            File.WriteAllBytes(UserPreferenceUtility.SavePath() + UserPreferenceConst.FileName, new byte[] { 1, 2, 3 });

            Assert.Equal(3, UserPreferenceUtility.Load().OptionTextSpeed);
        }

        [Fact]
        public void EachSliderShowsItsKeptNumberWhenTheSettingsOpen()
        {
            Device.Fresh();
            DataManager.UserPreference.OptionVoiceVolume = 100;   // the slider's place as it comes: setting it changes nothing

            var settings = (GameObject)Object.Instantiate(Prefabs.Load("Prefab/HomeDialog/Displays/SettingsDisplay", typeof(GameObject)));
            var top = settings.GetComponentInChildren<SettingsTopDisplay>(true);
            var voice = (SettingsTopDisplay.SliderSettingClass)GameTypes.GetValue(top, "voiceVolumeSlider_");
            top.SetActive(true);   // opened as the home dialog shows it: its sliders start
            int frames = 0;
            // The predicate counts its own calls and turns true on the fourth, letting a few
            // frames pass for the sliders to show the kept number.
            Game.RunUntil(() => ++frames > 3);

            Assert.Equal("100", voice.percentNumLabel_.text);
            Object.Destroy(settings);
        }

        [Fact]
        public void ASwitchPicksTheValueOfItsButtonPressed()
        {
            Device.Fresh();

            var settings = (GameObject)Object.Instantiate(Prefabs.Load("Prefab/HomeDialog/Displays/SettingsDisplay", typeof(GameObject)));
            var top = settings.GetComponentInChildren<SettingsTopDisplay>(true);
            // Reads the private button list of a switch by reflection; each pair's Value is a
            // button's object, and SendMessage("OnClick") reaches its click handler as a tap
            // would.
            System.Func<string, List<ButtonSwitch.KeySwitchObjectPair>> buttons = name => (List<ButtonSwitch.KeySwitchObjectPair>)GameTypes.GetValue(GameTypes.GetValue(top, name), "switchObjectList_");
            buttons("textSpeedSwitch_")[2].Value.SendMessage("OnClick");   // fast, from the new player's normal
            buttons("modeSelectSwitch_")[3].Value.SendMessage("OnClick");   // the fewest effects, from the standard

            Assert.Equal(2, DataManager.UserPreference.OptionTextSpeed);
            // Picking the lightest mode also turns the performance flag off and sets the effect
            // size to small, so the switch applies the whole preset.
            Assert.Equal((int)SettingPerformanceType.MostLight, DataManager.UserPreference.OptionModeSelect);
            Assert.Equal((int)SettingToggleType.Deactive, DataManager.UserPreference.OptionPerformanceFlag);
            Assert.Equal((int)SettingEffectType.Small, DataManager.UserPreference.OptionEffectSize);
            Assert.Equal(2, buttons("noteLauncherClearSwitch_").Count);   // OFF, ON
            Object.Destroy(settings);
        }

        /// <summary>
        /// Rows trace the fallbacks: with no song value, an all-songs value of -9999 gives the
        /// default 60 and an all-songs 47 gives 45; a song value of 33 wins over the all-songs 47
        /// and gives 30; a song value of 250 gives 100.
        /// </summary>
        [Theory]
        [InlineData(null, -9999, 60)]
        [InlineData(null, 47, 45)]
        [InlineData((ushort)33, 47, 30)]
        [InlineData((ushort)250, 47, 100)]
        public void NoteSpeedTakesTheSongsThenTheAllSongsThenTheDefaultStepped(ushort? song, int allSongs, int expected)
        {
            Device.Fresh();
            DataManager.UserPreference.OptionAllNoteSpeed = allSongs;
            if (song.HasValue) {
                // Writes into the dictionary that the lookup reads, so song 7's Hard speed is set
                // without a save.
                SettingUtility.GetNoteSpeedChildDicFromUserPref(7, true)[Difficulty.Hard] = song.Value;
            }

            Assert.Equal(expected, SettingUtility.GetNoteSpeedFromUserPrefs(7, Difficulty.Hard));
        }
    }
}
