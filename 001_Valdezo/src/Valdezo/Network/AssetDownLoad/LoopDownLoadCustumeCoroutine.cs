/*
 * Runs a batch of file downloads one after another as a Unity custom yield instruction, so a
 * caller that yields on it waits until isDone_ is set. The constructor builds one
 * DownLoadOneCustomeCoroutine per DlHash and, in Full mode, creates a progress prefab held in a
 * static field shared by every instance. ExecuteDownLoadOne yields each child in order and updates
 * the progress display after each success. On the first failure it records the failing child, may
 * show a retry dialog, tears down the prefab and stops. When all downloads succeed it may rebind
 * CPK archives before finish saves state, and finishAfter then resets the download status and
 * hands control to finishAction_.
 */
using Valdezo.Data;
using Valdezo.Network;
using Valdezo.Parts;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.FirstDownload;
using Valdezo.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Valdezo.Network.AssetDownLoad
{
	public class LoopDownLoadCustumeCoroutine : CustomYieldInstruction
	{
		/// <summary>
		/// When false, SaveDownloadListOnError saves the download list once and then sets this to
		/// true, so later errors do not save again.
		/// </summary>
		private bool needErrorRetry_;

		/// <summary>
		/// Counts completed downloads; it drives the progress display, and finish saves the
		/// download list only when it is above zero.
		/// </summary>
		private int dlSuccessCount_;

		private int downloadFileTotalCount_;

		/// <summary>
		/// Static, so it is shared by all instances: deactiveSpinner or DestoryPrefabs on one
		/// instance destroys the prefab that another instance may be showing.
		/// </summary>
		private static GameObject cacheProgress_;

		private DownLoadOneCustomeCoroutine[] downLoadOneList_;

		private AssetDownloadManager assetDownLoadManager_;

		/// <summary>
		/// Read by index alongside downloadDlHashList_, so it must have at least as many entries,
		/// or InitializeCoroutineList indexes out of range.
		/// </summary>
		private List<DownloadType> assetTypeList_;

		/// <summary>
		/// Set only by activeSpinner when the prefab is shown in Init or Full mode; it gates SetBgm
		/// and PlayOriginalBgm.
		/// </summary>
		private bool isbgmChange_;

		public Action finishAction_
		{
			get;
			set;
		}

		public bool isUpdatedMaster_
		{
			get;
			set;
		}

		public bool isUpdatedCPK_
		{
			get;
			set;
		}

		public List<DlHash> downloadDlHashList_
		{
			get;
			private set;
		}

		public DownloadType downloadType_
		{
			get;
			private set;
		}

		public DownloadShow downloadShow_
		{
			get;
			private set;
		}

		public string[] downloadTiming_
		{
			get;
			set;
		}

		public DownloadGage downloadGageExtra
		{
			get;
			set;
		}

		public FirstDownload progressScript_
		{
			get;
			set;
		}

		public FirstDownloadSceneDisplay FirstDownLoadSceneDisplay_
		{
			get;
			set;
		}

		public Dictionary<string, DlHash> pastAssetDictionary_;

		public Dictionary<string, DlHash> pastMusicDictionary_;

		public Dictionary<string, DlHash> pastStoryDictionary_;

		public Dictionary<string, MasterDataHash> masterDataHashDictionary_;

		/// <summary>
		/// The child that failed, stored before ExecuteDownLoadOne stops so that callers can read
		/// its error.
		/// </summary>
		public BaseDownLoadCustomeCoroutine errorCoroutine_;

		public bool isSuccess_
		{
			get;
			private set;
		}

		public bool isDone_;

		/// <summary>
		/// Unity polls this every frame; it turns false on both the success path and the failure
		/// path of ExecuteDownLoadOne.
		/// </summary>
		public override bool keepWaiting => !this.isDone_;

		public LoopDownLoadCustumeCoroutine(AssetDownloadManager assetDownloadManager, List<DlHash> downloadDlHashList, DownloadType downloadTypeValue, DownloadShow downloadShowValue, string[] downloadTiming, bool needErrorRetry, List<DownloadType> assetTypeList, Action finishAction, Dictionary<string, DlHash> localAssetHashDic, Dictionary<string, DlHash> localMusicHashDic, Dictionary<string, DlHash> localStoryHashDic, Dictionary<string, MasterDataHash> localMasterHashDic)
		{
			this.assetDownLoadManager_ = assetDownloadManager;
			this.downloadDlHashList_ = downloadDlHashList;
			this.assetTypeList_ = assetTypeList;
			this.downloadType_ = downloadTypeValue;
			this.downloadShow_ = downloadShowValue;
			// ToArray gives this instance its own array, so later changes to the caller's array do
			// not reach finish.
			this.downloadTiming_ = downloadTiming.ToArray();
			this.needErrorRetry_ = needErrorRetry;
			this.downloadFileTotalCount_ = downloadDlHashList.Count;
			this.pastAssetDictionary_ = localAssetHashDic;
			this.pastMusicDictionary_ = localMusicHashDic;
			this.pastStoryDictionary_ = localStoryHashDic;
			this.masterDataHashDictionary_ = localMasterHashDic;
			// Must run after the dictionaries are assigned, because each child coroutine receives
			// them when it is built.
			this.InitializeCoroutineList();
			this.finishAction_ = finishAction;
			// In Full mode the prefab is created here, while still hidden; activeSpinner or
			// ShowDownloadPrefab makes it visible later.
			if (this.downloadShow_ == DownloadShow.Full)
			{
				this.setProgress();
			}
		}

		/// <summary>
		/// Creates the shared prefab if it is missing, shows it and hides the common spinner. The
		/// BGM changes only if activeSpinner has already set isbgmChange_.
		/// </summary>
		public void ShowDownloadPrefab(int panelDepth = 1)
		{
			if (LoopDownLoadCustumeCoroutine.cacheProgress_ == null)
			{
				this.setProgress();
			}
			LoopDownLoadCustumeCoroutine.cacheProgress_.SetActive(value: true);
			if (this.isbgmChange_)
			{
				this.progressScript_.SetBgm();
			}
			CommonUIManager.Instance_.Spinner_.Deactive();
		}

		public void DestoryPrefabs()
		{
			if (LoopDownLoadCustumeCoroutine.cacheProgress_ != null)
			{
				UnityEngine.Object.Destroy(LoopDownLoadCustumeCoroutine.cacheProgress_);
				LoopDownLoadCustumeCoroutine.cacheProgress_ = null;
			}
		}

		private void InitializeCoroutineList()
		{
			// One child per DlHash. For example, with assetTypeList_ = [Asset, Music], child 0
			// gets pastAssetDictionary_ and child 1 gets pastMusicDictionary_. Any other type gets
			// a null dictionary.
			this.downLoadOneList_ = new DownLoadOneCustomeCoroutine[this.downloadDlHashList_.Count];
			int num = 0;
			using (List<DlHash>.Enumerator enumerator = this.downloadDlHashList_.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DlHash dlHash = enumerator.Current;
					Dictionary<string, DlHash> dictionary = null;
					if (this.assetTypeList_[num] == DownloadType.Asset)
					{
						dictionary = this.pastAssetDictionary_;
					}
					else if (this.assetTypeList_[num] == DownloadType.Music)
					{
						dictionary = this.pastMusicDictionary_;
					}
					else if (this.assetTypeList_[num] == DownloadType.Story)
					{
						dictionary = this.pastStoryDictionary_;
					}
					DownLoadOneCustomeCoroutine downLoadOneCustomeCoroutine = new DownLoadOneCustomeCoroutine(this.assetDownLoadManager_, this.assetTypeList_[num], dlHash, dictionary, this.masterDataHashDictionary_);
					this.downLoadOneList_[num] = downLoadOneCustomeCoroutine;
					num++;
				}
			}
		}

		public IEnumerator ExecuteDownLoadOne()
		{
			// Any downloadShow_ with a nonzero value sets up the progress UI before the downloads
			// start. The BGM is switched only when at least one child exists.
			if (this.downloadShow_ != 0)
			{
				this.activeSpinner();
				if ((UnityEngine.Object)this.progressScript_ != (UnityEngine.Object)null && this.isbgmChange_ && this.downLoadOneList_.Length > 0)
				{
					this.progressScript_.SetBgm();
				}
			}
			DownLoadOneCustomeCoroutine[] array = this.downLoadOneList_;
			foreach (DownLoadOneCustomeCoroutine target in array)
			{
				// Null slots are skipped and do not count toward progress.
				if (target == null)
				{
					continue;
				}
				// Yielding the child's enumerator means the next download starts only after the
				// current one has ended.
				yield return target.executeDownLoadOne();
				if (!target.isSuccess_)
				{
					this.errorCoroutine_ = target;
					// Only the first error raises a dialog: if a dialog is already up or the
					// global status is already Error, both are left alone. A capacity error shows
					// the project-specific error instead of the child's own error.
					if (!NetworkException.IsShowDialog() && AssetDownloadManager.assetDownloadStatus_ != AssetDownloadStatus.Error)
					{
						if (!target.isCapacityErrorOccuerd)
						{
							AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
							NetworkException.Dialog(target.downloadError_, this.assetDownLoadManager_.RetryDelegate(), false);
						}
						else
						{
							AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
							NetworkException.Dialog(new NetworkException.Valdezo_Specific_Error(), this.assetDownLoadManager_.RetryDelegate(), false);
						}
					}
					// The failure path never calls finish, so the status stays Error and
					// finishAction_ is not invoked.
					this.deactiveSpinner();
					this.isSuccess_ = false;
					this.isDone_ = true;
					yield break;
				}
				// The count goes up before executeUpdate, so the display includes this file. For
				// example, the 3rd of 4 files shows a progress of 0.75.
				this.dlSuccessCount_++;
				this.executeUpdate();
			}
			// CPK binding applies only to All or Asset. An updated CPK is unbound and rebound,
			// missing binders are bound, and existing binders lead straight to finish.
			// SetMultiBind receives finish as its callback.
			if (this.downloadType_ == DownloadType.All || this.downloadType_ == DownloadType.Asset)
			{
				if (this.isUpdatedCPK_)
				{
					this.assetDownLoadManager_.UnbindAllCpk();
					this.assetDownLoadManager_.SetMultiBind(this.finish);
				}
				else if (this.assetDownLoadManager_.binderDictionary_ == null || this.assetDownLoadManager_.binderDictionary_.Count <= 0)
				{
					this.assetDownLoadManager_.SetMultiBind(this.finish);
				}
				else
				{
					this.finish();
				}
			}
			else
			{
				this.finish();
			}
			// These are set once SetMultiBind returns, whether or not it has called finish by
			// then.
			this.isDone_ = true;
			this.isSuccess_ = true;
		}

		private void executeUpdate()
		{
			// Only the extra gauge shows the fraction. The divisor is never zero here, because a
			// success means the list has at least one entry.
			if ((UnityEngine.Object)this.downloadGageExtra != (UnityEngine.Object)null)
			{
				float progress = (float)this.dlSuccessCount_ / (float)this.downloadFileTotalCount_;
				this.downloadGageExtra.Progression(progress);
			}
			// The file count goes to the first target present: the gauge, then progressScript_,
			// then the scene display.
			if ((UnityEngine.Object)this.downloadGageExtra != (UnityEngine.Object)null)
			{
				this.downloadGageExtra.FileCount(this.dlSuccessCount_, this.downloadFileTotalCount_, this.downloadType_);
			}
			else if ((UnityEngine.Object)this.progressScript_ != (UnityEngine.Object)null)
			{
				this.progressScript_.FileCount(this.dlSuccessCount_, this.downloadFileTotalCount_, this.downloadType_);
			}
			else if ((bool)this.FirstDownLoadSceneDisplay_)
			{
				this.FirstDownLoadSceneDisplay_.FileCount(this.dlSuccessCount_, this.downloadFileTotalCount_, this.downloadType_);
			}
		}

		private void finish()
		{
			// The sound manager is created only for an All download whose timing contains "1".
			if (this.downloadType_ == DownloadType.All && this.downloadTiming_.Contains("1"))
			{
				MainSoundManager.CreateInstance();
			}
			if (this.dlSuccessCount_ > 0)
			{
				UserPreferenceUtility.DownloadListSave(DataManager.DownloadList);
			}
			// The server status is copied unless the tutorial flag is set while CurrentStatus.D
			// has entries, and it is also skipped when the timing counts as an optional download.
			if (!this.assetDownLoadManager_.tutorialFlag_ || DataManager.UserPreference.CurrentStatus.D.Count <= 0)
			{
				if (!AssetDownLoadUtility.IsOptionalDownload(this.downloadTiming_))
				{
					DataManager.UserPreference.CurrentStatus = DataManager.StatusServer;
					UserPreferenceUtility.Save(DataManager.UserPreference);
				}
			}
			// Master data is reparsed only after the preferences have been saved.
			if (this.isUpdatedMaster_)
			{
				MasterDataUtility.ParseAllMasterData();
			}
			this.finishAfter();
		}

		private void finishAfter()
		{
			if ((UnityEngine.Object)this.progressScript_ != (UnityEngine.Object)null && this.isbgmChange_ && this.downLoadOneList_.Length > 0)
			{
				this.progressScript_.PlayOriginalBgm();
			}
			// Resetting the status to Idle clears the Error gate, so the next failure can raise a
			// dialog again.
			this.FirstDownLoadSceneDisplay_ = null;
			AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Idle;
			// When the CPK was updated outside the tutorial, finishAction_ is passed to
			// InitializeCSVDictionarys instead of being called here.
			if (!this.assetDownLoadManager_.tutorialFlag_ && this.isUpdatedCPK_)
			{
				this.deactiveSpinner();
				this.assetDownLoadManager_.InitializeCSVDictionarys(this.finishAction_);
			}
			else
			{
				this.deactiveSpinner();
				if (this.finishAction_ != null)
				{
					this.finishAction_();
				}
			}
		}

		private void executeOtherDownLoadError(DownLoadOneCustomeCoroutine targetCoroutine)
		{
			// Saves the download list at most once per instance, then follows the same dialog
			// rules as the failure path in ExecuteDownLoadOne.
			this.SaveDownloadListOnError();
			if (!NetworkException.IsShowDialog() && AssetDownloadManager.assetDownloadStatus_ != AssetDownloadStatus.Error)
			{
				if (!targetCoroutine.isCapacityErrorOccuerd)
				{
					AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
					NetworkException.Dialog(targetCoroutine.downloadError_, this.assetDownLoadManager_.RetryDelegate(), false);
				}
				else
				{
					AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
					NetworkException.Dialog(new NetworkException.Valdezo_Specific_Error(), this.assetDownLoadManager_.RetryDelegate(), false);
				}
			}
		}

		private void executeDlListDonwLoadError(DlListDownLoadCustomeCoroutine tagetCroutine)
		{
			// Unlike the other error handler, this one hides the progress prefab before showing
			// the dialog and sets the Error status after it.
			if (!NetworkException.IsShowDialog() && AssetDownloadManager.assetDownloadStatus_ != AssetDownloadStatus.Error)
			{
				this.deactiveSpinner();
				NetworkException.Dialog(tagetCroutine.downloadError_, this.assetDownLoadManager_.RetryDelegate(), false);
				AssetDownloadManager.assetDownloadStatus_ = AssetDownloadStatus.Error;
			}
		}

		private void SaveDownloadListOnError()
		{
			if (!this.needErrorRetry_)
			{
				this.needErrorRetry_ = true;
				UserPreferenceUtility.DownloadListSave(DataManager.DownloadList);
			}
		}

		private void deactiveSpinner()
		{
			// Destroys the prefab and clears the references into it. It does not touch the common
			// spinner, and it does nothing if no prefab exists.
			if (LoopDownLoadCustumeCoroutine.cacheProgress_ != null)
			{
				UnityEngine.Object.Destroy(LoopDownLoadCustumeCoroutine.cacheProgress_);
				this.downloadGageExtra = null;
				LoopDownLoadCustumeCoroutine.cacheProgress_ = null;
				this.progressScript_ = null;
			}
		}

		private void activeSpinner()
		{
			// Only Full mode creates a prefab here, so in any other mode the branches below run
			// only if a prefab is already cached.
			if (LoopDownLoadCustumeCoroutine.cacheProgress_ == null && this.downloadShow_ == DownloadShow.Full)
			{
				this.setProgress();
			}
			if (LoopDownLoadCustumeCoroutine.cacheProgress_ != null)
			{
				// Init and Full show the prefab and allow the BGM change. Minimal shows only the
				// common spinner, and any other value hides both.
				if (this.downloadShow_ == DownloadShow.Init)
				{
					this.isbgmChange_ = true;
					LoopDownLoadCustumeCoroutine.cacheProgress_.SetActive(value: true);
					CommonUIManager.Instance_.Spinner_.Deactive();
				}
				else if (this.downloadShow_ == DownloadShow.Full)
				{
					this.isbgmChange_ = true;
					LoopDownLoadCustumeCoroutine.cacheProgress_.SetActive(value: true);
					CommonUIManager.Instance_.Spinner_.Deactive();
				}
				else if (this.downloadShow_ == DownloadShow.Minimal)
				{
					LoopDownLoadCustumeCoroutine.cacheProgress_.SetActive(value: false);
					CommonUIManager.Instance_.Spinner_.Active();
				}
				else
				{
					LoopDownLoadCustumeCoroutine.cacheProgress_.SetActive(value: false);
					CommonUIManager.Instance_.Spinner_.Deactive();
				}
			}
		}

		private void setProgress()
		{
			// Loads the prefab from Resources and places the instance at the origin, hidden. It
			// then caches and initializes its FirstDownload component, which the progress and BGM
			// calls depend on.
			GameObject gameObject = (GameObject)Resources.Load("Prefab/FirstDownload/FirstDownload");
			LoopDownLoadCustumeCoroutine.cacheProgress_ = (GameObject)UnityEngine.Object.Instantiate(gameObject, new Vector3(0f, 0f, 0f), Quaternion.identity);
			LoopDownLoadCustumeCoroutine.cacheProgress_.SetActive(value: false);
			this.progressScript_ = LoopDownLoadCustumeCoroutine.cacheProgress_.GetComponent<FirstDownload>();
			this.progressScript_.Initialize();
		}
	}
}
