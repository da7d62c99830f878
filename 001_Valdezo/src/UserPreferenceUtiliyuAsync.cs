/*
 * Serializes SaveData with MsgPack, encrypts it with the fixed key and IV from
 * UserPreferenceConst, and inside Func writes the same encrypted bytes to both the main and the
 * backup file, creating the SavePath folder first when it is missing.
 */
using System;
using System.IO;
using Valdezo.Utility;

public class UserPreferenceUtiliyuAsync :ValdezoThread
{
	public string SavePath;
	public string FileName;
	public string BackupFileName;
	public UserPreference SaveData;
	public System.Action Success;
	
	protected override void Func()
	{
		string folderPath = SavePath;

		if(!FileUtility.IsFileExists(folderPath))
		{
			FileUtility.CreateDirectory(folderPath);
		}

		string mainFileName = FileName;
		string backFileName = BackupFileName;
		
		
		//SaveDate -> シリアライズ
		var serializer = new MsgPack.ObjectPacker();
		var data = serializer.Pack(SaveData);
		var encyptData = CryptUtility.EncryptSaveData(data, UserPreferenceConst.CryptKey, UserPreferenceConst.CryptIv);
		// Each target file is deleted before it is written, and the backup is written only after
		// the main file.
		FileUtility.DeleteFile(mainFileName);
		FileUtility.WriteAllBytes(mainFileName, encyptData, true);
		FileUtility.DeleteFile(backFileName);
		FileUtility.WriteAllBytes(backFileName, encyptData, true);
	}
}
