using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Title;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>The first download (timings "3" then "1") fills persistentDataPath and the master data; a later one fetches nothing new; after the cache is cleared the next start downloads again.</summary>
    public class DownloadTests
    {
        [Fact]
        public void FirstDownloadFetchesListsAndFilesAndALaterOneNothingNew()
        {
            Device.NewPlayer();
            download("3");
            Assert.NotEmpty(DataManager.MasterData.MasterCard);
            download("1");
            string[] files = Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories)
                .Where(f => f.Contains("/ast/") || f.Contains("/snd/") || f.Contains("/mst/")).ToArray();
            Assert.Contains(files, f => f.EndsWith("/ast/Android/opening.usm"));
            Assert.Contains(files, f => f.Contains("/snd/"));
            var written = files.Select(File.GetLastWriteTimeUtc).ToArray();

            download("1");
            Assert.Equal(written, files.Select(File.GetLastWriteTimeUtc).ToArray());
        }

        [Fact]
        public void FileMissingOnTheDeviceIsFetchedAgainThoughItsHashIsUnchanged()
        {
            Device.NewPlayer();
            download("3");
            download("1");
            string file = Application.persistentDataPath + "/ast/Android/bgm.acb";
            File.Delete(file);

            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.Asset, false, null, "bgm.acb"));
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void AMasterFileTheStoredListLacksIsFetchedAndParsed()
        {
            Device.NewPlayer();
            download("3");
            // the list stored before the server added STM, the songs' master file
            DataManager.DownloadList.MasterDataHash.RemoveAll(m => m.FileName == "STM");
            File.Delete(Application.persistentDataPath + "/mst/STM");
            DataManager.MasterData.MasterMusic.Clear();

            download("1");
            Assert.NotEmpty(DataManager.MasterData.MasterMusic);
        }

        /// <summary>
        /// The first download of a player past the tutorial on a device holding no list (as after the cache is cleared): the server's
        /// hashes stay as its lists gave them while the device's own list starts empty, so the next download fetches none of the
        /// charts and scripts it fetched again.
        /// </summary>
        [Fact]
        public void AFirstDownloadKeepsTheServersHashesSoTheNextFetchesNoneOfItsFilesAgain()
        {
            Device.NewPlayer();
            DataManager.UserPreference.TutorialClearFlag = true;
            bool done = false;
            Singleton<AssetDownloadManager>.Instance.Download(() => done = true, DownloadShow.Full, DownloadType.All, false, null, "3");
            Game.RunUntil(() => DataManager.DownloadList.MasterDataHash.Count > 0);   // the device's own list made
            Assert.DoesNotContain(DataManager.MasterDataHash, m => m.Hash == string.Empty);
            Game.RunUntil(() => done);
            string[] files = Directory.GetFiles(Application.persistentDataPath, "*", SearchOption.AllDirectories)
                .Where(f => f.Contains("/snd/") || f.Contains("/str/")).ToArray();
            Assert.Contains(files, f => f.Contains("/snd/"));
            var written = files.Select(File.GetLastWriteTimeUtc).ToArray();

            download("1");
            Assert.Equal(written, files.Select(File.GetLastWriteTimeUtc).ToArray());
        }

        [Fact]
        public void ClearingTheCacheAsksTheNextStartForTheFirstDownloadAgain()
        {
            Device.NewPlayer();
            download("3");
            Device.Scene();
            var dialog = DialogsManager.CreateDialog<ClearCacheConfirmation>(ClearCacheConfirmation.PREFAB_PATH);
            dialog.OpenDialog(null, null, true);
            Game.RunUntil(() => dialog.State_ == DialogState.Show);
            dialog.OnClickYes();
            Assert.Equal(new[] { "BootScene" }, Device.RunUntilRestart());

            Assert.False(Directory.Exists(Application.persistentDataPath + "/mst"));
            // what the new start's PreTitle reads to offer its start button and run the first download again
            Assert.True(UserPreferenceUtility.Load().ReDownloadFlag);
        }

        private static void download(string timing)
        {
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.All, false, null, timing));
        }
    }
}
