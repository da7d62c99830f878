using UnityEngine;

/// <summary>
/// メールプラグイン.
/// information: http://developer.android.com/intl/ja/guide/components/intents-common.html#Email
/// </summary>
public class AndroidMail
{
    /// <summary>
    /// メールプラグインインスタンスの取得.
    /// </summary>
    public AndroidMail ()
    {
    }

    /// <summary>
    /// 添付付きメール作成.
    /// </summary>
    /// <param name="attachmentFilePath">添付ファイル名(nullは添付なし) </param>
    /// <param name="toAddress">送信先Email(nullは設定なし)</param>
    /// <param name="subject">タイトル(nullはタイトルなし)</param>
    /// <param name="body">文章(nullは文章なし)</param>
    /// <param name="chooser">Chooserオーバーライドテキスト(nullはデフォルトダイアログ)</param>
    /// <param name="mimeType"> タイプ(nullはデフォルト指定を使用)</param>
    public static void showMailComposerWithAttachment(string attachmentFilePath, string toAddress, string subject, string body, string chooser, string mimeType)
    {

        // Creating the object needs a public no-argument constructor on the Java class. The using
        // block releases the Java reference when the method exits.
        using (AndroidJavaObject androidMail = new AndroidJavaObject("jp.co.welbelia.nativestudio.unity.AndroidMail"))
        {
            if (androidMail != null)
            {
                // CallStatic runs a static method of the object's Java class. A null argument
                // leaves that mail field unset.
                androidMail.CallStatic("showMailComposerWithAttachment", attachmentFilePath, toAddress, subject, body, chooser, mimeType);
                androidMail.Dispose();
            }
            else
            {
                Debug.LogError("androidMail is null.");
            }
        }
    }
}
