using UnityEngine;

public class StorageUtility {
	public static ulong storageAvailableMb {
		get {
			#if UNITY_ANDROID
				using (var statFsClass = new AndroidJavaObject("android.os.StatFs", Application.temporaryCachePath)) {
				int blockCount = statFsClass.Call<int>("getAvailableBlocks");
				int blockSize = statFsClass.Call<int>("getBlockSize");
				ulong availableBytes = (ulong)blockCount * (ulong)blockSize;
				return availableBytes / 1048576;
				}
			#else
				return 0;
			#endif
		}
	}
}
