using System.IO;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Xunit;

namespace Valdezo.Tests
{
    /// <summary>Job 3: the first download (timings "3" then "1") fills persistentDataPath and the master data; a later one fetches nothing new.</summary>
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

        private static void download(string timing)
        {
            Game.Call(done => Singleton<AssetDownloadManager>.Instance.Download(done, DownloadShow.Full, DownloadType.All, false, null, timing));
        }
    }
}
