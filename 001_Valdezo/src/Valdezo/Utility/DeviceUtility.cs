using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

using UnityEngine;

using Valdezo.Data;

namespace Valdezo.Utility
{
	public class DeviceUtility
	{
		private static Device device;
		private static string appVersion;
		private static string os;
		private static string osVersion;
		private static string deviceType;
		private static string uuid;

		public static Dictionary<string, string> GetDeviceInfo()
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();

			// OS
			if (DeviceUtility.IsIOS())
			{
				dic.Add("OS", "iOS");
			}
			else if (DeviceUtility.IsAndroid())
			{
				dic.Add("OS", "Android");
			}
			else
			{
				dic.Add("OS", "PC");
			}
			// OSバージョン
			dic.Add("osVersion", NativePlatformManager.GetOsVersion());

			// デバイスモデル.
			dic.Add("deviceModel", SystemInfo.deviceModel);

			// デバイス名.
			dic.Add("deviceName", SystemInfo.deviceName);

			// グラフィックデバイス名.
			dic.Add("graphicsDeviceName", SystemInfo.graphicsDeviceName);

			// グラフィック製造ベンダー名.
			dic.Add("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);

			// プロセッサの種類.
			dic.Add("processorType", SystemInfo.processorType);

			// グラフィックメモリサイズ(MB).
			dic.Add("graphicsMemorySize", SystemInfo.graphicsMemorySize.ToString());

			// システムメモリサイズ(MB).
			dic.Add("systemMemorySize", SystemInfo.systemMemorySize.ToString());

			return dic;
		}

		public static string GetDeviceInfoToJson()
		{
			Dictionary<string, string> info = GetDeviceInfo();
			List<string> temp = new List<string>();
			foreach (KeyValuePair<string, string> item in info)
			{
				temp.Add(@"""" + item.Key + @""":""" + item.Value + @"""");
			}
			string joined = string.Join(",", temp.ToArray());

			return @"{" + joined + @"}";
		}

		//端末関連
		public static bool IsAndroid()
		{
#if UNITY_WEBPLAYER || UNITY_WEBGL || UNITY_EDITOR || UNITY_IPHONE
				return false;
#elif UNITY_ANDROID || UNITY_ANDROID
			return true;
#else
			return false;
#endif
		}

		public static bool IsIOS()
		{
#if UNITY_WEBPLAYER || UNITY_WEBGL || UNITY_EDITOR || UNITY_ANDROID
			return false;
#elif UNITY_IPHONE || UNITY_IPHONE
			return true;
#else
			return false;
#endif
		}

		public static bool IsPC()
		{
			if (!IsIOS() && !IsAndroid())
			{
				return true;
			}
			return false;
		}

		public static bool IsTablet()
		{
			if (IsAndroid())
			{
				return false;
			}
			return false;
		}

		public static string GetIpAddress()
		{
			// ホスト名を取得
			string hostName = Dns.GetHostName();

			// ホスト名を使ってIP情報を取得
			IPAddress[] addresses = Dns.GetHostAddresses(hostName);

			if (addresses.Length > 0)
			{
				return addresses[0].ToString();
			}
			return "0.0.0.0";
		}

		public static string GetMACAddress()
		{
			// ネットワークインターフェースを取得
			NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

			if (networkInterfaces.Length > 0)
			{
				return networkInterfaces[0].GetPhysicalAddress().ToString();
			}
			return "00-00-00-00-00-00";
		}

		public static Device Device
		{
			get
			{
				if (device == null)
				{
					device = getDevice();
				}
				return device;
			}
		}

		public static string AppVersion
		{
			get
			{
				if (string.IsNullOrEmpty(appVersion))
				{
					appVersion = getAppVersion();
				}
				return appVersion;
			}
		}

		public static string Os
		{
			get
			{
				if (string.IsNullOrEmpty(os))
				{
					os = getOs();
				}
				return os;
			}
		}

		public static string OsVersion
		{
			get
			{
				if (string.IsNullOrEmpty(osVersion))
				{
					osVersion = getOsVersion();
				}
				return osVersion;
			}
		}

		public static string DeviceType
		{
			get
			{
				if (string.IsNullOrEmpty(deviceType))
				{
					deviceType = getDeviceType();
				}
				return deviceType;
			}
		}

		public static string Uuid
		{
			get
			{
				return Guid.NewGuid().ToString("N");
			}
		}

		private static Device getDevice()
		{
			Device d = new Device();
			d.appVersion = AppVersion;
			d.os = Os;
			d.osVersion = OsVersion;
			d.deviceType = DeviceType;
			return d;
		}

		private static string getAppVersion()
		{
			if (DeviceUtility.IsAndroid())
			{
				return GetAppVersion_Android();
			}
			return Application.version;
		}

		public static bool IsUpdateApp()
		{
			if (string.IsNullOrEmpty(getAppVersion()))
			{
				return false;
			}

			string[] clientVersion = getAppVersion().Split('.');
			if (DataManager.StatusServer.VA == null) return false;
			string[] statusVersion = DataManager.StatusServer.VA.Split('.');
			return compairVersion(clientVersion, statusVersion);
		}

		public static bool IsNextUpdateAppBeforeGetStatus(string nextVersion)
		{
			string[] clientVersion = getAppVersion().Replace("\r", string.Empty).Replace("\n", string.Empty).Split('.');
			string[] statusVersion = nextVersion.Replace("\r", string.Empty).Replace("\n", string.Empty).Split('.');
			bool v = compairVersion(clientVersion, statusVersion, true);
			if (v)
			{
				Dbg.Info("IsNextUpdateAppBBB: true");
				return v;
			}
			return false;
		}

		public static bool IsNextUpdateApp()
		{
			string[] clientVersion = getAppVersion().Replace("\r", string.Empty).Replace("\n", string.Empty).Split('.');
			string[] statusVersion = DataManager.StatusServer.AA.Replace("\r", string.Empty).Replace("\n", string.Empty).Split('.');
			bool v = compairVersion(clientVersion, statusVersion, true);
			if (v)
			{
				Dbg.Info("IsNextUpdateApp: true");
				return v;
			}
			Dbg.Info("IsNextUpdateApp: false");
			return false;
		}

		/// <summary>
		/// バージョン比較
		/// </summary>
		/// <param name="clientVersion">クライアント setVersion.</param>
		/// <param name="statusVersion">ステータス setVersion.</param>
		private static bool compairVersion(string[] clientVersion, string[] statusVersion, bool perfectMatching = false)
		{
			// 数値型として文字列のバージョンを解析する
			int[] clientIntVersion = new int[Math.Max(clientVersion.Length, 3)];
			for (int i = 0; i < clientVersion.Length; i++)
			{
				int.TryParse(clientVersion[i], out clientIntVersion[i]);
			}
			int[] statusIntVersion = new int[Math.Max(statusVersion.Length, 3)];
			for (int i = 0; i < statusVersion.Length; i++)
			{
				int.TryParse(statusVersion[i], out statusIntVersion[i]);
			}
			// 少ない方のバージョン配列数で...
			int length = Math.Min(clientVersion.Length, statusVersion.Length);
			if (perfectMatching)
			{
				if (clientIntVersion[0] == statusIntVersion[0] && clientIntVersion[1] == statusIntVersion[1] && clientIntVersion[2] == statusIntVersion[2])
				{
					return true;
				}
			}
			else
			{
				// 比較
				for (int i = 0; i < length; i++)
				{
					if (clientIntVersion[i] > statusIntVersion[i])
					{
						return false;
					}
					if (clientIntVersion[i] < statusIntVersion[i])
					{
						return true;
					}
					if (i >= 2)
					{
						return false;
					}
				}
			}

			return false;
		}

		private static string getOs()
		{
			if (DeviceUtility.IsIOS())
			{
				return "iOS";
			}
			if (DeviceUtility.IsAndroid())
			{
				return "Android";
			}

			return "PC";
		}

		public static int GetOsToInt()
		{
			int ret = 3;
			string osName = getOs();
			if (osName == "iOS")
			{
				ret = 1;
			}
			else if (osName == "Android")
			{
				ret = 2;
			}


			return ret;
		}

		public static string getOsVersion()
		{
			if (DeviceUtility.IsIOS())
			{
				string ver = SystemInfo.operatingSystem.Replace("iPhone OS ", string.Empty);
				float osVersion = -1;
				float.TryParse(ver.Split('.')[0], out osVersion);
				return osVersion.ToString();
			}
			else if (DeviceUtility.IsAndroid())
			{
				string version = SystemInfo.operatingSystem;
				//ex.　Android OS 4.4.4 / API-19 (SDK-user/LRX22C)
				version = version.Split('.')[0];
				var array = version.Split(' ');
				version = array[array.Length - 1];
				return version.ToString();
			}
			else
			{
				return System.Environment.OSVersion.Version.ToString();
			}
		}

		public static string getDeviceType()
		{
			if (DeviceUtility.IsIOS())
			{
				if (DeviceUtility.IsTablet())
				{
					return "iPad";
				}
				else
				{
					return "iPhone";
				}
			}
			else if (DeviceUtility.IsAndroid())
			{
				if (DeviceUtility.IsTablet())
				{
					return "AndroidTablet";
				}
				else
				{
					return "Android";
				}
			}
			else
			{
				return "PC";
			}
		}

		public static bool IsOkVersionStrings(string version)
		{
			if (string.IsNullOrEmpty(version)) return false;
			string[] array = version.Split('.');
			int result = 0;
			foreach (string s in array)
			{
				if (!int.TryParse(s, out result))
				{
					return false;
				}
			}
			return true;
		}

		private static string GetAppVersion_Android()
		{
			AndroidJavaObject packageInfo = DeviceUtility.GetPackageInfo();
			string versionName = packageInfo.Get<string>("versionName");
			return versionName;
		}

		private static AndroidJavaObject GetPackageInfo()
		{
			var uplayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var context = uplayer.GetStatic<AndroidJavaObject>("currentActivity")
				.Call<AndroidJavaObject>("getApplicationContext");
			var manager = context.Call<AndroidJavaObject>("getPackageManager");
			var info = manager.Call<AndroidJavaObject>("getPackageInfo",
				context.Call<string>("getPackageName"), 0);
			return info;
		}
	}
}
