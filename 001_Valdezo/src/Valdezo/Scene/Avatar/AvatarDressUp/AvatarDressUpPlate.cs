/*
 * Runs the dress-up plate: three costume slots (head, body, leg), a costume list with four filter
 * tabs, a closet capacity label, and reset and change buttons. Awake wires the slots' change
 * callback and collects the eight tab objects, so it has to run before SetUp. SetUp fills each
 * slot from the player's costume list by the avatar's equipped ids, restores the last tab from
 * user preferences and opens the list. Clicking a list row places that costume in its slot. The
 * change button sends the three ids to the server; the reply refreshes the avatar data and fades
 * to the after-dress-up screen.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Avatar.AvatarDressUpAfter;
using Valdezo.Scene.Avatar.ScrollView;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Review;
using Valdezo.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarDressUp
{
    /// <summary>
    /// アバタードレスアッププレート
    /// </summary>
    [DisallowMultipleComponent]
    public sealed class AvatarDressUpPlate : MonoBehaviour 
    {
        /// <summary>表示パネル</summary>
        [SerializeField]
        private ScrollViewAvatarDressUp scrollView;

        /// <summary>現在のタブ</summary>
        private CostumePosition currentTab;
        /// <summary>クローゼット容量ラベル</summary>
        [SerializeField]
        private UILabel closetCapacityLabel;
        
        /// <summary>タブ(全て)が有効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabAllEnable ;
        /// <summary>タブ(全て)が無効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabAllDisable;
        /// <summary>タブ(全て)のタブ状態を管理する辞書</summary>
        private Dictionary<CostumePosition, bool> tabStateDictionary = new Dictionary<CostumePosition,bool>();

        /// <summary>タブ(頭のみ)が有効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabHeadEnable;
        /// <summary>タブ(頭のみ)が無効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabHeadDisable;

        /// <summary>タブ(体のみ)が有効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabBodyEnable;
        /// <summary>タブ(体のみ)が無効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabBodyDisable;

        /// <summary>タブ(足のみ)が有効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabLegEnable;

        /// <summary>タブ(足のみ)が無効状態の時のゲームオブジェクト</summary>
        [SerializeField]
        private GameObject tabLegDisable;
        
        /// <summary>タブゲームオブジェクトを保持するリスト</summary>
        private List<GameObject> tabGameobjectList = new List<GameObject>();


        /// <summary>ドレスアイコン(頭)</summary>
        [SerializeField]
        private AvatarDressIcon dressUpHead;
        /// <summary>ドレスアイコン(体)</summary>
        [SerializeField]
        private AvatarDressIcon dressUpBody;
        /// <summary>ドレスアイコン(足)</summary>
        [SerializeField]
        private AvatarDressIcon dressUpLeg;

        /// <summary>ドレスアイコンリセットボタン</summary>
        [SerializeField]
        private UIButton dressResetButton;

        /// <summary>ドレスアイコンリセットボタンのスプライト</summary>
        [SerializeField]
        private UISprite dressResetButtonSprite;

        /// <summary>着せ替えボタン</summary>
        [SerializeField]
        private NguiTweenButtonEx dressChangeButton;

        /// <summary>
        /// コンポーネント取得の有効性のチェック
        /// </summary>
        private bool Valid()
        {
            // Checks each group of serialized references in order, stops at the first gap and logs
            // it. A true result means every reference used by this plate is assigned.
            if (this.scrollView == null)
            {
                Debug.Log.Error("scrollView is not set.");
                return false;
            }

            if (this.closetCapacityLabel == null)
            {
                Debug.Log.Debug("closetCapacityLabel is not set.");
                return false;
            }

            if ((this.tabAllEnable == null) || (this.tabAllDisable == null) ||
                (this.tabHeadEnable == null) || (this.tabHeadDisable == null) ||
                (this.tabBodyEnable == null) || (this.tabBodyDisable == null) ||
                (this.tabLegEnable == null) || (this.tabLegDisable == null))
            {
                Debug.Log.Error("please set tab button image gameobject");
                return false;
            }

            if ((this.dressUpHead == null) || (this.dressUpBody == null) || (this.dressUpLeg == null))
            {
                Debug.Log.Error("please set avatar select image gameobject");
                return false;
            }

            if ((this.dressResetButton == null) || (this.dressResetButtonSprite == null)  || (this.dressChangeButton == null))
            {
                Debug.Log.Error("please set tab button image gameobject");
                return false;
            }

            return true;
        }

        /// <summary>
        /// インスペクター表示の変更があったときのイベント
        /// </summary>
        private void OnValidate()
        {
            // An editor-only check, skipped in play mode and on inactive objects.
            if (Application.isPlaying || !NGUITools.GetActive(this)) return;
            if (!this.Valid()) return;
        }

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // Each of the four CostumePosition keys is added once, in Awake; Dictionary.Add throws
            // if a key is already present.
            this.tabStateDictionary.Add(CostumePosition.ALL, false);
            this.tabStateDictionary.Add(CostumePosition.HEAD, false);
            this.tabStateDictionary.Add(CostumePosition.BODY, false);
            this.tabStateDictionary.Add(CostumePosition.LEG, false);

            // The list holds the tab objects in pairs, enabled object then disabled object, for
            // ALL, HEAD, BODY and LEG. TabVisibleChangeAll and SetAllTabButtonClickEnable walk all
            // eight entries.
            this.tabGameobjectList.Add(this.tabAllEnable);
            this.tabGameobjectList.Add(this.tabAllDisable);
            this.tabGameobjectList.Add(this.tabHeadEnable);
            this.tabGameobjectList.Add(this.tabHeadDisable);
            this.tabGameobjectList.Add(this.tabBodyEnable);
            this.tabGameobjectList.Add(this.tabBodyDisable);
            this.tabGameobjectList.Add(this.tabLegEnable);
            this.tabGameobjectList.Add(this.tabLegDisable);

            // Each slot calls ChangeButtonReflesh whenever its data is set or deleted, so the
            // reset and change buttons follow the slots. This wiring has to exist before SetUp
            // assigns the slots.
            this.dressUpHead.OnChangeCostumeDataCallback = ChangeButtonReflesh;
            this.dressUpBody.OnChangeCostumeDataCallback = ChangeButtonReflesh;
            this.dressUpLeg.OnChangeCostumeDataCallback = ChangeButtonReflesh;
        }

        /// <summary>
        /// ドレスアップ画面の初期化 
        /// </summary>
        /// <param name="playerAvatarInfo">ドレスアップメニューで表示するアバターのプレイヤーアバターID</param>
        public void SetUp(PlayerAvatarInfo playerAvatarInfo)
        {
            // List.Find returns the first owned costume whose non-empty id equals the avatar's
            // equipped head id, or null. The slot is left empty when the equipped id is null or
            // empty, or when it matches no owned costume.
            this.dressUpHead.CostumeData = DataManager.PlayerData.CostumeList.Find(obj => (obj.CostumeInfo.PlayerCostumeId != null)
                                                                                  && (!obj.CostumeInfo.PlayerCostumeId.Equals(string.Empty)
                                                                                  && (playerAvatarInfo.AvatarInfo.EquipHeadPlayerCostumeId != null)
                                                                                  && (!playerAvatarInfo.AvatarInfo.EquipHeadPlayerCostumeId.Equals(string.Empty)
                                                                                  && (obj.CostumeInfo.PlayerCostumeId.Equals(playerAvatarInfo.AvatarInfo.EquipHeadPlayerCostumeId)))));


            // The same lookup for the body slot, using the avatar's body equip id.
            this.dressUpBody.CostumeData = DataManager.PlayerData.CostumeList.Find(obj => (obj.CostumeInfo.PlayerCostumeId != null)
                                                                                  && (!obj.CostumeInfo.PlayerCostumeId.Equals(string.Empty)
                                                                                  && (playerAvatarInfo.AvatarInfo.EquipBodyPlayerCostumeId != null)
                                                                                  && (!playerAvatarInfo.AvatarInfo.EquipBodyPlayerCostumeId.Equals(string.Empty)
                                                                                  && (obj.CostumeInfo.PlayerCostumeId.Equals(playerAvatarInfo.AvatarInfo.EquipBodyPlayerCostumeId)))));

            // The leg slot is matched against the avatar's foot equip id.
            this.dressUpLeg.CostumeData = DataManager.PlayerData.CostumeList.Find(obj => (obj.CostumeInfo.PlayerCostumeId != null)
                                                                                  && (!obj.CostumeInfo.PlayerCostumeId.Equals(string.Empty)
                                                                                  && (playerAvatarInfo.AvatarInfo.EquipFootPlayerCostumeId != null)
                                                                                  && (!playerAvatarInfo.AvatarInfo.EquipFootPlayerCostumeId.Equals(string.Empty)
                                                                                  && (obj.CostumeInfo.PlayerCostumeId.Equals(playerAvatarInfo.AvatarInfo.EquipFootPlayerCostumeId)))));
            //　衣装変更条件付けのタブのローカルセーブ値がロードする
            this.LoadLocalSaveParameter();
            
            //表示パネル情報作成
            scrollView.PanelActivate(playerAvatarInfo, currentTab);
            // Rows clicked in the list are routed to OnClickDressRow, which fills the slot for
            // that costume's position.
            scrollView.onClickDressRow = OnClickDressRow;
            // Applying the restored tab also saves it back, resets the list for that tab and
            // updates the capacity label.
            this.ChangeTab(currentTab);

        }
               
        /// <summary>
        /// 列をクリックした時のイベントです
        /// </summary>
        /// <param name="data">クリックされたデータ、リストの行が今回の列になります</param>
        private void OnClickDressRow(PlayerCostumeInfo data)
        {
            //脱着する場所がわかるようタイプに変換
            CostumePosition costumePositionType = CostumePositionConverter.ConvertIntToCostumePosition(data.MasterCostume.Position);

            //脱着する場所に衣装データを渡す
            AvatarDressIcon targetCostumeIcon = null;

            // The costume's master Position decides the slot. Any position other than HEAD, BODY
            // or LEG logs an error and leaves every slot unchanged.
            if (costumePositionType == CostumePosition.HEAD)
            {
                targetCostumeIcon = this.dressUpHead;
            }
            else if (costumePositionType == CostumePosition.BODY)
            {
                targetCostumeIcon = this.dressUpBody;
            }
            else if (costumePositionType == CostumePosition.LEG)
            {
                targetCostumeIcon = this.dressUpLeg;
            }
            else
            {
                Debug.Log.Error("invalid costume position type.");
                return;
            }

            // Assigning replaces whatever the slot held, so each position keeps one costume. The
            // slot's own callback refreshes the buttons during this assignment, before the
            // explicit refresh below.
            targetCostumeIcon.CostumeData = data;
            // Recomputes the button states from all three slots.
            ChangeButtonReflesh();
        }
         

        /// <summary>
        /// 着せ替えボタンの表示を切り替え
        /// </summary>
        private void ChangeButtonReflesh()
        {
            // Counts the empty slots among the three icons; the reset button's state depends on
            // this count.
            int nullCount = 0;

            //頭
            if (this.dressUpHead == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.HeadCostumeInfo == null)
            {
                return;
            }
            if (this.dressUpHead.CostumeData == null)
            {
                nullCount += 1;
            }

            //体
            if (this.dressUpBody == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.BodyCostumeInfo == null)
            {
                return;
            }
            if (this.dressUpBody.CostumeData == null)
            {
                nullCount += 1;
            }

            //足
            if (this.dressUpLeg == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.FootCostumeInfo == null)
            {
                return;
            }
            if (this.dressUpLeg.CostumeData == null)
            {
                nullCount += 1;
            }

            //衣装変更ボタンを押せるように
            this.dressChangeButton.isEnabled = true;
            //衣装をリセットできないならボタンを押せないように

            this.dressResetButton.isEnabled = !(nullCount == 3);
            // Reset stays usable while at least one slot holds a costume. Example: head set, body
            // and leg empty gives nullCount 2, so reset is enabled and drawn white. All three
            // empty gives 3, so reset is disabled and dimmed.
            if(this.dressResetButton.isEnabled == true){
                this.dressResetButtonSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                // Each RGB channel is 128/255, about 0.5, giving a mid gray at full alpha that
                // marks the reset button as unavailable.
                this.dressResetButtonSprite.color = new Color((128f / 255f), (128f / 255f), (128f / 255f), 1.0f);
            }
        }        
        
        /// <summary>
        /// クローゼット容量表示更新 
        /// </summary>
        /// <param name="numerator">分子</param>
        /// <param name="denominator">分母</param>
        private void SetClosetCapacityLabel(int numerator, int denominator)
        {
            // Fills the label's localized format with the two numbers, the count first and the
            // limit second.
            NguiMisc.LocalizeTextByFormat(this.closetCapacityLabel, numerator, denominator);
        }

        /// <summary>
        /// (全て)のタブをクリックした時のイベント
        /// </summary>
        public void OnClickTabAll()
        {
            // Each of the four tab handlers only forwards its CostumePosition to OnClickTab.
            this.OnClickTab(CostumePosition.ALL);
        }

        /// <summary>
        /// (頭のみ)のタブをクリックした時のイベント
        /// </summary>
        public void OnClickTabHead()
        {
            this.OnClickTab(CostumePosition.HEAD);
        }

        /// <summary>
        /// (体のみ)のタブをクリックした時のイベント
        /// </summary>
        public void OnClickTabBody()
        {
            this.OnClickTab(CostumePosition.BODY);
        }

        /// <summary>
        /// (足のみ)のタブをクリックした時のイベント
        /// </summary>
        public void OnClickTabLeg()
        {
            this.OnClickTab(CostumePosition.LEG);
        }

        /// <summary>
        /// リセットボタンのクリックイベント
        /// </summary>
        public void OnClickReset()
        {
            //選択中のアバターの衣装をリセット
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            // Clears only the local slots. Each null assignment runs that slot's SetUp(null) and
            // callback, and nothing reaches the server until the change button is pressed.
            this.dressUpHead.CostumeData = null;
            this.dressUpBody.CostumeData = null;
            this.dressUpLeg.CostumeData = null;
        }

        /// <summary>
        /// 着せ替えボタンのクリックイベント
        /// </summary>
        public void OnClickDressChange()
        {
            // The confirm sound plays before the request is built and sent.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            this.ApiAvatarSetcostumeStart();
        }
        
        /// <summary>
        /// Builds the set-costume request from the three slots and sends it;
        /// ApiAvatarSetcostumeCallBack handles the reply.
        /// </summary>
        private void ApiAvatarSetcostumeStart()
        {
            RequestAvatarSetcostume requestAvatarSetcostume = new RequestAvatarSetcostume();

            string headPlayerCostumeId = null;
            string bodyPlayerCostumeId = null;
            string footPlayerCostumeId = null;

            // A slot contributes its player costume id only when the icon, its data and the data's
            // CostumeInfo all exist; otherwise the id stays null.
            if (this.dressUpHead != null && this.dressUpHead.CostumeData != null && this.dressUpHead.CostumeData.CostumeInfo != null)
            {
                headPlayerCostumeId = this.dressUpHead.CostumeData.CostumeInfo.PlayerCostumeId;
            }

            if (this.dressUpBody != null && this.dressUpBody.CostumeData != null && this.dressUpBody.CostumeData.CostumeInfo != null)
            {
                bodyPlayerCostumeId = this.dressUpBody.CostumeData.CostumeInfo.PlayerCostumeId;
            }

            if (this.dressUpLeg != null && this.dressUpLeg.CostumeData != null && this.dressUpLeg.CostumeData.CostumeInfo != null)
            {
                footPlayerCostumeId = this.dressUpLeg.CostumeData.CostumeInfo.PlayerCostumeId;
            }

            //何も着ていない場合には、Stringが Null となってしまうので、空文字「String.Empty」を入れる
            if (headPlayerCostumeId == null)
                headPlayerCostumeId = string.Empty;
            // An empty slot is sent as an empty string, never as null. Example: with only the head
            // set, the request carries the head id, "" and "".
            if (bodyPlayerCostumeId == null)
                bodyPlayerCostumeId = string.Empty;
            if (footPlayerCostumeId == null)
                footPlayerCostumeId = string.Empty;

            //衣装の着替えで空文字が入ってしまう、そういう場合は本来の衣装を着せ替えしていないため、初回記録条件が発動しない
            bool optionIsFirstChangeCostume = false;

            // The first-dress check runs only when at least one id is non-empty. With all three
            // empty, the flag stays false and IsNew is not called.
            if (!string.IsNullOrEmpty(headPlayerCostumeId) || !string.IsNullOrEmpty(bodyPlayerCostumeId) || !string.IsNullOrEmpty(footPlayerCostumeId))
            {
                optionIsFirstChangeCostume = BrowseUtility.IsNew(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, Browse.AvatarDressed);
            }
        
            // The flag is stored in a static field of AvatarDressUpAfterDisplay before the request
            // is sent.
            AvatarDressUpAfterDisplay.IsFirstChangeCostume = optionIsFirstChangeCostume;
            
            requestAvatarSetcostume.HeadPlayerCostumeId = headPlayerCostumeId;
            requestAvatarSetcostume.BodyPlayerCostumeId = bodyPlayerCostumeId;
            requestAvatarSetcostume.FootPlayerCostumeId = footPlayerCostumeId;

            // The request targets the avatar chosen in AvatarSceneManager, identified by its
            // player avatar id.
            requestAvatarSetcostume.PlayerAvatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId;

            // The request is handed to ApiManager with ApiAvatarSetcostumeCallBack as the reply
            // handler.
            ApiManager.Instance.AvatarSetcostume(requestAvatarSetcostume, this.ApiAvatarSetcostumeCallBack);
        }

        /// <summary>
        /// AvatarSetcostumeのコールバック
        /// </summary>
        private void ApiAvatarSetcostumeCallBack()
        {
            //　着替えた衣装をデータに仕舞う
            AvatarSceneManager.targetAvatarData.Reflesh(
                AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId);
            
            //衣装変更後の変更後画面に移る前に、Reviewプレートのチェックを行い、ローカルデータを更新しておく
            ReviewRouteChecker.Instance.StartChecking();

            // The avatar data refresh and the review check both run before the fade, so the
            // after-dress-up screen starts from updated data. The fade uses black.
            GameManager.Instance_.FadeTransitionDisplay(
                        GameManager.Displays.Avatar_DressUpAfter, Color.black, false, null);

        }

        #region タブボタン関連処理

        /// <summary>
        /// タブボタンをクリックした時のイベント
        /// </summary>
        private void OnClickTab(CostumePosition tabType)
        {
            // Clicking the tab already shown does nothing: no sound, no save and no list reset.
            if (this.currentTab == tabType) return;

            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null); ;

            this.ChangeTab(tabType);
            
        }

        /// <summary>
        /// タブ表示を切り替え
        /// </summary>
        /// <param name="tabType">タブの種類</param>
        private void ChangeTab(CostumePosition tabType)
        {
            //現在選択中のタブ情報更新
            this.currentTab = tabType;
            //ローカルセーブ
            this.SaveLocalParameter();
            
            // All eight tab objects are hidden first, and each of the four checks below turns on
            // one object of its pair. Example: HEAD shows tabHeadEnable together with the disabled
            // objects of ALL, BODY and LEG.
            this.TabVisibleChangeAll(false);

            if (tabType == CostumePosition.ALL)
            {
                this.tabAllEnable.SetActive(true);
            }
            else
            {
                this.tabAllDisable.SetActive(true);
            }

            if (tabType == CostumePosition.HEAD)
            {
                this.tabHeadEnable.SetActive(true);
            }
            else
            {
                this.tabHeadDisable.SetActive(true);
            }

            if (tabType == CostumePosition.BODY)
            {
                this.tabBodyEnable.SetActive(true);
            }
            else
            {
                this.tabBodyDisable.SetActive(true);
            }

            if (tabType == CostumePosition.LEG)
            {
                this.tabLegEnable.SetActive(true);
            }
            else
            {
                this.tabLegDisable.SetActive(true);
            }

            //スクロール値を初期化しD&Dの設定値を切り替え
            scrollView.ChangeTabType(tabType);

            //クローゼット容量表示の更新
            SetClosetCapacityLabel(scrollView.playerCostumeListCount, DataManager.PlayerData.PlayerInfo.CostumeLimit);
        }

        /// <summary>
        ///  タブの表示を切り替え
        /// </summary>
        private void TabVisibleChangeAll(bool isActive)
        {
            // Walks the eight objects collected in Awake.
            foreach (GameObject tab in this.tabGameobjectList)
            {
                tab.SetActive(isActive);
            }
        }

        /// <summary>
        /// タブボタンのクリック有効無効のセット
        /// </summary>
        public void SetAllTabButtonClickEnable(bool isEnable)
        {
            foreach (GameObject tab in this.tabGameobjectList)
            {
                // This assumes each of the eight tab objects carries a UIButton component.
                tab.GetComponent<UIButton>().isEnabled = isEnable;
            }
        }

        #endregion

        /// <summary>
        /// 衣装変更条件付けのタブの記憶値をセーブ
        /// </summary>
        private void SaveLocalParameter()
        {

            // Maps the current tab to the stored number: ALL 0, HEAD 1, BODY 2, LEG 3.
            // LoadLocalSaveParameter reads the same numbers back.
            int userPrefAvatarDressUpTab = 0; //0:ALL

            if (this.currentTab == CostumePosition.HEAD)
            {
                userPrefAvatarDressUpTab = 1;
            }
            else if (this.currentTab == CostumePosition.BODY)
            {
                userPrefAvatarDressUpTab = 2;
            }
            else if (this.currentTab == CostumePosition.LEG)
            {
                userPrefAvatarDressUpTab = 3;
            }

            // Preferences are written only when the number differs, so re-applying a restored tab
            // in SetUp does not save again.
            if (DataManager.UserPreference.AvatarDressUpConditionsTab != userPrefAvatarDressUpTab)
            {
                DataManager.UserPreference.AvatarDressUpConditionsTab = userPrefAvatarDressUpTab;
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }
        }

        /// <summary>
        /// 衣装変更条件付けのタブの記憶値をロード
        /// </summary>
        private void LoadLocalSaveParameter()
        {
            int userPrefAvatarDressUpTab = DataManager.UserPreference.AvatarDressUpConditionsTab;
            CostumePosition costumePostion = CostumePosition.ALL;

            // Any stored number other than 1, 2 or 3 falls back to ALL.
            if (userPrefAvatarDressUpTab == 1)
            {
                costumePostion = CostumePosition.HEAD;
            }
            else if (userPrefAvatarDressUpTab == 2)
            {
                costumePostion = CostumePosition.BODY;
            }
            else if (userPrefAvatarDressUpTab == 3)
            {
                costumePostion = CostumePosition.LEG;
            }
            // Only sets currentTab; the tab visuals and the list follow when SetUp calls
            // ChangeTab.
            this.currentTab = costumePostion;
        }
    }
}
