using UnityEngine;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene.PreTitle;
using Valdezo.Utility;


public class ConnectionSelecterButton : MonoBehaviour {

	private bool clickCheck;
	
	private UITextList textMessage;
	
	[SerializeField]
	private UIButton develop01;
	[SerializeField]
	private UIButton develop02;
	[SerializeField]
	private UIButton develop03;
	[SerializeField]
	private UIButton develop04;
	[SerializeField]
	private UIButton develop05;
	[SerializeField]
	private UIButton develop06;
	[SerializeField]
	private UIButton develop07;
	[SerializeField]
	private UIButton develop08;
	[SerializeField]
	private UIButton develop09;
	[SerializeField]
	private UIButton develop10;
	[SerializeField]
	private UIButton develop11;
	[SerializeField]
	private UIButton develop12;
	[SerializeField]
	private UIButton develop13;
	[SerializeField]
	private UIButton develop14;
	[SerializeField]
	private UIButton develop15;
	[SerializeField]
	private UIButton develop16;

	private List<UIButton> developButtonList;

	void Start()
	{
		start();
	}

	private void start(){

		developButtonList = new List<UIButton>() {develop01,develop02,develop03,develop04,develop05,develop06,develop07,develop08,develop09,develop10,develop11,develop12,develop13,develop14,develop15,develop16};

		if(DataManager.PlayerData.DebugServer != null)
		{
			foreach(UIButton button in developButtonList)
			{
				foreach(string server in DataManager.PlayerData.DebugServer)
				{
					string svr = server.Trim('\r');
					svr = svr.Trim('\n');
					if(!string.IsNullOrEmpty(svr) && button.name == svr)
					{
						button.defaultColor = Color.yellow;
					}
				}
			}
		}

		textMessage = gameObject.GetComponentInChildren<UITextList>();		
		textMessage.Clear();

#if UNITY_ANDROID && !UNITY_EDITOR
		if(string.IsNullOrEmpty(DataManager.PlayerData.LastConnection))
		{
			setLog("はじめてサーバに接続します\n");
			NativePlatformManager.Instance.DbgDeleteKeychainData();
		}
		else
		{
			string connectionServer = DataManager.PlayerData.LastConnection;

			setLog("前回接続したApiサーバ： [ffff00]" + connectionServer + "[-]\n");

			foreach(UIButton button in developButtonList)
			{
				if(button.name == connectionServer)
				{
					button.defaultColor = Color.magenta;

					UILabel label = button.GetComponentInChildren<UILabel>();
					label.color = Color.white;
				}
			}
		}

		setLog("PlatForm： [ffff00]Android[-]\n");
		setLog("Unity: [ffff00]" + Application.unityVersion + "[-]");
		setLog("deviceModel： [ffff00]" + SystemInfo.deviceModel + "[-]");
		setLog("graphicsDeviceName： [ffff00]" + SystemInfo.graphicsDeviceName + "[-]");
		setLog("processorType： [ffff00]" + SystemInfo.processorType + "[-]");
		setLog("-------------------------------------------------------");
		setLog("AppVersion： [00ff33]" + DeviceUtility.AppVersion + "[-]");
		setLog("-------------------------------------------------------\n");
		setLog("[ff66cc]起動準備完了しました。接続先ボタンを押してください[-]");

		SendHardwareInfoToClipboard();

#endif //#if UNITY_ANDROID && !UNITY_EDITOR
		
	}
	
	
	public void onPress(GameObject obj)
	{
		if(clickCheck) return;

		clickCheck = true;
		
		string name = obj.name;

			if(name == "deleteSaveData")
			{
				NativePlatformManager.Instance.DbgDeleteKeychainData();
				
				UserPreferenceUtility.Delete();
						
				setLog("[33ff00]セーブデータを削除しました。\nアプリを再起動してください。[-]");
			
				clickCheck = false;
				return;
			}
		
			if(name == "deleteAssetData")
			{				
				UserPreferenceUtility.AssetDelete();

				setLog("[33ff00]音・マスター・ストーリー・アセットデータを削除しました。\n[-]");

				clickCheck = false;
				return;
			}
			
			if(name == "apple")		
			{	
				setLog("\n[ff6600]現在準備中・・・[-]\n\n");
				
				clickCheck = false;
				return;
			}

			if(!string.IsNullOrEmpty(DataManager.PlayerData.LastConnection) && !DataManager.PlayerData.LastConnection.Contains(name))
			{
				NetworkException.ChangeServer(DataManager.PlayerData.LastConnection, name);

				clickCheck = false;
				return;
			}

			setNetworkAddress(name);
	}

	private void setNetworkAddress(string name)
	{
		UserPreference preference = DataManager.UserPreference;


		if(name == "staging")
		{
			preference.Webview = "http://staging.api.game.example/webview";
			
			preference.Information = "http://staging.info.game.example/?post_type=topleft";
			
			preference.StatusServer = "http://staging.sta.game.example/status.bin";
			
			preference.ApiServer = "https://staging.api.game.example/api";

			preference.AssetsServer = "http://staging.cdn.game.example";
			
			preference.MasterDataServer = "http://staging.cdn.game.example";
		}
		else if(name != "develop16")
		{
			preference.StatusServer = "http://203.0.113.8/valdezo/assets/";
			preference.ApiServer = "http://203.0.113.8/valdezo/";
			preference.AssetsServer = "http://203.0.113.8/valdezo/assets/";
			preference.MasterDataServer = "http://203.0.113.8/valdezo/assets/";
			preference.Webview = "http://203.0.113.8/valdezo/assets/";
			preference.Information = "http://203.0.113.103/wordpress/?post_type=topleft";
				
			preference.StatusServer += name + "/status/status.bin";
			preference.ApiServer += name + "/api";
			preference.AssetsServer += name;
			preference.MasterDataServer += name + "/master";
			preference.Webview += name + "/webview";
		}



		
		DataManager.PlayerData.LastConnection = name;
		//最後のセレクターを保存する
		UserPreferenceUtility.LastConnectionSave(name);
		
		UserPreferenceUtility.Save(preference);
		
		DataManager.UserPreference = preference;

		PreTitleSceneDisplay disp = GameObject.FindGameObjectWithTag ("PreTitleScene").GetComponent<PreTitleSceneDisplay> ();
		disp.ReActivate ();
		
		GameObject.Destroy(gameObject);
		
	}
	
	
	private void setLog(string message)
	{
		textMessage.Add(message);
	}

	private void SendHardwareInfoToClipboard()
	{

		AndroidJavaObject plugin =new AndroidJavaObject("jp.co.peltalin.valdezo.CpuHardwareInfo");
		plugin.Call<string>("RegistCpuHardwareToClipboard");

		// 使用後は手動で破棄する
		plugin.Dispose();
		plugin = null;
		
		CopyToClipboard(SystemInfo.deviceModel + "\n" +SystemInfo.graphicsDeviceName + "\n" + SystemInfo.processorType);
	}

	private void CopyToClipboard (string text)
	{
		AndroidJavaObject plugin = new AndroidJavaObject("jp.co.peltalin.valdezo.CopyToClipboard");
		plugin.Call("Copy", text);
		
		// 使用後は手動で破棄する
		plugin.Dispose();
		plugin = null;
	}
}
