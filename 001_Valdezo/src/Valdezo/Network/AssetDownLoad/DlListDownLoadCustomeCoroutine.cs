/*
 * Fetches and parses the dl_list for one asset type. Constructing it runs the base constructor,
 * whose call to the overridden Initialize creates the type's folders and builds targetUrl_ through
 * AssetUrlStringFactory. Yielding it from a Unity coroutine then drives executeDownLoadDlList one
 * step per keepWaiting check. Master lists are unpacked from MessagePack into
 * DataManager.MasterDataHash, and other lists go to ParseResponseParameter.AssetParse. The static
 * IsCalledDownloadAssetDlHash_ stops later instances that do not force a download from fetching
 * the asset list again.
 */
#define SYSLOG_ERROR
using Valdezo.Data;
using Valdezo.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// アセットダウンロードコルーチン.
    /// </summary>
    public class DlListDownLoadCustomeCoroutine : BaseDownLoadCustomeCoroutine
    {
        #region Field
        /// <summary>
        /// Set only at the end of executeDownLoadDlList after a request; the early exits for Banner
        /// and for skipped Asset lists leave it false.
        /// </summary>
        public bool isDone_;
        private string suffix_;
        private IEnumerator execute_;
        #endregion

        #region Constracter
        public DlListDownLoadCustomeCoroutine(DownloadType type, string fileName, bool isApplCheck, bool isExecuteDownload) : base(type, fileName, isApplCheck)
        {
            // This runs after Initialize, which the base constructor has already called. Passing
            // false still downloads if no asset list has been requested yet.
            isExecuteDownload_ = isExecuteDownload;

            //ダウンロード実行するかどうか
            if(!isExecuteDownload_)
            {
                //アセットのdl_listはすでにゲットしているかどうかを返す.
                //未実行の場合は、実行する
                isExecuteDownload_ = (!DlListDownLoadCustomeCoroutine.IsCalledDownloadAssetDlHash_);
            }
            
        }
        #endregion

        #region Property
        /// <summary>
        /// Music DL重複を防ぐ
        /// dl_list.asset取得が完了しているかどうか
        /// </summary>
        public static bool IsCalledDownloadAssetDlHash_
        {
            // Static, so it spans all instances. It is set just before the asset request and never
            // cleared in this class, so a failed request still counts as called.
            get;
            set;
        }

        public bool isExecuteDownload_
        {
            get;
            set;
        }

        public override bool keepWaiting
        {
            get
            {
                // The iterator is created on the first check, and each check advances it one step.
                // Once it finishes, MoveNext returns false and the waiting coroutine resumes.
                return (execute_ ?? (execute_ = executeDownLoadDlList())).MoveNext();
            }
        }

        #endregion


        #region Method
        /// <summary>
        /// 初期化.
        /// </summary>
        protected override void Initialize(DownloadType type, string fileName)
        {
            base.Initialize(type, fileName);

            // Every type gets suffix "a", but only the Misc and Music list builders append it,
            // giving ".../dbaa" and ".../dbina".
            suffix_ = "a"; // asset設定.

            string androidPath = "";
            if (currentAssetType_ == DownloadType.Asset)
            {
                // Asset lists also get a device subfolder such as <root>/ast/Android, created once
                // and remembered in the shared set.
                androidPath = filePath_ + "/" + targetDevice_;
                if (!alreadyDetectCollection_.Contains(androidPath))
                {
                    if (!FileUtility.IsFileExists(androidPath))
                    {
                        FileUtility.CreateDirectory(androidPath);
                    }

                    alreadyDetectCollection_.Add(androidPath);
                }
            }

            //すでに取得済みかどうか
            if (!alreadyDetectCollection_.Contains(filePath_))
            {
                //ディレクトリが存在するかどうか
                if (!FileUtility.IsFileExists(filePath_))
                {
                    FileUtility.CreateDirectory(filePath_);
                }

                alreadyDetectCollection_.Add(filePath_);
            }

            // The flag lives on the shared factory, so it must be set right before GetDlListUrl;
            // later URLs from the factory keep this value until it is changed.
            AssetUrlStringFactory.Instance.appleCheckFlag_ = isAppleCheck_;
            targetUrl_ = AssetUrlStringFactory.Instance.GetDlListUrl(type, suffix_);
        }
        #endregion

        public IEnumerator executeDownLoadDlList()
        {
            //bannerの場合は何もしない
            //Asset かつ　バックグラウンドダウンロード[isExecuteDownload_が false] の場合も行わない
            //Asset かつ　バックグラウンドダウンロード[isExecuteDownload_が true] の場合は再取得を行う
            if (currentAssetType_ == DownloadType.Banner || (currentAssetType_ == DownloadType.Asset && !isExecuteDownload_))
            {
                // yield break skips the final isDone_ assignment, so callers see both isDone_ and
                // isSuccess_ false here.
                yield break; //ダウンロードを行わない.
            }

            //アセット取得時には、取得実行フラグを立てる　
            if (currentAssetType_ == DownloadType.Asset)
            {
                // Set before the request is sent, so instances constructed from now on without
                // forcing skip the asset list even while this request is still running.
                IsCalledDownloadAssetDlHash_ = true;
            }


            URLClient.HTTPRequest request = new URLClient.HTTPRequest();
            request.SetURL(targetUrl_).Get();

            using (URLClient.HTTPClient client = new URLClient.HTTPClient(request, null))
            {
                client.Start();
                while (client.IsDone == false)
                {
                    yield return null;
                }

                // Success needs no client error and a status below 400, so 200 and 304 succeed
                // while 404 goes to the failure branch.
                if (client.IsDone && client.Error == null && client.Response.StatusCode < 400)
                {
                    isSuccess_ = true;

                    if (currentAssetType_ == DownloadType.Master)
                    {
                        byte[] response = client.Response.ContentToBytes();
                        MsgPack.BoxingPacker pack = new MsgPack.BoxingPacker();
                        System.Object unpacked = pack.Unpack(response);

                        Dictionary<object,object> data = unpacked as Dictionary<object, object>;

                        // The old list is replaced before parsing, so a response of another shape
                        // leaves it partly filled: an `as` cast yields null and the next foreach
                        // throws.
                        DataManager.MasterDataHash = new List<MasterDataHash>();

                        foreach(KeyValuePair<object,object> pair in data)
                        {
                            // Outer keys are ignored and every group's maps are flattened into one
                            // list; one group {a: h1, b: h2} gives two entries.
                            object[] masterDataList = pair.Value as object[];
                            foreach(object masterHashList in masterDataList)
                            {
                                foreach(KeyValuePair<object,object> masterHash in (masterHashList as Dictionary<object,object>))
                                {
                                    MasterDataHash dataOne = new MasterDataHash();
                                    dataOne.FileName = ConvertUtility.ConvertByteToStringEncode(masterHash.Key as byte[]);
                                    dataOne.Hash = ConvertUtility.ConvertByteToStringEncode(masterHash.Value as byte[]);
                                    DataManager.MasterDataHash.Add(dataOne);
                                }
                            }
                        }
                    }
                    else
                    {
                        //規定クラスに値を挿入
                        if (targetUrl_.Contains("/dba"))
                        {
                            ParseResponseParameter reponseParameter = new ParseResponseParameter();
                            reponseParameter.AssetParse(client, true);
                        }
                        else
                        {
                            ParseResponseParameter reponseParameter = new ParseResponseParameter();
                            reponseParameter.AssetParse(client,false);
                        }
                    }
                }
                else
                {
                    isSuccess_ = false;

                    if (client.Error == null)
                    {
                        Dbg.Error("AssetDownloadManager_DlList error:" + client.Response.StatusCode + ":" + client.Request.url);
                    }
                    else
                    {
                        Dbg.Error("AssetDownloadManager_DlList error:" + client.Error.Code + ":" + client.Request.url);
                        downloadError_ = new URLClient.Error(client.Error.Domain, client.Error.Code, client.Error.Description);
                        
                        // When the error code is 10, the shared folder cache is cleared so the
                        // next Initialize checks and creates the directories again.
                        if (client.Error.Code == 10)
                        {
                            BaseDownLoadCustomeCoroutine.ClearAlreadyDetectCollection();
                        }
                    }
                }
            }

            // Reached after both a successful and a failed request, so read isSuccess_ to learn
            // the outcome.
            isDone_ = true;
        }
    }
}
