using UnityEngine;

using Valdezo.Scene;
using Valdezo.Utility;
using Valdezo.Data;

public class ScriptDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//フェードイン自体テスト
	public void Test_OnClickOrTap0()
	{
		GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TheaterTop,Color.black,true,null);
	}
	
	public void tappedDeleteSAveData()
	{
#if UNITY_EDITOR
#else
		NativePlatformManager.Instance.DbgDeleteKeychainData();
#endif
		
		UserPreferenceUtility.Delete();	
	}
}
