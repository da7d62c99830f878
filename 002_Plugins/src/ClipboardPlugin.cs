/*
 * Copies text to the clipboard and reads text from it through a Java plugin object. Each call
 * creates a new plugin object and releases it through using once the call returns.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ClipboardPlugin
{
	/*
	 * ClipboardTools_SetText
	 * UnityからネイティブSDKの呼び出しを行う
	 * クリップボードにテキストを保存する
	 */

	/*
	 * 以下に解説
	 * ネイティブ (今回はobjective-C)で「extern “C”」という形で文言をかくことで 
	 * Unity_Sampleという名前のメソッドを定義し、Plugins配下におく
	 * ２．
	 * C# 側にネイティブSDKの定義を「DllImport」という形で行う
	 * これでネイティブのメソッドとC#のメソッドを紐づけてることができる
	 * 
	 * */
	[DllImport ("__Internal", 
				EntryPoint="clipboard_SetText"
				)]
	private static extern void clipboard_SetText( string text );

	// クリップボードにテキストをコピーする
	public static void SetClipboardText( string text )
	{
		using (AndroidJavaObject jo = new AndroidJavaObject("jp.co.peltalin.clipboardplugin.ClipboardPlugin"))
		{
			jo.Call("copyToClipboard",text);
		}
	}

	// クリップボードのテキストを取得する
	public static string GetClipboardText(){
		using (AndroidJavaObject jo = new AndroidJavaObject("jp.co.peltalin.clipboardplugin.ClipboardPlugin"))
		{
			// The string from the Java call is returned inside the using block, so the object is
			// disposed after the value has been read.
			return 	jo.Call<string>("copyFromCllipboard");
		}
	}
}
