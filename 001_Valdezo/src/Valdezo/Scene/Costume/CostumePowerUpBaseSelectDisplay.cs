/*
 * Shows the screen where the player picks which school costume to power up. On activation it
 * displays the player's gal count and a marquee. CreateCostumeList builds the list from the
 * player's costumes, keeping only school-type, non-Mist, power-uppable ones, and splits them by
 * position. A normal tap stores the chosen costume as the base in
 * CostumeScene.targetCostumeData.PowerUpData_ and slides to the CostumePowerUpInfo display. A long
 * tap opens a detail dialog, and normal taps are ignored until that dialog's close callback clears
 * dialog_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog.Costume;
using Valdezo.Scene.CommonUI;
using Valdezo.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// 衣装の能力アップ：ベース選択（成長させる衣装を選択）
    /// </summary>
    public class CostumePowerUpBaseSelectDisplay : CostumeListDisplayBase
    {
        /// <summary>
        /// Shows the player's gal count; Valid fails while this is unassigned.
        /// </summary>
        [SerializeField]
        private UILabel ownGalLabel_;

        /// <summary>
        /// Non-null only while the detail dialog opened by a long tap is showing; it is the flag
        /// that blocks normal taps.
        /// </summary>
        private CostumeDetailDialog dialog_ = null;

        private CostumeUtility util = new CostumeUtility();

        /// <summary>
        /// Checks this class's own reference first and returns false without running the base
        /// checks if the label is missing.
        /// </summary>
        protected override bool Valid()
        {
            if (ownGalLabel_ == null)
            {
                Log.WithStack("ownGalLabel_ have not been set", false);
                return false;
            }

            return base.Valid();
        }

        /// <summary>
        /// Runs the check only in the editor while not playing and only on an active object, so a
        /// missing label is logged at edit time.
        /// </summary>
        private void OnValidate()
        {
            if (Application.isPlaying == false && NGUITools.GetActive(this))
            {
                Valid();
            }
        }

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.CostumePowerUpBaseSelect;
            }
        }

        protected override void OnActivateStartForDerived()
        {
            // Reads the count at each activation, so it reflects gal spent on an earlier power-up.
            ownGalLabel_.text = DataManager.PlayerData.PlayerInfo.GalCount.ToString().AddCommaToString();

            var texts = new string[1] { @Localization.Get("Costume_PowerUpBaseSelect_Marquee") };
            Marquee_.setMarqueeText(texts, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.20f, 0.8f), 340.0f, 1266.0f,
                global::Valdezo.Scene.CommonUI.Marquee.textType.Text, global::Valdezo.Scene.CommonUI.Marquee.textAline.Center, global::Valdezo.Scene.CommonUI.Marquee.actionType.Non, 1, 0, 34);
            Marquee_.setActivate(true);
        }

        /// <summary>
        /// 一覧で必要となるパラメータを設定する
        /// </summary>
        protected override void SetListParameter()
        {
            // ソート種類
            sortDisplay_ = SortDisplay.CostumePowerUpBaseSelect;

            // 一覧のオフセット
            listOffset_ = 180f;

            // 編成で使用しているキャラクター・アイテムの表示
            isExclusiveUse_ = false;

            // クリップ領域の設定
            panelClipRegion_ = new Vector4(980.0f, 310.0f, 1860f, 620f);
        }

        /// <summary>
        /// ローカルでのみ持ちたいパラメータを読み込む
        /// </summary>
        protected override void LoadLocalParameter()
        {
        }

        protected override void SaveLocalParameter()
        {
        }

        protected override void CreateCostumeList()
        {
            // Works on a copy so the RemoveAll calls below never change the player's own costume
            // list.
            List<PlayerCostumeInfo> tmp = new List<PlayerCostumeInfo>(DataManager.PlayerData.CostumeList);

            // 制服のみでかつ、レベルが足りない衣装を削除
            tmp.RemoveAll(x => ((x.MasterCostume.Type != (int)CostumeType.School)
                              || (x.MasterCostume.Position == (int)CostumePosition.Mist)));

            // After the first pass every remaining costume is school type, so this removes any
            // costume that CostumeUtility.IsPowerUppable rejects.
            tmp.RemoveAll(x => ((x.MasterCostume.Type == (int)CostumeType.School) && !util.IsPowerUppable(x)));

            // These queries are deferred and only run at the ToArray calls below, after tmp has
            // been filtered; the Mist query matches nothing because Mist-position costumes were
            // already removed.
            var headCostumeList = tmp.Where(costume => costume.MasterCostume.Position == (int)CostumePosition.Head);
            var bodyCostumeList = tmp.Where(costume => costume.MasterCostume.Position == (int)CostumePosition.Body);
            var footCostumeList = tmp.Where(costume => costume.MasterCostume.Position == (int)CostumePosition.Foot);
            var mistCostumeList = tmp.Where(costume => costume.MasterCostume.Position == (int)CostumePosition.Mist);

            // フィルターがかかったときに使用できるようにすべてのデータはリスト化して保持しておく
            allCostumeList_ = new List<PlayerCostumeInfo>(tmp);

            // 各パートのリストの作成
            headCostumeList_ = new List<PlayerCostumeInfo>(headCostumeList.ToArray());
            bodyCostumeList_ = new List<PlayerCostumeInfo>(bodyCostumeList.ToArray());
            footCostumeList_ = new List<PlayerCostumeInfo>(footCostumeList.ToArray());
            mistCostumeList_ = new List<PlayerCostumeInfo>(mistCostumeList.ToArray());
        }

        /// <summary>
        /// Handles the normal tap that picks the base costume; each guard returns silently.
        /// </summary>
        protected override void CostumeCellNormalTapAction(AllCostumeIconCell cell)
        {
            // 戻るボタンが押されているときは処理を行わない
            if (cell.CachedGameObject_.activeSelf == false)
            {
                return;
            }

            // Cells that report themselves unselectable are ignored.
            if (!cell.Selectable())
            {
                return;
            }


            // ダイアログが表示中なら処理を行わない
            if (dialog_ != null)
            {
                return;
            }

            // The base is recorded before the transition so the info display can read the chosen
            // costume's data.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            //情報の更新
            CostumeScene.targetCostumeData.PowerUpData_.RefreshBase(cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId);

            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumePowerUpInfo);
        }

        /// <summary>
        /// Unlike the normal tap, this does not check Selectable or dialog_, so details can be
        /// opened for any visible cell.
        /// </summary>
        protected override void CostumeCellLongTapAction(AllCostumeIconCell cell)
        {
            // 戻るボタンが押されているときは処理を行わない
            if (cell.CachedGameObject_.activeSelf == false)
            {
                return;
            }

            // Registers OnDialogCloseEnd as the close callback so dialog_ is cleared when the
            // dialog finishes.
            dialog_ = OpenDialog<CostumeDetailDialog>(CostumeDetailDialog.PREFAB_PATH, OnDialogCloseEnd, true);
            dialog_.SetUp(cell.PlayerCostumeInfo_, true);

            // ドラッグ判定を捨てる
            dragPanel_.OnPress(false);

            return;
        }

        protected override void CostumeCellUpdatedAction(AllCostumeIconCell cell)
        {
            // 備考：処理は必要なかったので実装していない
            return;
        }

        protected override void CostumePanelUpdatedAction()
        {
            // 備考：処理は必要なかったので実装していない
            return;
        }

        /// <summary>
        /// ダイアログが終了した後に呼び出される
        /// </summary>
        private void OnDialogCloseEnd()
        {
            // Clearing the reference lets normal taps select a base again; the panel is then
            // refreshed.
            dialog_ = null;
            dragPanel_.UpdatePanel();
        }
    }
}
