/*
 * Turns error objects and server status codes into full-size localized popups on the shared
 * CommonUIManager popup. Nearly every entry point hides the loading spinner before it shows
 * anything. Dialog first matches the error's exact runtime type or its string form, and otherwise
 * treats it as an Info with numeric Code and Status. Each popup's buttons run one of three things:
 * the caller's eventDelegate as a retry, a report through SendToDelegate, or a flow owned by
 * ValdezoSceneManager such as pre-title, migration or the store. Alert, AppUpdateDialog,
 * MaintenanceDialog and the others build fixed popups for specific server conditions, and
 * IsShowDialog reports whether a popup is open.
 */
using UnityEngine;
using System.Collections;
using System;
using TalsaRa;
using GooglePlayGames.BasicApi;
using Valdezo.Dialog;
using Valdezo.Data;
using Valdezo.Network;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.CommonUI.PopUpDefinition;
using Valdezo.Scene.Title;

public static class NetworkException {

	/// <summary>
	/// Flag holder that Dialog reads in a fixed order: CapacityOver, IsUserBlocked, IsMasterBroken,
	/// IsResponseDataBroken. The first true flag picks the popup, and if every flag is false Dialog
	/// shows nothing for this error.
	/// </summary>
	public class Valdezo_Specific_Error {
		/// <summary>
		/// Starts true, so a new instance with nothing set produces the capacity popup. Because
		/// CapacityOver is checked first, a caller reporting any other flag must also set this one
		/// to false.
		/// </summary>
		private bool capacityOver_ = true;
		private bool isUserBlocked_;
		private bool isMasterBroken_;
		private bool isResponseDataBroken_;

		public Valdezo_Specific_Error() {}

		public bool CapacityOver
		{
			get { return capacityOver_; }
			set { capacityOver_ = value; }
		}

		public bool IsUserBlocked
		{
			get { return isUserBlocked_; }
			set { isUserBlocked_ = value; }
		}

		public bool IsMasterBroken
		{
			get { return isMasterBroken_; }
			set { isMasterBroken_ = value; }
		}

		public bool IsResponseDataBroken
		{
			get { return isResponseDataBroken_; }
			set { isResponseDataBroken_ = value; }
		}
	}

    private static EventDelegate.Callback networkManager_;

    /// <summary>
    /// isStartup only matters for ErrorNetworkUnknown. eventDelegate is attached to the Retry or OK
    /// button of the retryable branches, so the caller decides what a retry does.
    /// </summary>
    public static void Dialog(object error, EventDelegate eventDelegate = null, bool isStartup = false)
	{
		// Runs before any branch, so the spinner is also hidden for the null-error fallback at the
		// end.
		CommonUIManager.Instance_.Spinner_.Deactive();

		if (error != null) {
			// Types are compared with GetType() == typeof, so a subclass of any listed type
			// matches none of these checks. It falls through to the string checks and then to the
			// Info handling.
			if (error.GetType () == typeof(ErrorDto)) {
				ErrorDto errorDetail = error as ErrorDto;

				string title = Localization.Get ("Error_Parrot_Title");
				string body = string.Format (Localization.Get ("Error_Parrot_Body"), errorDetail.code, errorDetail.detail);
				// "api.expired" swaps in the purchase title and body but keeps the same code and
				// detail format arguments.
				if (errorDetail.code == "api.expired")
				{
					title = Localization.Get ("Error_ParrotPurchace_Title");
					body = string.Format (Localization.Get ("Error_ParrotPurchace_Body"), errorDetail.code, errorDetail.detail);
				}
				Dbg.Warning ("Network dialog error: 1" + errorDetail.code);

				// Black report button first, Pink OK second, which returns to pre-title. The
				// trailing true on the report button is passed on to ButtonData as given.
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					title,
					body,
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Black, 
							Localization.Get ("Error_Sendto"), 
							ValdezoSceneManager.Instance.SendToDelegate (), 
							true),
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_OK"), 
							ValdezoSceneManager.Instance.JumpToPreTitleDelegate())
					});
			}
			else if (error.GetType () == typeof(ErrorNetworkDisconnected))
			{
				ErrorDto errorDetail = error as ErrorDto;

				Dbg.Warning ("Network dialog error: 2" + errorDetail.code);
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_Not_Connect_Title"),
					string.Format (Localization.Get ("Error_Parrot_Body"), errorDetail.code, errorDetail.detail),
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Black, 
							Localization.Get ("Error_Sendto"), 
							ValdezoSceneManager.Instance.SendToDelegate (), 
							true),
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_OK"), 
							ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
						)
					});
			}
			else if (error.GetType () == typeof(ErrorNetworkUnknown))
			{
				ErrorNetworkUnknown errorDetail = error as ErrorNetworkUnknown;

				// The Reboot button defaults to pre-title. During startup it is replaced with the
				// pre-title retry delegate.
				EventDelegate action = ValdezoSceneManager.Instance.JumpToPreTitleDelegate ();

				if(isStartup)
				{
					//リトライの場合はリトライを呼び出す
					action = ValdezoSceneManager.Instance.RetryPreTitleDelegate();
				}

				Dbg.Warning ("Network dialog error: 3" + errorDetail.code);
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_Critical_Title"),
					string.Format (Localization.Get ("Error_Parrot_Body"), errorDetail.code, errorDetail.detail),
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Black, 
							Localization.Get ("Error_Sendto"), 
							ValdezoSceneManager.Instance.SendToDelegate (), 
							true),
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_Reboot"), 
							action
						)
					});
			}
			else if (error.GetType () == typeof(URLClient.Error))
			{
				// Only a single Retry button is shown, wired to the caller's eventDelegate, with
				// no report option.
				URLClient.Error urlClientError = error as URLClient.Error;
				long errorCode = urlClientError.Code;

				// The numeric code goes into the generic body. For codes 14 and 15 the body
				// becomes the timeout text, which carries no code.
				string body = string.Format (Localization.Get ("Error_10000_Body"), errorCode.ToString());

				if(errorCode == 14 || errorCode == 15)
				{
					body = Localization.Get ("Error_Timeout_Body");
				}

				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_10000_Title"),
					body,
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_Retry"), 
							eventDelegate)
					});
			}else if (error.GetType () == typeof(ValdezoHttpClientError)) {
				// Handled the same way as URLClient.Error, except that the code comes from
				// GetErrorCode().
				ValdezoHttpClientError valdezoHttpClientError = error as ValdezoHttpClientError;
				long errorCode = valdezoHttpClientError.GetErrorCode ();

				string body = string.Format (Localization.Get ("Error_10000_Body"), errorCode.ToString());

				if(errorCode == 14 || errorCode == 15)
				{
					body = Localization.Get ("Error_Timeout_Body");
				}

				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_10000_Title"),
					body,
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_Retry"), 
							eventDelegate)
					});
			} else if (error.ToString () == "not_connect")
			{
				// Matched through ToString(), and these checks come before the generic string
				// branch. That lets "not_connect", "not_connect_parrot" and
				// "services_login_failed" each get their own popup, while any other string reaches
				// the branch below.
				Dbg.Warning ("Network dialog error: 4");
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_Not_Connect_Title"),
					Localization.Get ("Error_Not_Connect_Body"),
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_Not_Connect_Button"), 
							eventDelegate)
					});
			} else if (error.ToString () == "not_connect_parrot")
			{
				Dbg.Warning ("Network dialog error: 5");
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_Not_Connect_Parrot_Title"),
					Localization.Get ("Error_Not_Connect_Parrot_Body"),
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Black, 
							Localization.Get ("Error_Sendto"), 
							ValdezoSceneManager.Instance.SendToDelegate (), 
							true),	
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_Not_Connect_Parrot_Button"), 
							eventDelegate)
					});
			} else if (error.ToString () == "services_login_failed") {

				Dbg.Warning ("Services Login Failed. maybe under system troubles.");
				// The localized body goes through ConvertAccountInterChangeTag before it is
				// displayed, so tags in that text are rewritten first.
				string body = Valdezo.Scene.Avatar.Episode.MessageConverter.ConvertAccountInterChangeTag (Localization.Get ("Error_AccountServices_Body"));

				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_AccountServices_Title"),
					body,
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_OK"),
							eventDelegate)
					});
			}
			else if (error.GetType () == typeof(string))
			{
				// Any other string becomes the displayed code with "10" in front. For example,
				// "23" shows as "1023". The log line joins the int 10 with the error, so it prints
				// the same digits.
				Dbg.Warning ("Network dialog error: 6 :" + 10 + error);
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_10000_Title"),
					string.Format (Localization.Get ("Error_10000_Body"), "10" + error),
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Black, 
							Localization.Get ("Error_Sendto"), 
							ValdezoSceneManager.Instance.SendToDelegate (), 
							true),
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_Retry"), 
							eventDelegate)
					});
			}
			else if (error.GetType () == typeof(CommonStatusCodes)) {
				// A CommonStatusCodes value reaches this branch as a boxed enum. The popup uses
				// fixed text and does not show the value itself.
				Dbg.Warning ("Google Play Services error: " + error);
				CommonUIManager.Instance_.PopUp_.Activate (
					PopUp.Size.Full,
					Localization.Get ("Error_GooglePlay_Title"),
					Localization.Get ("Error_GooglePlay_Body"),
					new System.Collections.Generic.List<ButtonData> () {
						new ButtonData (
							ButtonData.Type.Pink, 
							Localization.Get ("Error_OK"), 
							eventDelegate)
					});
			} else if (error.GetType () == typeof(Valdezo_Specific_Error)) {
				Valdezo_Specific_Error errorDetail = error as Valdezo_Specific_Error;

				// Only the first true flag is used. A blocked user or broken master data sends the
				// player to pre-title, while capacity and broken response data offer Retry through
				// eventDelegate.
				if (errorDetail.CapacityOver) {
					// The body is formatted with the literal "0" instead of a code taken from the
					// error.
					CommonUIManager.Instance_.PopUp_.Activate (
						PopUp.Size.Full,
						Localization.Get ("Error_10001_Title"),
						string.Format (Localization.Get ("Error_10001_Body"), "0"),
						new System.Collections.Generic.List<ButtonData> () {
							new ButtonData (
								ButtonData.Type.Pink, 
								Localization.Get ("Error_Retry"), 
								eventDelegate)
						});
				} else if (errorDetail.IsUserBlocked) {
					CommonUIManager.Instance_.PopUp_.Activate(
						PopUp.Size.Full,
						Localization.Get ("Error_Parrot_UserBlocked_Title"),
						Localization.Get ("Error_Parrot_UserBlocked_Body"),
						new System.Collections.Generic.List<ButtonData>() {
							new ButtonData(
								ButtonData.Type.Pink,
								Localization.Get("Error_Parrot_UserBlocked_Yes"),
								ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
								)
						});
				} else if (errorDetail.IsMasterBroken) {
					CommonUIManager.Instance_.PopUp_.Activate(
						PopUp.Size.Full,
						Localization.Get ("Error_Master_Broken_Title"),
						Localization.Get ("Error_Master_Broken_Body"),
						new System.Collections.Generic.List<ButtonData>() {
							new ButtonData(
								ButtonData.Type.Pink,
								Localization.Get("Error_Master_Broken_Button"),
								ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
							)
						});
				} else if (errorDetail.IsResponseDataBroken) {
					CommonUIManager.Instance_.PopUp_.Activate(
						PopUp.Size.Full,
						Localization.Get ("Error_ResponseData_Broken_Title"),
						Localization.Get ("Error_ResponseData_Broken_Body"),
						new System.Collections.Generic.List<ButtonData>() {
							new ButtonData(
								ButtonData.Type.Pink,
								Localization.Get("Error_Retry"),
								eventDelegate
							)
						});
				}	
			}
			else
			{
				// Every error not matched above is handled as an Info. Status is consulted only
				// for code 88, and every other decision uses Code alone.
				Info alertInfo = error as Info;

				// Code 88 needs Status 1 to reach the migration popup. With any other Status it
				// skips the branches below and ends in the critical popup, since 88 is outside
				// 40–49.
				if(alertInfo.Status == 1 && alertInfo.Code == 88)
				{
					CommonUIManager.Instance_.PopUp_.Activate (
						PopUp.Size.Full,
						Localization.Get("Error_88_Title"),
						string.Format(Localization.Get("Error_88_Body"), alertInfo.Code.ToString()),
						new System.Collections.Generic.List<ButtonData> () {
							new ButtonData (
								ButtonData.Type.Pink, 
								Localization.Get ("Error_NG_OK"), 
								ValdezoSceneManager.Instance.JumpToMigrationDelegate() 
							)
						});

				}
				else if (alertInfo.Code == 1600 || alertInfo.Code == 1601 || alertInfo.Code == 1602) {
					// Codes 1600, 1601 and 1602 share a tutorial popup with a report button and a
					// reboot to pre-title. The code is shown in the body.
					CommonUIManager.Instance_.PopUp_.Activate (
						PopUp.Size.Full,
						Localization.Get("Error_Tutorial_Title"),
						string.Format (Localization.Get ("Error_Tutorial_Body"),  alertInfo.Code.ToString()),
						new System.Collections.Generic.List<ButtonData> () {
							new ButtonData (
								ButtonData.Type.Black, 
								Localization.Get ("Error_Sendto"), 
								ValdezoSceneManager.Instance.SendToDelegate (), 
								true),
							new ButtonData (
								ButtonData.Type.Pink, 
								Localization.Get ("Error_Reboot"), 
								ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
								)
						});
				} else if(alertInfo.Code == 717) {
					// The title gets two leading spaces and the call passes an extra true. OK
					// fades to the MusicSelectRotate display through GameManager instead of
					// returning to pre-title.
					CommonUIManager.Instance_.PopUp_.Activate (
						PopUp.Size.Full,
						"  " + Localization.Get("Soul_Event_UpdateDataPopup_Title"),
						Localization.Get("Soul_Event_UpdateDataPopup_Detail"),
						new System.Collections.Generic.List<ButtonData> () {
							new ButtonData (
								ButtonData.Type.Pink,
								Localization.Get("Soul_Event_UpdateDataPopup_Ok"),
								new EventDelegate(
									() => {
										GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, false, null);
								})
							)
						}, true);
				}
				else if(alertInfo.Code == 6000)
				{
					// Code 6000 bypasses CommonUIManager's popup entirely. It creates a
					// ServiceEndPopup from the prefab path and opens it with a null argument.
					ServiceEndPopup popup = DialogsManager.CreateDialog<ServiceEndPopup> ("Prefab/Dialog/Dialogs/ServiceEndPopup");
					popup.OpenPopup (null);
				}
				else if (40 <= alertInfo.Code && alertInfo.Code < 50) {
					// The range is half-open: 40 through 49 get a Retry popup with the code, for
					// example 49. A code of 50 goes to the critical popup below.
					Dbg.Warning ("Network dialog error: 7  errorCode:" + alertInfo.Code);
					CommonUIManager.Instance_.PopUp_.Activate (
						PopUp.Size.Full,
						Localization.Get ("Error_10000_Title"),
						string.Format (Localization.Get ("Error_10000_Body"), alertInfo.Code),
						new System.Collections.Generic.List<ButtonData> () {
							new ButtonData (
								ButtonData.Type.Pink, 
								Localization.Get ("Error_Retry"), 
								eventDelegate)
						});
					}
				else {
					// The catch-all for Info codes puts the code in the critical body and offers
					// report and reboot to pre-title.
					Dbg.Warning ("Network dialog error: 8  errorCode:" + alertInfo.Code);
					CommonUIManager.Instance_.PopUp_.Activate (
						PopUp.Size.Full,
						Localization.Get ("Error_Critical_Title"),
						string.Format (Localization.Get ("Error_Critical_Body"),  alertInfo.Code.ToString()),
						new System.Collections.Generic.List<ButtonData> () {
							new ButtonData (
								ButtonData.Type.Black, 
								Localization.Get ("Error_Sendto"), 
								ValdezoSceneManager.Instance.SendToDelegate (), 
								true),
							new ButtonData (
								ButtonData.Type.Pink, 
								Localization.Get ("Error_Reboot"), 
								ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
							)
						});
				}
			}
		}
		else
		{
			// A null error still produces a popup, using the fixed code "998" in the critical
			// body.
			CommonUIManager.Instance_.PopUp_.Activate (
				PopUp.Size.Full,
				Localization.Get ("Error_Critical_Title"),
				string.Format (Localization.Get ("Error_Critical_Body"),  "998"),
				new System.Collections.Generic.List<ButtonData> () {
					new ButtonData (
						ButtonData.Type.Black, 
						Localization.Get ("Error_Sendto"), 
						ValdezoSceneManager.Instance.SendToDelegate (), 
						true),
					new ButtonData (
						ButtonData.Type.Pink, 
						Localization.Get ("Error_Reboot"), 
						ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
					)
				});
		}
	}

    /// <summary>
    /// A single OK button returns to pre-title. string.Format with no arguments still parses the
    /// localized body as a format string, so any braces in it must be escaped.
    /// </summary>
    public static void ChangeDate()
    {
        CommonUIManager.Instance_.Spinner_.Deactive();

        CommonUIManager.Instance_.PopUp_.Activate(
            PopUp.Size.Full,
            Localization.Get("UpdateDate_Title"),
            string.Format(Localization.Get("UpdateDate_Body")),
            new System.Collections.Generic.List<ButtonData>() {
                new ButtonData(
                    ButtonData.Type.Pink,
                    Localization.Get("Error_OK"),
                    ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
                    )
            });
    }

	/// <summary>
	/// Shows a campaign message with an empty title, after passing body through ConvertSpecialTag.
	/// The OK delegate is resolved by the method name "JumpToPreTitle" on ApiManager.Instance, so
	/// it depends on that exact name existing.
	/// </summary>
	public static void FindCampaign(string body)
	{
		CommonUIManager.Instance_.Spinner_.Deactive();

		string convertedBody = Valdezo.Scene.Avatar.Episode.MessageConverter.ConvertSpecialTag (body);

		CommonUIManager.Instance_.PopUp_.Activate(
			PopUp.Size.Full,
			"",
			convertedBody,
			new System.Collections.Generic.List<ButtonData>() {
				new ButtonData(
					ButtonData.Type.Pink,
					Localization.Get ("Error_OK"),
					new EventDelegate (ApiManager.Instance, "JumpToPreTitle")
				)
			});
	}

    /// <summary>
    /// Localization keys are built from the code, for example 12 gives "Error_12_Title" and
    /// "Error_12_Body". Each known case also passes the code as the body's format argument.
    /// </summary>
    public static void Alert(Info info)
    {
        CommonUIManager.Instance_.Spinner_.Deactive();

		string title;
		string body;

        switch (info.Code)
        {
            case 12:
                title = Localization.Get("Error_" + info.Code + "_Title");
                body = string.Format(
                    Localization.Get("Error_" + info.Code + "_Body"),
                    info.Code.ToString()
                    );
                // Code 12 gets an empty button list, so this popup offers no button of its own.
                CommonUIManager.Instance_.PopUp_.Activate(PopUp.Size.Full, title, body, new System.Collections.Generic.List<ButtonData>(), false,false);
                break;
            case 69:
                title = Localization.Get("Error_" + info.Code + "_Title");
                body = string.Format(
                    Localization.Get("Error_" + info.Code + "_Body"),
                    info.Code.ToString()
                    );
                CommonUIManager.Instance_.PopUp_.Activate(
                    PopUp.Size.Full,
                    title,
                    body,
                    new System.Collections.Generic.List<ButtonData>() {
                        new ButtonData(
                            ButtonData.Type.Pink,
                            Localization.Get("Error_NG_OK"),
                            MainSoundManager.Instance_.SePopupCloseDelegate()
                            )
                    },
					true,false);
            // Code 69 also sets the player's Ngword flag. No other case in Alert changes player
            // data.
            Valdezo.Data.DataManager.PlayerData.Ngword = true;
                break;
            case 704:
                title = Localization.Get("Error_" + info.Code + "_Title");
                body = string.Format(
                    Localization.Get("Error_" + info.Code + "_Body"),
                    info.Code.ToString()
                    );
                // Code 704 sends the player to pre-title on OK. Codes 69 and 1002 only play the
                // popup-close sound.
                CommonUIManager.Instance_.PopUp_.Activate(
                    PopUp.Size.Full,
                    title,
                    body, 
                    new System.Collections.Generic.List<ButtonData>() {
                        new ButtonData(
                            ButtonData.Type.Pink,
                            Localization.Get("Error_NG_OK"),
                            ValdezoSceneManager.Instance.JumpToPreTitleDelegate()
                            )
                    },
					true,false);
                break;

            case 1002:
                title = Localization.Get("Error_" + info.Code + "_Title");
                body = string.Format(
                    Localization.Get("Error_" + info.Code + "_Body"),
                    info.Code.ToString()
                    );
                CommonUIManager.Instance_.PopUp_.Activate(
                    PopUp.Size.Full,
                    title,
                    body,
                    new System.Collections.Generic.List<ButtonData>() {
                        new ButtonData(
                            ButtonData.Type.Pink,
                            Localization.Get("Error_NG_OK"),
                            MainSoundManager.Instance_.SePopupCloseDelegate()
                            )
                    },
					true,false);
                break;

            case 102:
                title = Localization.Get("Error_" + info.Code + "_Title");
                body = string.Format(
                    Localization.Get("Error_" + info.Code + "_Body"),
                    info.Code.ToString()
                    );

                // Code 102's OK button runs PlayerLpNGDelegate instead of a sound or a pre-title
                // jump.
                CommonUIManager.Instance_.PopUp_.Activate(
                    PopUp.Size.Full,
                    title,
                    body,
                    new System.Collections.Generic.List<ButtonData>() {
                        new ButtonData(
                            ButtonData.Type.Pink,
                            Localization.Get("Error_OK"),
                            ValdezoSceneManager.Instance.PlayerLpNGDelegate()
                        )
                    },
					true,false);
                break;

            default:
                // Unknown codes are logged and shown with the generic 10000 popup carrying the
                // code. OK only plays the OK sound.
                Dbg.Warning("Network Unknown alert :" + info.Code);
                CommonUIManager.Instance_.PopUp_.Activate(
                    PopUp.Size.Full,
                    Localization.Get("Error_10000_Title"),
                    string.Format(Localization.Get("Error_10000_Body"), info.Code.ToString()),
                    new System.Collections.Generic.List<ButtonData>() {
                        new ButtonData(
                            ButtonData.Type.Pink,
                            Localization.Get("Error_OK"),
							MainSoundManager.Instance_.PlaySEOkDelegate()
                        )
                });
                break;
        }
    }

    /// <summary>
    /// Shows the forced-update popup whose only button opens the store URL.
    /// </summary>
    public static void AppUpdateDialog()
    {
		// VA and the "_a" body are the defaults, and iOS devices switch to VI and the "_i" body.
		// Argument 0 of the body is the latest version and argument 1 is the installed one.
		string latestVersion = Valdezo.Data.DataManager.StatusServer.VA;
		string body = Localization.Get("App_Update_Body_a");
		if (Valdezo.Utility.DeviceUtility.IsIOS ()) {
			latestVersion = Valdezo.Data.DataManager.StatusServer.VI;
			body = Localization.Get ("App_Update_Body_i");
		}

		// The "update_login" log is recorded with before and after versions before the popup
		// opens, so it is sent whether or not the player presses OK.
		Hashtable appUpdateData = new Hashtable();
		appUpdateData ["before_app_version"] = Valdezo.Utility.DeviceUtility.AppVersion;
		appUpdateData ["after_app_version"] = latestVersion;
		LogManager.Instance.SetLog("update_login",appUpdateData);

		CommonUIManager.Instance_.Spinner_.Deactive();

        CommonUIManager.Instance_.PopUp_.Activate(
            PopUp.Size.Full,
            string.Format(Localization.Get("App_Update_Title")),
			string.Format(body, latestVersion, Valdezo.Utility.DeviceUtility.AppVersion),
			new System.Collections.Generic.List<ButtonData>() {
                new ButtonData(
                    ButtonData.Type.Pink,
                    Localization.Get("Error_OK"),
					ValdezoSceneManager.Instance.OpenStoreUrlDelegate(), true
               )
            });
    }

	/// <summary>
	/// Title and body come straight from StatusServer T and B without localization. Retry runs the
	/// on-screen maintenance check again.
	/// </summary>
	public static void MaintenanceDialog()
	{
        CommonUIManager.Instance_.Spinner_.Deactive();

		CommonUIManager.Instance_.PopUp_.Activate(
			PopUp.Size.Full,
			Valdezo.Data.DataManager.StatusServer.T,
			Valdezo.Data.DataManager.StatusServer.B,
			new System.Collections.Generic.List<ButtonData>() {
				new ButtonData(
					ButtonData.Type.Pink,
					Localization.Get("Maintenance_Retry"),
					ValdezoSceneManager.Instance.MentenanceCheckOnScreenDelegate()
					)}, false, true);
	}

    /// <summary>
    /// Only reads the popup's visibility and does not touch the spinner, so callers can use it to
    /// avoid stacking a second popup.
    /// </summary>
    public static bool IsShowDialog()
    {
        return CommonUIManager.Instance_.PopUp_.IsShow();
    } 

	public static void ChangeServer(string past, string now)
	{

	}
}
