/*
 * Runs a sort popup in which the player toggles attribute check boxes and picks one sort
 * condition, then hands a SortData to the callback given to Initialize. Awake fetches the
 * SorterCondition on the same object for localized texts. Initialize must then fill conditionList_
 * and the condition buttons before ActivateSorterPanel opens the popup. SetButtonName gives button
 * parents index suffixes, which OnCheckButton and OnConditionButton parse back into an attribute
 * or a condition. selectedAttributes_ is kept in step with the active check sprites, while
 * SetConditionLabel and SetOrderLabel refresh the condition and order labels and notify
 * OnUpdateConditionLabel.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Valdezo.Utility;

namespace Valdezo.Dialog.Sort
{
    public class IconSorter : MonoBehaviour
    {
        /// <summary>
        /// EvolveCard shows the evolve-item check box and uses a tighter layout for the attribute
        /// check boxes; Normal hides that box.
        /// </summary>
        public enum Mode
        {
            Normal = 0,
            EvolveCard,
        }

        /// <summary>
        /// For Asc the second argument gets the Down text and the third the Up text; for Desc they
        /// are swapped.
        /// </summary>
        public delegate void OnUpdateConditionLabelDelegate(string conditionText, string orderFastText, string orderLateText);

        // 決定時に渡すソート情報.
        public struct SortData
        {
            /// <summary>
            /// A copy of the popup's selection, so the ResetSelect that follows the callback does
            /// not empty the receiver's set.
            /// </summary>
            public HashSet<ValdezoAttribute> attributeHash_;
            public SortCondition condition_;
            /// <summary>
            /// True only in EvolveCard mode, when the evolve-item check box differs from the stored
            /// preference and the preference has just been rewritten.
            /// </summary>
            public bool isResetPanel_;
        }

        //--------------------------------------------------------------
        // 変数-インスペクタ.
        //--------------------------------------------------------------

        [SerializeField]
        SorterPopUp sorterPopUp_;
        [SerializeField]
        GameObject sortConditionObj_;
        [SerializeField]
        UILabel sortConditionLabel_;
        [SerializeField]
        UILabel sortOrderLabel_;
        /// <summary>
        /// Parents of the check sprites; SetPositionAttributeCheckBoxs lays them out by array
        /// index.
        /// </summary>
        [SerializeField]
        UISprite[] checkParentArray_;
        /// <summary>
        /// The parent of checkArray_[i] is renamed CheckButton_i, but SetCheckButton looks sprites
        /// up by the enum's integer value, so the switch in OnCheckButton and the enum values must
        /// agree.
        /// </summary>
        [SerializeField]
        UISprite[] checkArray_;
        /// <summary>
        /// One entry per condition slot. Its text doubles as the condition's display label, and its
        /// parent is the clickable ConditionButton_i.
        /// </summary>
        [SerializeField]
        UILabel[] labelArray_;
        [SerializeField]
        UISprite decisionButton_;
        [SerializeField]
        UILabel decisionLabel_;
        [SerializeField]
        UIButton useEvolveItemButton_;
        [SerializeField]
        GameObject useEvolveItemCheckBoxObj_;
        [SerializeField]
        UIPanel panel_;

        // ボタンの名前.
        const string CheckKey_ = "CheckButton_";
        /// <summary>
        /// Prefixes that SetButtonName appends indices to; the click handlers match or strip them
        /// to recover the index.
        /// </summary>
        const string ConditionKey_ = "ConditionButton_";
        const string Nothing = " - ";

        Mode currentSorterMode_ = Mode.Normal;

        // ソートの条件.
        SorterCondition sorterCondition_;
        // 選択されている並び替え条件.
        List<SortCondition> conditionList_;
        // 選択されている属性.
        HashSet<ValdezoAttribute> selectedAttributes_;
        // 選択されている条件.
        SortCondition chosenCondition_;
        // 並び順
        SortOrder order_;
        /// <summary>
        /// Up and down order texts for the current condition type, filled by SetOrderLabel.
        /// </summary>
        string upText_;
        string downText_;

        /// <summary>
        /// Text last shown for the condition, passed on to OnUpdateConditionLabel.
        /// </summary>
        string conditionText_;

        //--------------------------------------------------------------
        // プロパティ.
        //--------------------------------------------------------------
        private UIPanel CachedUIPanel_
        {
            get { return panel_; }
        }
        /// <summary>
        /// Set by Initialize and invoked by OnDicisionButton without a null check, so Initialize
        /// has to run before a decision is made.
        /// </summary>
        private System.Action<SortData> DecisionAction_ { get; set; }

        // コールバック
        public OnUpdateConditionLabelDelegate OnUpdateConditionLabel;
        
        //--------------------------------------------------------------
        // デリゲート関数.
        //--------------------------------------------------------------

        // 属性のチェックボタン.
        public void OnCheckButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            ValdezoAttribute attribute;
            // UIButton.current is the button whose click is being handled; an unrecognised name
            // leaves the selection unchanged.
            switch (UIButton.current.name)
            {
            case CheckKey_ + "0":
                attribute = ValdezoAttribute.All;
                break;
            case CheckKey_ + "1":
                attribute = ValdezoAttribute.Pink;
                break;
            case CheckKey_ + "2":
                attribute = ValdezoAttribute.Orange;
                break;
            case CheckKey_ + "3":
                attribute = ValdezoAttribute.Yellow;
                break;
            case CheckKey_ + "4":
                attribute = ValdezoAttribute.Green;
                break;
            case CheckKey_ + "5":
                attribute = ValdezoAttribute.Blue;
                break;
            default:
                return;
            }

            // After the toggle the set can be empty. For example, with {All, Pink} selected,
            // unchecking All clears everything, so the decision button is disabled.
            SetCheckButton(attribute);

            // 何も選択されていなければ決定できない.
            if (selectedAttributes_.Count == 0)
            {
                DisableDecisionButton();
            }
            else
            {
                EnableDecisionButton();
            }
        }

        // 進化アイテム使用チェックボックスの切り替え.
        void OnUseEvolveItemCheckBox()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            // The active state of this object is the check box state that OnDicisionButton later
            // compares with the preference.
            useEvolveItemCheckBoxObj_.SetActive(!useEvolveItemCheckBoxObj_.activeSelf);
        }

        // ソート条件を選択.
        public void OnConditionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            // 選択された条件を反映.
            string message = UIButton.current.name.Replace(ConditionKey_, string.Empty);
            // A name such as "ConditionButton_3" leaves "3", which selects conditionList_[3]; an
            // index outside the list gives SortCondition.None.
            var condition = GetConditionAtIndex(int.Parse(message));
            SetCondition(condition);
        }

        // ソート属性の決定
        public void OnDicisionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            var sortData = new SortData();

            // 属性.
            sortData.attributeHash_ = new HashSet<ValdezoAttribute>(selectedAttributes_);

            // 条件.
            sortData.condition_ = chosenCondition_;

            // The preference is written only when it changes, and the reset flag is raised only in
            // that case.
            if (currentSorterMode_ == Mode.EvolveCard)
            {
                var userPreference = Valdezo.Data.DataManager.UserPreference;
                if (userPreference.IsSortUseEvolveItemAdvanceBase != useEvolveItemCheckBoxObj_.activeSelf)
                {
                    userPreference.IsSortUseEvolveItemAdvanceBase = useEvolveItemCheckBoxObj_.activeSelf;
                    sortData.isResetPanel_ = true;
                }
            }
            
            // The callback runs first. The labels are then refreshed from chosenCondition_ before
            // ResetSelect sets it to None, so this order is required. order_ is unchanged here, so
            // the order label keeps its direction.
            DecisionAction_(sortData);
            SetConditionLabel(chosenCondition_);
            SetOrderLabel(order_, GetConditionLabel(chosenCondition_));

            // 非表示にする
            DeactivateSorterPanel();
            ResetSelect();
        }

        // キャンセル
        public void OnCloseBtn()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            // Closing skips DecisionAction_, so the labels keep their previous values and only the
            // popup selection is discarded.
            DeactivateSorterPanel();
            ResetSelect();
        }

        //--------------------------------------------------------------
        // メソッド-MonoBehaviour.
        //--------------------------------------------------------------
        void Awake()
        {
            DeactivateConditionObject();

            // Needed by GetConditionMessage and SetOrderLabel, so the component must sit on the
            // same GameObject.
            sorterCondition_ = GetComponent<SorterCondition>();
        }

        //--------------------------------------------------------------
        // メソッド.
        //--------------------------------------------------------------

        // 並び替え属性ポップアップの初期化.
        public void Initialize(Mode sorterMode, List<SortCondition> conditions, SortCondition chosenCondition, SortOrder orderId, System.Action<SortData> action)
        {
            currentSorterMode_ = sorterMode;

            // 項目のセット
            conditionList_ = new List<SortCondition>();
            // limit counts the conditions still to place. With 3 conditions and 5 labels, slots
            // 0–2 are filled and shown and slots 3–4 have their parents hidden. Extra conditions
            // beyond the label count are ignored.
            var limit = conditions.Count;
            for(int i = 0; i < labelArray_.Length; ++i) {
                if(limit != 0) {
                    // The condition is added before GetConditionMessage is called, because that
                    // method returns Nothing for conditions not yet in conditionList_.
                    conditionList_.Add(conditions[i]);
                    labelArray_[i].text = GetConditionMessage(conditions[i]);

                    // 親を表示
                    labelArray_[i].transform.parent.gameObject.SetActive(true);
                    limit -= 1;
                } else {
                    // 親を非表示
                    labelArray_[i].transform.parent.gameObject.SetActive(false);
                }
            }

            SortData data = new SortData();
            data.condition_ = chosenCondition;

            DecisionAction_ = action;
            // The condition label is read from labelArray_ text, so this has to follow the slot
            // loop.
            SetConditionLabel(chosenCondition);
            SetOrderLabel(orderId, GetConditionLabel(chosenCondition));

            SetButtonName();

            // Also repositions the attribute check boxes for the given mode.
            SetUseEvolveItemButton(sorterMode);
        }

        // 並び替え条件を見れるボタンを表示.
        public void ActivateConditionObject()
        {
            sortConditionObj_.SetActive(true);
        }

        // 並び替え条件を見れるボタンを非表示.
        public void DeactivateConditionObject()
        {
            sortConditionObj_.SetActive(false);
        }

        // 並び替え属性ポップアップの表示.
        public void ActivateSorterPanel(HashSet<ValdezoAttribute> attributes, SortCondition condition)
        {
            // An unknown condition falls back to the first slot, which requires conditionList_ to
            // hold at least one entry.
            if (GetIndexAtCondition(condition) == -1)
            {
                condition = conditionList_[0];
            }

            // A copy, so toggling here never changes the caller's set.
            selectedAttributes_ = new HashSet<ValdezoAttribute>(attributes);
            foreach (var attribute in selectedAttributes_)
            {
                if (attribute == ValdezoAttribute.None) { continue; }
                // Each non-None attribute lights the sprite at its enum index; the decision button
                // is left as ResetSelect set it, enabled.
                checkArray_[(int)attribute].cachedGameObject.SetActive(true);
            }
            SetCondition(condition);
            sorterPopUp_.OpenDialog();
            // The check box is reloaded from the stored preference on each open, discarding
            // toggles from a cancelled session.
            UpdateUseEvolveItemCheckBox(currentSorterMode_);
        }

        // 並び替え属性ポップアップの非表示.
        public void DeactivateSorterPanel()
        {
            sorterPopUp_.CloseDialog();
        }

        // ソート順の更新
        public SortOrder SetOrder(SortOrder order)
        {
            // Flips Asc to Desc and Desc to Asc and returns the new value. Any other value shows
            // Nothing and is returned unchanged without touching order_.
            var rt = order;
            switch (order) {
            case SortOrder.Asc:
                rt = SortOrder.Desc;
                break;
            case SortOrder.Desc:
                rt = SortOrder.Asc;
                break;
            default:
                sortOrderLabel_.text = Nothing;
                return rt;
            }

            UpdateOrderLabel(rt);

            return rt;
        }

        void UpdatedConditionLabel()
        {
            // Runs only when a listener is attached; a missing order text is passed as an empty
            // string.
            if(OnUpdateConditionLabel != null) {
                string orderFastText = string.Empty;
                string orderLateText = string.Empty;

                if (order_ == SortOrder.Asc)
                {
                    orderFastText = downText_;
                    orderLateText = upText_;
                }
                else
                {
                    orderFastText = upText_;
                    orderLateText = downText_;
                }

                if (orderFastText == null) {
                    orderFastText = string.Empty;
                }
                if (orderLateText == null) {
                    orderLateText = string.Empty;
                }

                OnUpdateConditionLabel(conditionText_, orderFastText, orderLateText);
            }
        }

        // 初期ソートの種類からラベルを更新
        void SetOrderLabel(SortOrder order, string labelName)
        {
            // The order type is chosen by comparing the displayed text with each condition's
            // message. Because GetConditionMessage returns Nothing for conditions absent from
            // conditionList_, a Nothing label matches the first such condition tested.
            SortOrderType type;

            if (labelName == GetConditionMessage(SortCondition.Obtain)) {
                type = SortOrderType.Newness;
            }
            else if (labelName == GetConditionMessage(SortCondition.Unit)) {
                type = SortOrderType.Unit;
            }
            else if(labelName == GetConditionMessage(SortCondition.Skill) || labelName == GetConditionMessage(SortCondition.Appeal)) {
                type = SortOrderType.Order;
            }
            else if(labelName == GetConditionMessage(SortCondition.HitPoint)
                || labelName == GetConditionMessage(SortCondition.HitPoint) || labelName == GetConditionMessage(SortCondition.Advance)
                || labelName == GetConditionMessage(SortCondition.FashionableRevolution)) {
                type = SortOrderType.Amount;
            }
            else if(
                    labelName == GetConditionMessage(SortCondition.BeGoodAtPink) || 
                    labelName == GetConditionMessage(SortCondition.BeGoodAtOrange) ||
                    labelName == GetConditionMessage(SortCondition.BeGoodAtYellow) ||
                    labelName == GetConditionMessage(SortCondition.BeGoodAtGreen) ||
                    labelName == GetConditionMessage(SortCondition.BeGoodAtBlue)
                )
            {
                type = SortOrderType.StrongPoint;
            }
            else if (labelName == GetConditionMessage(SortCondition.LessonExclusiveUse) || labelName == GetConditionMessage(SortCondition.PowerUpExclusiveUse))
            {
                type = SortOrderType.ExclusiveUse;
            }
            else if (labelName == GetConditionMessage(SortCondition.EvolvePermit))
            {
                type = SortOrderType.Propriety;
            }
            else {
                // Any text that matches none of the groups falls back to Height.
                type = SortOrderType.Height;
            }

            // Builds keys such as "Order_" + type + "Up", which SorterCondition looks up.
            upText_ = sorterCondition_.GetOrderMessage(type, "Up");
            downText_ = sorterCondition_.GetOrderMessage(type, "Down");

            UpdateOrderLabel(order);
        }

        // ソート順の更新
        void UpdateOrderLabel(SortOrder order)
        {
            // Asc shows the Up text and Desc the Down text. Any other value shows Nothing and
            // returns before order_ and the listener are updated, so both keep their old state.
            switch (order) {
            case SortOrder.Asc:
                sortOrderLabel_.text = upText_;
                break;
            case SortOrder.Desc:
                sortOrderLabel_.text = downText_;
                break;
            default:
                sortOrderLabel_.text = Nothing;
                return;
            }
            order_ = order;

            UpdatedConditionLabel();
        }

        // ラベルの更新
        void SetConditionLabel(SortCondition conditionId)
        {
            // Uses the slot's label text, not a fresh localized lookup.
            conditionText_ = GetConditionLabel(conditionId);
            sortConditionLabel_.text = conditionText_;

            UpdatedConditionLabel();
        }

        // 条件のメッセージを取得
        string GetConditionMessage(SortCondition condition)
        {
            // None or a condition not in conditionList_ yields Nothing instead of a lookup.
            if (condition == SortCondition.None || GetIndexAtCondition(condition) == -1) {
                return Nothing;
            } else {
                return sorterCondition_.GetConditionMessage(condition);
            }
        }

        // 条件のラベルを取得
        string GetConditionLabel(SortCondition condition)
        {
            if (GetIndexAtCondition(condition) == -1)
            {
                return Nothing;
            }

            // The index is valid for labelArray_ because Initialize adds at most
            // labelArray_.Length conditions.
            return labelArray_[GetIndexAtCondition(condition)].text;
        }

        // リスト(conditionList_)ないで指定した条件のインデックスを検索する
        int GetIndexAtCondition(SortCondition condition)
        {
            var rt = -1;
            // Linear scan that returns the first matching slot, or -1 if there is none.
            for (int i = 0; i < conditionList_.Count; ++i) {
                if (conditionList_[i] == condition) {
                    rt = i;
                    break;
                }
            }

            return rt;
        }

        // リスト(conditionList_)ないで指定したインデックスの条件を取得する
        SortCondition GetConditionAtIndex(int index)
        {
            var rt = SortCondition.None;
            // Guards the index so that a malformed button suffix yields None instead of throwing.
            if (conditionList_.Count != 0 && 0 <= index && index < conditionList_.Count) {
                rt = conditionList_[index];
            }

            return rt;
        }

        // ボタン名の更新.
        void SetButtonName()
        {
            for (int i = 0; i < checkArray_.Length; ++i)
            {
                // Gives parents index-suffixed names such as CheckButton_2, which the click
                // handlers decode.
                checkArray_[i].transform.parent.name = CheckKey_ + i;
            }

            for (int i = 0; i < labelArray_.Length; ++i)
            {
                labelArray_[i].transform.parent.name = ConditionKey_ + i;
            }
        }

        // チェックボックスのアクティブ切り替え.
        void SetCheckButton(ValdezoAttribute attribute)
        {
            GameObject check = checkArray_[(int)attribute].gameObject;
            // All cannot be unchecked while it is the only selection, so the set never empties
            // from this click alone.
            if ((attribute == ValdezoAttribute.All)
                && (selectedAttributes_.Count == 1) && check.activeSelf)
            {
                return;
            }

            if (check.activeSelf)
            {
                check.SetActive(false);
                selectedAttributes_.Remove(attribute);
            }
            else
            {
                check.SetActive(true);
                selectedAttributes_.Add(attribute);
            }

            // 全てのみのチェック.
            if (attribute == ValdezoAttribute.All)
            {
                // Checking All reduces the selection to All only. Unchecking it while other
                // attributes are checked clears everything.
                if (SearchAttributeFlag(attribute)) { ShowAllOnlyCheck(); }
                else { HideAllCheck(); }
            }
            // 全てのチェックの切り替え.
            else
            {
                // Checking all five single attributes makes the count 5, so All is added as well
                // (6 entries). Unchecking one then leaves 5 including All, and
                // HideCheckOfAllButton drops All, leaving 4.
                if ((selectedAttributes_.Count > 4) && (!SearchAttributeFlag(ValdezoAttribute.All)))
                { ShowCheckOfAllButton(); ; }
                else if (selectedAttributes_.Count == 0) { ShowAllOnlyCheck(); }
                else { HideCheckOfAllButton(); }
            }
        }

        // 全てのみのチェック表示.
        void ShowCheckOfAllButton()
        {
            // All is added only when neither its sprite nor the set already has it, so a second
            // call changes nothing.
            GameObject check = checkArray_[(int)ValdezoAttribute.All].gameObject;
            if (!check.activeSelf && !SearchAttributeFlag(ValdezoAttribute.All))
            {
                check.SetActive(true);
                selectedAttributes_.Add(ValdezoAttribute.All);
            }
        }

        // 全てのチェック非表示.
        void HideCheckOfAllButton()
        {
            // Removes All only when both the sprite and the set show it, keeping the two in step.
            GameObject check = checkArray_[(int)ValdezoAttribute.All].gameObject;            
            if (check.activeSelf && SearchAttributeFlag(ValdezoAttribute.All))
            {
                check.SetActive(false);
                selectedAttributes_.Remove(ValdezoAttribute.All);
            }
        }

        // 全てのみのチェック表示.
        void ShowAllOnlyCheck()
        {
            selectedAttributes_.Clear();
            // Walks every enum value except None and uses its integer as the index, so checkArray_
            // needs an entry for each of those values.
            foreach (ValdezoAttribute attribute in System.Enum.GetValues(typeof(ValdezoAttribute)))
            {
                if (attribute == ValdezoAttribute.None) { continue; }

                if ((int)attribute == (int)ValdezoAttribute.All)
                {
                    selectedAttributes_.Add(attribute);
                    checkArray_[(int)attribute].cachedGameObject.SetActive(true);
                }
                else
                {
                    checkArray_[(int)attribute].cachedGameObject.SetActive(false);
                }
            }
        }

        // 全てのチェックの表示.
        void ShowAllCheck()
        {
            selectedAttributes_.Clear();
            foreach (ValdezoAttribute attribute in System.Enum.GetValues(typeof(ValdezoAttribute)))
            {
                if (attribute == ValdezoAttribute.None) { continue; }

                // Selects and lights every non-None attribute, including All.
                selectedAttributes_.Add(attribute);
                checkArray_[(int)attribute].cachedGameObject.SetActive(true);
            }
        }

        // 全てのチェックの非表示.
        void HideAllCheck()
        {
            for (int i = 0; i < checkArray_.Length; ++i)
            {
                // Hides every sprite by array position, then empties the set to match.
                checkArray_[i].gameObject.SetActive(false);
            }
            selectedAttributes_.Clear();
        }

        // 選択された属性が含まれているかチェック.
        bool SearchAttributeFlag(ValdezoAttribute attribute)
        {
            // Same result as a Contains call on the set.
            foreach (var att in selectedAttributes_)
            {
                if (att == attribute) { return true; }
            }
            return false;
        }

        // 選択された条件をセット.
        void SetCondition(SortCondition condition)
        {
            // The new slot is tinted and its button disabled so it cannot be picked again. The old
            // slot is restored only when it differs, and a condition outside the list (-1) gets no
            // highlight but is still stored.
            var newIndex = GetIndexAtCondition(condition);
            var oldIndex = GetIndexAtCondition(chosenCondition_);

            // 選択された条件と決定ボタンの更新
            if (newIndex != -1 && newIndex < labelArray_.Length)
            {
                labelArray_[newIndex].color = ValdezoColor.Faint_Pink;
                labelArray_[newIndex].transform.parent.GetComponent<UIButton>().isEnabled = false;
            }
            if (oldIndex != -1 && oldIndex < labelArray_.Length && oldIndex != newIndex)
            {
                labelArray_[oldIndex].color = Color.white;
                labelArray_[oldIndex].transform.parent.GetComponent<UIButton>().isEnabled = true;
            }
            chosenCondition_ = condition;
        }

        // 決定ボタンを有効.
        void EnableDecisionButton()
        {
            decisionLabel_.color = Color.white;
            decisionButton_.GetComponent<UIButton>().isEnabled = true;
        }

        // 決定ボタンを無効.
        void DisableDecisionButton()
        {
            decisionLabel_.color = Color.gray;
            decisionButton_.GetComponent<UIButton>().isEnabled = false;
        }

        /// <summary>
        /// Returns the popup to a blank state after either close path: no check sprites, the chosen
        /// condition's button restored, an empty set, a None condition and an enabled decision
        /// button.
        /// </summary>
        void ResetSelect()
        {
            for (int i = 0; i < checkArray_.Length; i++)
            {
                if (checkArray_[i].gameObject.activeSelf)
                {
                    checkArray_[i].gameObject.SetActive(false);
                }
            }
            var index = GetIndexAtCondition(chosenCondition_);
            if (index != -1 && index < labelArray_.Length)
            {
                labelArray_[index].color = Color.white;
                labelArray_[index].transform.parent.GetComponent<UIButton>().isEnabled = true;
            }
            selectedAttributes_.Clear();
            chosenCondition_ = SortCondition.None;
            EnableDecisionButton();
        }

        void SetUseEvolveItemButton(Mode sorterMode)
        {
            if (sorterMode != Mode.EvolveCard)
            {
                // Normal layout puts check boxes at x = 0, 265, 530 and so on. The EvolveCard
                // layout below uses -70, 140, 350 and so on to make room for the extra button.
                SetPositionAttributeCheckBoxs(0.0f, 265.0f);

                useEvolveItemButton_.gameObject.SetActive(false);
                return;
            }

            SetPositionAttributeCheckBoxs(-70.0f, 210.0f);

            // EventDelegate.Set replaces the onClick list, so calling Initialize again does not
            // stack handlers.
            EventDelegate.Set(useEvolveItemButton_.onClick, new EventDelegate.Callback(OnUseEvolveItemCheckBox));
            useEvolveItemButton_.gameObject.SetActive(true);

            UpdateUseEvolveItemCheckBox(sorterMode);
        }

        void UpdateUseEvolveItemCheckBox(Mode sorterMode)
        {
            if (sorterMode != Mode.EvolveCard)
            {
                return;
            }

            useEvolveItemCheckBoxObj_.SetActive(Valdezo.Data.DataManager.UserPreference.IsSortUseEvolveItemAdvanceBase);
        }

        void SetPositionAttributeCheckBoxs(float startPosX, float distanceX)
        {
            for (int i = 0; i < checkParentArray_.Length; ++i)
            {
                var target = checkParentArray_[i];
                // A null entry is skipped but still takes its index, so the spacing of the others
                // does not shift.
                if (target == null)
                {
                    continue;
                }

                target.cachedTransform.localPosition = new Vector3(startPosX + (distanceX * i), 0.0f, 0.0f);
            }
        }
    }
}
