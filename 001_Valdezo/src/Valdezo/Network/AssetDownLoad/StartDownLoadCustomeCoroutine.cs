/*
 * Runs one download pass as a Unity yield instruction. executeStartDownLoad first fetches the
 * download lists, for every type or only the requested one, and each hash parser reports the files
 * it picks back through AddToManageDictionaries. It then seeds any empty stored lists, builds the
 * static past and now lookup dictionaries, and hands the queued DlHash entries and their types to
 * a LoopDownLoadCustumeCoroutine. The six static dictionaries are shared by every instance and are
 * cleared only when a DownloadType.All run fetches its lists. keepWaiting stays true until a fully
 * successful pass sets isDone_; any failure instead sets needErrorRetry_ and may raise one network
 * error dialog.
 */
#define SYSLOG_ERROR

using Valdezo;
using Valdezo.Data;
using Valdezo.Network.AssetDownLoad;
using Valdezo.Network.AssetDownLoad.HashParser;
using Valdezo.Parts;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.FirstDownload;
using Valdezo.Utility;
using MsgPack;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Valdezo.Network.AssetDownLoad
{

	/// <summary>
	/// Yielding this object only waits; some caller must also run executeStartDownLoad, because
	/// only that method ever sets isDone_.
	/// </summary>
	public class StartDownLoadCustomeCoroutine : CustomYieldInstruction
	{
		public AssetDownloadManager assetDownLoadManager_;
		/// <summary>
		/// Keyed by file name; holds every file queued for this pass. AddToManageDictionaries fills
		/// it together with downloadFileDic_, under the same key.
		/// </summary>
		private Dictionary<string, DlHash> downloadDlHashDictionary_ = new Dictionary<string, DlHash>();
		/// <summary>
		/// Maps each queued file name to the download type it was queued under; its values are
		/// handed to the loop coroutine as a list.
		/// </summary>
		private Dictionary<string, DownloadType> downloadFileDic_ = new Dictionary<string, DownloadType>();
		/// <summary>
		/// One list coroutine per type fetched; assigned only when the lists are actually
		/// downloaded.
		/// </summary>
		private DlListDownLoadCustomeCoroutine[] dlListCoroutineCollection_;
		/// <summary>
		/// The three parsers are created on first use and then reused on later parses by this
		/// instance.
		/// </summary>
		private AssetHashParser assetHashParser_;
		private ScoreHashParser scoreHashParser_;
		private StoryHashParser storyHashParser_;
		/// <summary>
		/// Remembers the list coroutine that failed, so its downloadError_ can be shown instead of
		/// the generic error.
		/// </summary>
		private BaseDownLoadCustomeCoroutine errorCoroutine_;
		public Action finishAction_ { get; set; }
		public DownloadType downloadType_ { get; private set; }
		public DownloadShow downloadShow_ { get; private set; }
		/// <summary>
		/// Set to true after any failure and also passed on to the loop coroutine.
		/// </summary>
		public bool needErrorRetry_ { get; set; }
		public string[] downloadTiming_ { get; set; }
		public bool isSuccess_ { get; private set; }
		public string targetDevice_ { get; private set; }
		public bool isUpdatedMaster_ { get; set; }
		public bool isUpdatedCPK_ { get; set; }

		/// <summary>
		/// The past dictionaries are built from the stored DataManager.DownloadList data and the
		/// now dictionaries from DataManager's current data, all keyed by file name.
		/// </summary>
		public static Dictionary<string, DlHash> pastAssetDictionary_ { get; set; }
		public static Dictionary<string, DlHash> pastMusicDictionary_ { get; set; }
		public static Dictionary<string, DlHash> pastStoryDictionary_ { get; set; }
		public static Dictionary<string, DlHash> nowAssetDictionary_ { get; set; }
		public static Dictionary<string, DlHash> nowMusicDictionary_ { get; set; }
		public static Dictionary<string, DlHash> nowStoryDictionary_ { get; set; }

		public DownloadGage downloadGageExtra { get; set; }
		// 最初のDLシーン用
		public FirstDownloadSceneDisplay firstDownloadDisplay_ { get; set; }

		public StartDownLoadCustomeCoroutine(Action finishAction, DownloadType downloadType, DownloadShow downloadShow, string[] downloadTiming, string targetDevice, AssetDownloadManager assetDownLoadManager)
		{
			this.finishAction_ = finishAction;
			this.downloadType_ = downloadType;
			this.downloadShow_ = downloadShow;
			// ToArray stores a new array, so later edits to the caller's array do not change this
			// run's timings.
			this.downloadTiming_ = downloadTiming.ToArray<string>();
			this.targetDevice_ = targetDevice;
			this.assetDownLoadManager_ = assetDownLoadManager;
		}

		public override bool keepWaiting
		{
			// Becomes false only at the end of a successful executeStartDownLoad; after a failure
			// isDone_ stays false.
			get { return !this.isDone_; }
		}

		private LoopDownLoadCustumeCoroutine currentLoopDLCoroutine_;
		public bool isDone_;

		/// <summary>
		/// Before the loop coroutine exists, only the mode is switched to Full, and that mode is
		/// then passed to the loop coroutine once it is created.
		/// </summary>
		public void ShowDownloadPrefab(int panelDepth = 1)
		{
			if (this.currentLoopDLCoroutine_ != null)
			{
				this.currentLoopDLCoroutine_.ShowDownloadPrefab(panelDepth);
			}
			this.downloadShow_ = DownloadShow.Full;
		}

		public void DestroyPrefabs()
		{
			if (this.currentLoopDLCoroutine_ != null)
			{
				this.currentLoopDLCoroutine_.DestoryPrefabs();
			}
			this.currentLoopDLCoroutine_ = null;
		}

		/// <summary>
		/// Drops the prefabs, the callback, the manager and the UI references so this instance
		/// holds nothing after teardown.
		/// </summary>
		public void OnDestructor()
		{
			this.DestroyPrefabs();
			this.finishAction_ = null;
			this.assetDownLoadManager_ = null;
			this.downloadGageExtra = null;
			this.firstDownloadDisplay_ = null;
		}

		public IEnumerator executeStartDownLoad()
		{
			// Set before anything else so the failure branch below can tell whether some other
			// code has already marked the status Error.
			AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Downloading;
			yield return this.dlAndCheckDownloadTargetFile();

			if (this.isSuccess_ == false)
			{
				// The dialog is skipped if a network dialog is already showing or the status is
				// already Error, so one failure raises at most one dialog here.
				if (NetworkException.IsShowDialog() == false && AssetDownloadManager.assetDownloadStatus_ != AssetDownloadStatus.Error)
				{
					// A failed list coroutine's own error is preferred; otherwise the generic
					// error is shown.
					if (this.errorCoroutine_ != null && this.errorCoroutine_.downloadError_ != null)
					{
						NetworkException.Dialog(this.errorCoroutine_.downloadError_, this.assetDownLoadManager_.RetryDelegate(), false);
						AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
					}
					else
					{
						NetworkException.Dialog(new NetworkException.Valdezo_Specific_Error(), this.assetDownLoadManager_.RetryDelegate(), false);
						AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
					}
				}
				this.needErrorRetry_ = true;	
				this.assetDownLoadManager_ = null;
				yield break;
			}

			// Seeding must come before createStaticDictionarys, because the past dictionaries and
			// the master lookup passed below are built from the stored lists that this call fills.
			this.initLocalDownloadHashList();
			this.createStaticDictionarys();

			// Flattens both dictionaries into lists for the loop coroutine.
			var downloadDlHashList = new List<DlHash>(this.downloadDlHashDictionary_.Count);
			var assetTypeList = new List<DownloadType>(this.downloadFileDic_.Count);
			foreach (var value in this.downloadDlHashDictionary_)
			{
				downloadDlHashList.Add(value.Value);
			}
			foreach (var value in this.downloadFileDic_)
			{
				assetTypeList.Add(value.Value);
			}

			var loopDlCoroutine = new LoopDownLoadCustumeCoroutine(this.assetDownLoadManager_, downloadDlHashList, this.downloadType_, this.downloadShow_, this.downloadTiming_, this.needErrorRetry_, assetTypeList, this.finishAction_, StartDownLoadCustomeCoroutine.pastAssetDictionary_, StartDownLoadCustomeCoroutine.pastMusicDictionary_, StartDownLoadCustomeCoroutine.pastStoryDictionary_,
				DataManager.DownloadList.MasterDataHash.ToDictionary(x => x.FileName, x => x));
			this.currentLoopDLCoroutine_ = loopDlCoroutine;
			loopDlCoroutine.isUpdatedCPK_ = this.isUpdatedCPK_;
			loopDlCoroutine.isUpdatedMaster_ = this.isUpdatedMaster_;
			// The extra gauge and the first-download display are copied only when the loop
			// coroutine has none of its own.
			if (loopDlCoroutine.downloadGageExtra == null && this.downloadGageExtra != null)
			{
				loopDlCoroutine.downloadGageExtra = this.downloadGageExtra;
			}
			if (loopDlCoroutine.FirstDownLoadSceneDisplay_ == null && this.firstDownloadDisplay_ != null)
			{
				loopDlCoroutine.FirstDownLoadSceneDisplay_ = this.firstDownloadDisplay_;
			}

			yield return loopDlCoroutine.ExecuteDownLoadOne();

			// A failure counts only when the loop coroutine finished and reported no success; in
			// that case isDone_ is left false.
			if (loopDlCoroutine.isDone_ && loopDlCoroutine.isSuccess_ == false)
			{
				this.needErrorRetry_ = true;
				this.assetDownLoadManager_ = null;

				yield break;
			}

			this.isDone_ = true;
			// Runs before the manager reference is cleared, so the manager is told the pass
			// finished.
			this.assetDownLoadManager_.OnFinishDownload();
			this.assetDownLoadManager_ = null;
			this.firstDownloadDisplay_ = null;
			this.currentLoopDLCoroutine_ = null;
			this.downloadGageExtra = null;
		}

		private IEnumerator dlAndCheckDownloadTargetFile()
		{
			// Example: for an optional timing, once IsCalledDownloadAssetDlHash_ is true,
			// isDonwloadDlList is false and no lists are fetched; the else-if chain further down
			// re-parses the lists already loaded.
			bool isOptionalDl = AssetDownLoadUtility.IsOptionalDownload(this.downloadTiming_);
			bool isDonwloadDlList = (isOptionalDl == false || DlListDownLoadCustomeCoroutine.IsCalledDownloadAssetDlHash_ == false);

			if (isDonwloadDlList == true)
			{
				CommonUIManager.Instance_.Spinner_.Active();

				// A full run resets the already-detected collection and empties the static
				// dictionaries, then fetches five lists in the order Master, Banner, Music, Story,
				// Asset.
				if (this.downloadType_ == DownloadType.All)
				{
					BaseDownLoadCustomeCoroutine.ClearAlreadyDetectCollection();
					this.clearStaticDictionarys();

					this.dlListCoroutineCollection_ = new DlListDownLoadCustomeCoroutine[] {
						new DlListDownLoadCustomeCoroutine(DownloadType.Master, string.Empty, this.assetDownLoadManager_.appleCheckFlag_, true),
						new DlListDownLoadCustomeCoroutine(DownloadType.Banner, string.Empty, this.assetDownLoadManager_.appleCheckFlag_, true),
						new DlListDownLoadCustomeCoroutine(DownloadType.Music , string.Empty, this.assetDownLoadManager_.appleCheckFlag_, true),
						new DlListDownLoadCustomeCoroutine(DownloadType.Story, string.Empty, this.assetDownLoadManager_.appleCheckFlag_, true),
						new DlListDownLoadCustomeCoroutine(DownloadType.Asset, string.Empty, this.assetDownLoadManager_.appleCheckFlag_, true),
				};
				}
				else
				{
					this.dlListCoroutineCollection_ = new DlListDownLoadCustomeCoroutine[] {
						new DlListDownLoadCustomeCoroutine(this.downloadType_, string.Empty, this.assetDownLoadManager_.appleCheckFlag_, true),
				};
				}

				foreach (var coroutine in this.dlListCoroutineCollection_)
				{
					// Each list is fetched on the manager's coroutine runner and fully awaited
					// before the next one starts.
					yield return this.assetDownLoadManager_.StartCoroutine(coroutine.executeDownLoadDlList());
					// Stops at the first failed list, so later lists are not fetched and nothing
					// is parsed.
					if (coroutine.isDone_ && coroutine.isSuccess_ == false)
					{
						Dbg.Error("dlList DL error: " + coroutine.downloadError_, null);
						this.isSuccess_ = false;
						this.errorCoroutine_ = coroutine;
						yield break;
					}
				}

				// Parsing begins only after every list has succeeded; each parser receives this
				// object and queues files through AddToManageDictionaries.
				foreach (var coroutine in this.dlListCoroutineCollection_)
				{
					if (coroutine.currentAssetType_ == DownloadType.Master)
					{
						this.parseMasterHash();
					}
					else if (coroutine.currentAssetType_ == DownloadType.Asset)
					{
						if (this.assetHashParser_ == null)
						{
							this.assetHashParser_ = new AssetHashParser();
						}
						this.assetHashParser_.ParseDlList(this);
					}
					else if (coroutine.currentAssetType_ == DownloadType.Music)
					{
						if (this.scoreHashParser_ == null)
						{
							this.scoreHashParser_ = new ScoreHashParser();
						}
						this.scoreHashParser_.ParseDlList(this);
					}
					else if (coroutine.currentAssetType_ == DownloadType.Story)
					{
						if (this.storyHashParser_ == null)
						{
							this.storyHashParser_ = new StoryHashParser();
						}
						this.storyHashParser_.ParseDlList(this);
					}
					else if (coroutine.currentAssetType_ == DownloadType.Banner)
					{
						AssetDownLoadUtility.CheckBannerImage(this);
					}
				}

				CommonUIManager.Instance_.Spinner_.Deactive();
			}
			else if (this.downloadType_ == DownloadType.Master)
			{
				this.parseMasterHash();
			}
			else if (this.downloadType_ == DownloadType.Asset)
			{
				if (this.assetHashParser_ == null)
				{
					this.assetHashParser_ = new AssetHashParser();
				}
				this.assetHashParser_.ParseDlList(this);
			}
			else if (this.downloadType_ == DownloadType.Music)
			{
				if (this.scoreHashParser_ == null)
				{
					this.scoreHashParser_ = new ScoreHashParser();
				}
				this.scoreHashParser_.ParseDlList(this);
			}
			else if (this.downloadType_ == DownloadType.Story)
			{
				if (this.storyHashParser_ == null)
				{
					this.storyHashParser_ = new StoryHashParser();
				}
				this.storyHashParser_.ParseDlList(this);
			}
			else if (this.downloadType_ == DownloadType.Banner) {
				AssetDownLoadUtility.CheckBannerImage(this);
			}

			// Both paths reach this point on success, including the path where nothing was
			// fetched.
			this.isSuccess_ = true;
		}

		private void clearStaticDictionarys()
		{
			if (StartDownLoadCustomeCoroutine.pastAssetDictionary_ != null)
			{
				StartDownLoadCustomeCoroutine.pastAssetDictionary_.Clear();
			}
			if (StartDownLoadCustomeCoroutine.pastMusicDictionary_ != null)
			{
				StartDownLoadCustomeCoroutine.pastMusicDictionary_.Clear();
			}
			if (StartDownLoadCustomeCoroutine.pastStoryDictionary_ != null)
			{
				StartDownLoadCustomeCoroutine.pastStoryDictionary_.Clear();
			}
			if (StartDownLoadCustomeCoroutine.nowAssetDictionary_ != null)
			{
				StartDownLoadCustomeCoroutine.nowAssetDictionary_.Clear();
			}
			if (StartDownLoadCustomeCoroutine.nowMusicDictionary_ != null)
			{
				StartDownLoadCustomeCoroutine.nowMusicDictionary_.Clear();
			}
			if (StartDownLoadCustomeCoroutine.nowStoryDictionary_ != null)
			{
				StartDownLoadCustomeCoroutine.nowStoryDictionary_.Clear();
			}
		}

		private void createStaticDictionarys()
		{
			// Each dictionary is rebuilt only when it is null or empty, so a filled one survives
			// later runs until clearStaticDictionarys empties it; ToDictionary throws on a
			// duplicate FileName.
			if (StartDownLoadCustomeCoroutine.pastAssetDictionary_ == null || StartDownLoadCustomeCoroutine.pastAssetDictionary_.Count <= 0)
			{
				StartDownLoadCustomeCoroutine.pastAssetDictionary_ = DataManager.DownloadList.AssetData.AndroidList.ToDictionary(x => x.FileName, x => x);
			}
			if (StartDownLoadCustomeCoroutine.pastMusicDictionary_ == null || StartDownLoadCustomeCoroutine.pastMusicDictionary_.Count <= 0)
			{
				StartDownLoadCustomeCoroutine.pastMusicDictionary_ = DataManager.DownloadList.MusicData.ScoreList.ToDictionary(x => x.FileName, x => x);
			}
			if (StartDownLoadCustomeCoroutine.pastStoryDictionary_ == null || StartDownLoadCustomeCoroutine.pastStoryDictionary_.Count <= 0)
			{
				StartDownLoadCustomeCoroutine.pastStoryDictionary_ = DataManager.DownloadList.StoryData.ScriptList.ToDictionary(x => x.FileName, x => x);
			}
			if (StartDownLoadCustomeCoroutine.nowAssetDictionary_ == null || StartDownLoadCustomeCoroutine.nowAssetDictionary_.Count <= 0)
			{
				StartDownLoadCustomeCoroutine.nowAssetDictionary_ = DataManager.AssetData.AndroidList.ToDictionary(x => x.FileName, x => x);
			}
			if (StartDownLoadCustomeCoroutine.nowMusicDictionary_ == null || StartDownLoadCustomeCoroutine.nowMusicDictionary_.Count <= 0)
			{
				StartDownLoadCustomeCoroutine.nowMusicDictionary_ = DataManager.AssetData.ScoreList.ToDictionary(x => x.FileName, x => x);
			}
			if (StartDownLoadCustomeCoroutine.nowStoryDictionary_ == null || StartDownLoadCustomeCoroutine.nowStoryDictionary_.Count <= 0)
			{
				StartDownLoadCustomeCoroutine.nowStoryDictionary_ = DataManager.AssetData.ScriptList.ToDictionary(x => x.FileName, x => x);
			}
		}

		/// <summary>
		/// The first entry for a file name wins, and later duplicates are only logged. A null
		/// dlHash is replaced by an entry with that fileName and an empty Hash, which is queued
		/// through one recursive call. Exceptions are logged, not rethrown.
		/// </summary>
		public void AddToManageDictionaries(string fileName, DownloadType type, DlHash dlHash)
		{
			try
			{
				if (dlHash != null)
				{
					// Only the hash dictionary is checked for the key; the two Add calls that
					// follow rely on both dictionaries holding the same keys.
					if (this.downloadDlHashDictionary_.ContainsKey(dlHash.FileName) == false)
					{
						this.downloadFileDic_.Add(dlHash.FileName, type);
						this.downloadDlHashDictionary_.Add(dlHash.FileName, dlHash);
					}
					else
					{
						Dbg.Error("AssetDownloadManager found duplication in hash. fileName: " + dlHash.FileName, null);
					}
				}
				else
				{
					var hash = new DlHash(null);
					hash.FileName = fileName;
					hash.Hash = string.Empty;

					this.AddToManageDictionaries(fileName, type, hash);
				}
			}
			catch (Exception e)
			{
				Dbg.Error("Occured Exception AddToManageDictionaries. fileName: " + dlHash.FileName + " exceptionName: " + e.ToString(), null);
			}
		}

		/// <summary>
		/// Queues a master file when its current hash differs from the stored one, or when its file
		/// is missing under the mst folder in persistent data. A file that matches both tests is
		/// added by the first loop and only logged as a duplicate by the second.
		/// </summary>
		private void parseMasterHash()
		{
			var mstFolderPath = FileUtility.GetPersistentDataPath() + "/mst";

			var masterHashCount = DataManager.DownloadList.MasterDataHash.Count;
			if (masterHashCount > 0)
			{
				// The inner join drops current files that have no stored entry; such files are
				// queued only if the existence check below finds them missing.
				var updatedMasterHashList = DataManager.MasterDataHash
												.Join(DataManager.DownloadList.MasterDataHash, now => now.FileName, past => past.FileName, (now, past) => new { now, past })
												.Where(a => a.now.Hash != a.past.Hash)
												.Select(a => a.now);

				foreach (var updatedMasterHash in updatedMasterHashList)
				{
					var newHashData = new DlHash(null);
					newHashData.FileName = updatedMasterHash.FileName;
					newHashData.Hash = updatedMasterHash.Hash;

					this.AddToManageDictionaries(updatedMasterHash.FileName, DownloadType.Master, newHashData);
					this.isUpdatedMaster_ = true;
				}

				foreach (var masterHash in DataManager.MasterDataHash)
				{
					var masterDataFilePath = mstFolderPath + "/" + masterHash.FileName;
					if (FileUtility.IsFileExists(masterDataFilePath) == false)
					{
						var newHashData = new DlHash(null);
						newHashData.FileName = masterHash.FileName;
						newHashData.Hash = masterHash.Hash;
						this.AddToManageDictionaries(masterHash.FileName, DownloadType.Master, newHashData);
						this.isUpdatedMaster_ = true;
					}
				}
			}
			else
			{
				// With no stored master list there is nothing to compare, so every current master
				// file is queued.
				this.isUpdatedMaster_ = true;
				foreach (var masterHash in DataManager.MasterDataHash)
				{
					var newHashData = new DlHash(null);
					newHashData.FileName = masterHash.FileName;
					newHashData.Hash = masterHash.Hash;

					this.AddToManageDictionaries(masterHash.FileName, DownloadType.Master, newHashData);
				}
			}
		}

		/// <summary>
		/// Any stored list that is still empty is seeded from the current data with every Hash
		/// blanked, so it holds the same file names as the current data but none of the hashes.
		/// </summary>
		private void initLocalDownloadHashList()
		{
			if (DataManager.DownloadList.MasterDataHash != null && DataManager.DownloadList.MasterDataHash.Count == 0)
			{
				// Hashes are blanked on the results of copy(), not on the entries of
				// DataManager.MasterDataHash.
				var masterDatas = DataManager.MasterDataHash.ConvertAll(x => x.copy());
				foreach (var masterData in masterDatas)
				{
					masterData.Hash = string.Empty;
				}
				DataManager.DownloadList.MasterDataHash = masterDatas;
			}

			if (DataManager.DownloadList.MusicData != null && DataManager.DownloadList.MusicData.ScoreList.Count == 0)
			{
				// Packing and unpacking with MsgPack yields a newly deserialized DownloadData, so
				// blanking its hashes leaves DataManager.MusicData untouched; the same is done for
				// story data below.
				var musicDatas = new ObjectPacker().Unpack<DownloadData>(new ObjectPacker().Pack(DataManager.MusicData));
				var scoreList = musicDatas.ScoreList;
				foreach (var score in scoreList)
				{
					score.Hash = string.Empty;
				}
				DataManager.DownloadList.MusicData.ScoreList = scoreList;
			}

			if (DataManager.DownloadList.StoryData != null && DataManager.DownloadList.StoryData.ScriptList.Count == 0)
			{
				var storyDatas = new ObjectPacker().Unpack<DownloadData>(new ObjectPacker().Pack(DataManager.StoryData));
				var storyList = storyDatas.ScriptList;
				foreach (var story in storyList)
				{
					story.Hash = string.Empty;
				}
				DataManager.DownloadList.StoryData.ScriptList = storyList;
			}

			if (DataManager.DownloadList.AssetData != null && DataManager.DownloadList.AssetData.AndroidList.Count == 0)
			{
				var objPacker = new ObjectPacker();
				byte[] objBinary = objPacker.Pack(DataManager.AssetData);

				// The packed asset data goes through an encrypt and decrypt round trip, and the
				// decrypted bytes are unpacked into the DownloadData whose AndroidList is blanked
				// and stored.
				var encBinary = CryptUtility.EncryptSaveData(objBinary, "KEY_PLACEHOLDER_", "IV_PLACEHOLDER__");
				var decBinary = CryptUtility.DecryptSaveData(encBinary, "KEY_PLACEHOLDER_", "IV_PLACEHOLDER__");
				var downloadData = objPacker.Unpack<DownloadData>(decBinary);

				var assetList = downloadData.AndroidList;
				foreach (var assets in assetList)
				{
					assets.Hash = string.Empty;
				}
				DataManager.DownloadList.AssetData.AndroidList = assetList;
			}
		}
	}
}
