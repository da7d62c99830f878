/*
 * Collects a birth year, month and day from three input fields and keeps them on the shared
 * ShopParameter singleton, where PurchaseDialogAgeInputConfirm reads them to validate them. Zero
 * stands for an empty part throughout. Registering stores the input and closes with NextCallback,
 * while closing plays a sound and passes no callback.
 */
using System;
using UnityEngine;

namespace Valdezo.Dialog.Shop {
    public class PurchaseDialogAgeConfirm : BaseDialog {
        #region 生年月日入力ダイアログ
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Purchase/Purchase_AgeInput";
        public static readonly string PREFAB_PATH_AFTER_CESA = @"Prefab/Dialog/Dialogs/Purchase/Purchase_AgeInputAfterCesa";
        #endregion

        [SerializeField]
        private UIPanel DialogBase;

        [SerializeField]
        private UIInput YearInput;

        [SerializeField]
        private UIInput MonthInput;

        [SerializeField]
        private UIInput DateInput;

        //次に表示するUI
        public Action NextCallback;

		/// <summary>
		/// Only nonzero stored parts are copied back, so a field that was left empty earlier
		/// reopens empty rather than showing 0.
		/// </summary>
		protected override void OnStart()
		{
			Valdezo.Debug.Log.Debug("=========== PurchaseDialogAgeConfirm ===========");

			//ShopParameter に保持している入力した誕生日を、入力欄に入れておく（戻ってきた時用）
			if (Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayYear !=0)
			{
				YearInput.value = Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayYear.ToString();
			}
			if (Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayMonth !=0)
			{
				MonthInput.value = Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayMonth.ToString();
			}
			if (Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayDay !=0)
			{
				DateInput.value = Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayDay.ToString();
			}
		}

        public void CloseAgeDialog()
        {
            MainSoundManager.Instance_.PlaySE("se_074_popupclose");

            CloseDialog(null, null, false);
        }

        /// <summary>
        /// All three values are cleared to 0 first so that a field emptied since the last visit
        /// does not keep its old number. For example, a stored year of 1990 with the year field now
        /// empty gives BirthdayYear 0, which the confirm dialog rejects as before 1900.
        /// </summary>
        public void OnRegistAge()
        {
			// 入力された年月日を保持する（未入力は0）
			Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayYear = 0;
			Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayMonth = 0;
			Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayDay = 0;
			if (YearInput.value.Length !=0)
			{
				Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayYear = int.Parse(YearInput.value);
			}
			if (MonthInput.value.Length !=0)
			{
				Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayMonth = int.Parse(MonthInput.value);
			}
			if (DateInput.value.Length !=0)
			{
				Valdezo.Scene.Shop.ShopParameter.Instance_.BirthdayDay = int.Parse(DateInput.value);
			}

			CloseDialog(NextCallback, null, false);
        }

    }
}
