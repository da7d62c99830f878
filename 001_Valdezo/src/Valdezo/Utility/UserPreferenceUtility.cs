using System;
using UnityEngine;
using MsgPack;
using Valdezo.Data;

namespace Valdezo.Utility
{
	/// <summary>
	/// Saves and loads the UserPreference of each server connection: packed with ObjectPacker,
	/// encrypted with CryptUtility.EncryptSaveData, written to a main and a backup file
	/// (UserPreferenceConst) in the connection's folder. The last connection's name is kept in
	/// PlayerPrefs.
	/// </summary>
	public static class UserPreferenceUtility
	{
		#region connection
		/// <summary> The connection used when none has been chosen. </summary>
		public const string DefaultConnection = "main";

		/// <summary> The last chosen connection's name, DefaultConnection when none was. </summary>
		public static string LastConnectionLoad()
		{
			return PlayerPrefs.GetString(UserPreferenceConst.LastConnection, DefaultConnection);
		}

		public static void LastConnectionSave(string name)
		{
			PlayerPrefs.SetString(UserPreferenceConst.LastConnection, name);
			PlayerPrefs.Save();
		}

		/// <summary> True when the connection has a saved preference. </summary>
		public static bool IsSaveData(string connection)
		{
			string folder = SavePath(connection);
			return FileUtility.IsFileExists(folder + UserPreferenceConst.FileName)
				|| FileUtility.IsFileExists(folder + UserPreferenceConst.BackupFileName);
		}

		/// <summary>
		/// The save folder of a connection (null: the current one), ending with '/'.
		/// </summary>
		public static string SavePath(string connection = null)
		{
			if (connection == null)
			{
				connection = DataManager.PlayerData.LastConnection;
			}
			string path = FileUtility.GetPersistentDataPath() + "/" + UserPreferenceConst.DirectoryName + "/";
			if (!string.IsNullOrEmpty(connection))
			{
				path += connection + "/";
			}
			return path;
		}
		#endregion

		#region user preference
		/// <summary>
		/// Writes the preference to the current connection's main and backup files.
		/// </summary>
		public static void Save(UserPreference preference)
		{
			write(SavePath(), UserPreferenceConst.FileName, UserPreferenceConst.BackupFileName, new ObjectPacker().Pack(preference));
		}

		/// <summary>
		/// Reads the current connection's preference; a new one when there is none.
		/// </summary>
		public static UserPreference Load()
		{
			return Load(null);
		}

		/// <summary>
		/// Reads the preference of the connection (null: the current one), from the backup file
		/// when the main one cannot be read; a new one when neither can. Loading a named
		/// connection (the start) also restores its saved download list.
		/// </summary>
		public static UserPreference Load(string connection)
		{
			string folder = SavePath(connection);
			UserPreference preference = read<UserPreference>(folder, UserPreferenceConst.FileName, UserPreferenceConst.BackupFileName);
			if (connection != null)
			{
				DownloadList downloadList = read<DownloadList>(folder, UserPreferenceConst.DownloadListFileName, UserPreferenceConst.BackupDownloadListFileName);
				if (downloadList != null)
				{
					DataManager.DownloadList = downloadList;
				}
			}
			return preference ?? new UserPreference();
		}

		/// <summary>
		/// The saved preference file as it is stored (encrypted), for the data takeover upload;
		/// null when there is none.
		/// </summary>
		public static byte[] GetUserData()
		{
			string folder = SavePath();
			foreach (string name in new[] { UserPreferenceConst.FileName, UserPreferenceConst.BackupFileName })
			{
				if (FileUtility.IsFileExists(folder + name))
				{
					return FileUtility.ReadAllBytes(folder + name);
				}
			}
			return null;
		}
		#endregion

		#region download list
		public static void DownloadListSave(DownloadList downloadList)
		{
			write(SavePath(), UserPreferenceConst.DownloadListFileName, UserPreferenceConst.BackupDownloadListFileName, new ObjectPacker().Pack(downloadList));
		}
		#endregion

		#region delete
		/// <summary>
		/// Deletes the current connection's preference and forgets the last connection.
		/// </summary>
		public static void Delete()
		{
			deleteFiles(SavePath(), UserPreferenceConst.FileName, UserPreferenceConst.BackupFileName);
			PlayerPrefs.DeleteKey(UserPreferenceConst.LastConnection);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Deletes the downloaded sound, master, story and asset files and the download list, and
		/// keeps the re-download asked (ReDownloadFlag), which the next start's PreTitle runs as the
		/// first download and the title clears once it has loaded.
		/// </summary>
		public static void AssetDelete()
		{
			string root = FileUtility.GetPersistentDataPath();
			foreach (string name in new[] { UserPreferenceConst.MusicSaveDirctoryName, UserPreferenceConst.MasterSaveDirctoryName, UserPreferenceConst.StorySaveDirctoryName, UserPreferenceConst.AssetSaveDirctoryName })
			{
				if (FileUtility.IsFileExists(root + name))
				{
					FileUtility.DeleteDirectory(root + name, true);
				}
			}
			deleteFiles(SavePath(), UserPreferenceConst.DownloadListFileName, UserPreferenceConst.BackupDownloadListFileName);
			DataManager.DownloadList = new DownloadList();
			DataManager.UserPreference.ReDownloadFlag = true;
			Save(DataManager.UserPreference);
		}

		/// <summary>
		/// Deletes the master data files and forgets their hashes, so they are downloaded again.
		/// </summary>
		public static void MasterDelete()
		{
			string folder = FileUtility.GetPersistentDataPath() + UserPreferenceConst.MasterSaveDirctoryName;
			if (FileUtility.IsFileExists(folder))
			{
				FileUtility.DeleteDirectory(folder, true);
			}
			DataManager.DownloadList.MasterDataHash.Clear();
			DownloadListSave(DataManager.DownloadList);
		}

		/// <summary>
		/// Replaces the saved preference with a new one that keeps only the server addresses.
		/// </summary>
		public static void ResetMarathonUserPreferenceDelete()
		{
			resetKeepingServers();
		}

		/// <summary>
		/// After a data takeover: the account's preference is replaced by a new one that keeps only
		/// the server addresses, and becomes the current one.
		/// </summary>
		public static void MigrationDelete()
		{
			DataManager.UserPreference = resetKeepingServers();
		}

		private static UserPreference resetKeepingServers()
		{
			UserPreference old = DataManager.UserPreference;
			deleteFiles(SavePath(), UserPreferenceConst.FileName, UserPreferenceConst.BackupFileName);
			UserPreference preference = new UserPreference();
			preference.ApiServer = old.ApiServer;
			preference.AssetsServer = old.AssetsServer;
			preference.MasterDataServer = old.MasterDataServer;
			preference.StatusServer = old.StatusServer;
			preference.Webview = old.Webview;
			preference.Information = old.Information;
			Save(preference);
			return preference;
		}
		#endregion

		#region file
		private static void write(string folder, string fileName, string backupFileName, byte[] data)
		{
			if (!FileUtility.IsFileExists(folder))
			{
				FileUtility.CreateDirectory(folder);
			}
			byte[] encrypted = CryptUtility.EncryptSaveData(data, UserPreferenceConst.CryptKey, UserPreferenceConst.CryptIv);
			// The main file is complete before the backup is touched.
			FileUtility.WriteAllBytes(folder + fileName, encrypted, true);
			FileUtility.WriteAllBytes(folder + backupFileName, encrypted, true);
		}

		private static T read<T>(string folder, string fileName, string backupFileName) where T : class
		{
			foreach (string name in new[] { fileName, backupFileName })
			{
				string path = folder + name;
				if (!System.IO.File.Exists(path))
				{
					continue;
				}
				try
				{
					byte[] data = CryptUtility.DecryptSaveData(FileUtility.ReadAllBytes(path), UserPreferenceConst.CryptKey, UserPreferenceConst.CryptIv);
					T value = new ObjectPacker().Unpack<T>(data);
					if (value != null)
					{
						return value;
					}
				}
				catch (Exception e)
				{
					Valdezo.Debug.Log.Warning("Cannot read " + path + ": " + e.Message);
				}
			}
			return null;
		}

		private static void deleteFiles(string folder, params string[] names)
		{
			foreach (string name in names)
			{
				if (System.IO.File.Exists(folder + name))
				{
					FileUtility.DeleteFile(folder + name);
				}
			}
		}
		#endregion
	}
}
