/*
 * Base MonoBehaviour for components that load resources from asset bundles through a
 * BaseAssetBundleLoader. Initialize stores the error callback, resets any earlier loader and
 * creates a fresh one; subclasses use baseAssetBundleLoader_ and isContainLoadReousrce to decide
 * what to load, and set isReady_ themselves. When the GameObject is destroyed, the loader's
 * bundles are unloaded and the loader is dropped.
 */
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader.AssetBundleLoader
{
    public abstract class AbstructAssetBundleLoaderBehavior : MonoBehaviour
    {
        /// <summary>
        /// エラーだったら叩く関数
        /// </summary>
        public Action<string, AssetBundleLoadError> errorAction_;

        /// <summary>
        /// AssetBundleから情報をとる下請け
        /// </summary>
        protected BaseAssetBundleLoader baseAssetBundleLoader_;

        /// <summary>
        /// ロードするアセットのタイプ情報
        /// </summary>
        private List<LoadResourceType> loadResourceTypeList_;


        /// <summary>
        /// 初期化関数。実際にAssetBundleからリソースをロードするクラスをインスタンス化する
        /// </summary>
        /// <param name="errorAction">ロード処理が失敗したらこのActionを実行</param>
        /// <param name="loadResourceTypeList">初期化するアセットのタイプリスト</param>
        public virtual void Initialize(Action<string, AssetBundleLoadError> errorAction, List<LoadResourceType> loadResourceTypeList = null)
        {
            this.errorAction_ = errorAction;
            // A second Initialize resets the old loader before replacing it, so the old one is not
            // left holding its state.
            if (baseAssetBundleLoader_ != null)
            {
                baseAssetBundleLoader_.Initialize();
                baseAssetBundleLoader_ = null;
            }
            baseAssetBundleLoader_ = new BaseAssetBundleLoader(this.errorAction_);
            this.loadResourceTypeList_ = loadResourceTypeList;
        }

        /// <summary>
        /// 初期化が完了したかどうか
        /// </summary>
        public bool isReady_ { get; protected set; }

        /// <summary>
        /// 失敗した場合のAssetBundleLoadErrorを取得
        /// </summary>
        /// <returns>失敗の原因情報</returns>
        public virtual AssetBundleLoadError GetError()
        {
            // Needs Initialize to have run and OnDestroy not yet, since baseAssetBundleLoader_ is
            // null otherwise.
            return baseAssetBundleLoader_.loadError_;
        }

        void OnDestroy()
        {
            // Unloads through the overridable hook first, then drops this component's reference to
            // errorAction_.
            OnDestoryMonobehaviour();
            errorAction_ = null;
        }

        public virtual void OnDestoryMonobehaviour()
        {
            // Returns at once when the loader is already gone, so a repeat call does nothing;
            // otherwise it unloads, resets and discards the loader.
            if (baseAssetBundleLoader_ == null) { return; }
            baseAssetBundleLoader_.UnloadAssetBundleContiner();
            baseAssetBundleLoader_.Initialize();
            baseAssetBundleLoader_ = null;
        }

        // resources やbundleに含まれるすべてのメモリを解放する
        // 子クラスで、生成したすべてのメモリをハンドリングできる
        public virtual void UnloadAssetBundleContiner()
        {
            // Unlike OnDestoryMonobehaviour it keeps the loader, so loading can continue after the
            // unload.
            if (baseAssetBundleLoader_ == null) return;
            baseAssetBundleLoader_.UnloadAssetBundleContiner();
        }

        /// <summary>
        /// UnityEngine.Objectの名前一覧を出力
        /// </summary>
        /// <param name="objects">名前一覧</param>
        public static void LogAllObject(UnityEngine.Object[] objects)
        {
        }

        /// <summary>
        /// 読み込んだBundleのPath一覧を返す
        /// </summary>
        /// <returns></returns>
        public virtual List<string> GetPathList()
        {
            // Returns null unless a subclass overrides it.
            return null;
        }
        /// <summary>
        /// loadResourceList_ を渡していないか、targetのリソースが中に含まれているならtrueを返す
        /// </summary>
        /// <param name="target">対象となる、LoadResourceTypeプロパティ</param>
        /// <returns>targetのリソースが中に含まれているならtrue、含まれていないならfalse</returns>
        protected bool isContainLoadReousrce(LoadResourceType target)
        {
            // A null list means no filter, so every type counts as included; an empty list
            // includes nothing; otherwise the target must be in the list, so a list holding one
            // type returns false for every other type.
            if (loadResourceTypeList_ == null)
            {
                return true;
            }
            if (loadResourceTypeList_.Count <= 0)
            {
                return false;
            }
            return loadResourceTypeList_.IndexOf(target) >= 0;
        }
    }
}
