/*
 * Checks the birthday stored on ShopParameter and shows either a confirmation form that repeats
 * the date or an error form. Each test can only clear the single ageOK flag, so every test runs
 * and any one failure picks the error form. The two buttons close the dialog with BeforeCallback
 * or with PurchaseCallback.
 */
using System;
using UnityEngine;
using Valdezo.Scene.Shop;
using Valdezo.Scene;
using Valdezo.Data;

namespace Valdezo.Dialog.Shop
{
	public class PurchaseDialogAgeInputConfirm : BaseDialog
	{

		#region 年齢入力確認ダイアログ
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Purchase/Purchase_AgeInputConfirm";
		#endregion

		[SerializeField]
		private UIPanel DialogBase;

		[SerializeField]
		private GameObject ExecConfirmForm;

		[SerializeField]
		private GameObject ErrorConfirmForm;

		[SerializeField]
		private UILabel TextLabel;

		//処理キャンセル時に呼ぶ,処理実行時に呼ぶ
		public Action BeforeCallback;
		public Action PurchaseCallback;

		public static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		protected override void OnStart()
		{
			Valdezo.Debug.Log.Debug("=========== PurchaseDialogAgeInputConfirm ===========");

			//入力値があっているか確認
			int year = ShopParameter.Instance_.BirthdayYear;
			int month = ShopParameter.Instance_.BirthdayMonth;
			int day = ShopParameter.Instance_.BirthdayDay;

			DateTime now = DateTime.Now;
			Valdezo.Debug.Log.Debug(year.ToString());
			Valdezo.Debug.Log.Debug(month.ToString());
			Valdezo.Debug.Log.Debug(day.ToString());

			bool ageOK = true;
			//1900年より前、今年より後は不正
			if(1900 > year || year > now.Year)
			{
				ageOK = false;
			}

			if(1 > month || month > 12)
			{
				ageOK = false;
			}
			if(1 > day || day > 31)
			{
				ageOK = false;
			}

			// 判定：年が今年と同じ
			if (year == now.Year) {
				// In the current year, a later month, or the same month with a later day, is a
				// future date. If today is month 5 day 10, then month 5 day 11 fails and month 5
				// day 10 passes.
				if (month > now.Month || (month == now.Month && day > now.Day)) {
					//判定：今日の日付 より未来の日付
					ageOK = false;
				}
			}

			//存在しない日付かどうか検証
			DateTime test_birthday = new DateTime();
			// A date that fails to parse leaves test_birthday at DateTime.MinValue. This catches
			// days past the end of the month, such as month 2 day 30, which the 1 to 31 range
			// check allows.
			DateTime.TryParse(year.ToString() + "/" + month.ToString() + "/" + day.ToString() + " 00:00:00" , out test_birthday);
			if(test_birthday.Equals(DateTime.MinValue)){
				Valdezo.Debug.Log.Debug("Presence - Check false -");
				ageOK = false;
			}

			//年齢OKならダイアログにテキスト開示
			if(ageOK){
				ExecConfirmForm.SetActive(true);
				TextLabel.text = "「生年月日：" + year.ToString() + "年" + month.ToString()+ "月" + day.ToString()+ "日」で登録しますか？";
			}
			else{ //NGならダイアログ開示
				ErrorConfirmForm.SetActive(true);
			}
		}


		public void BeforeAgeConfirmDialog()
		{
			CloseDialog(BeforeCallback, null, false);
		}


		public void ExecutePuchase()
		{
			CloseDialog(PurchaseCallback, null, false);
		}
	}
}
