/// <summary>
/// The two header marks must stay distinct strings, since one is shown when a formation test starts
/// and the other when it ends.
/// </summary>
public static class DeckConst
{
    /// <summary>
    /// デッキに入れられるカードの最大数。
    /// </summary>
    public const int MaxCardNum = 7;

    /// <summary>
    /// この透明度値より大きい場合は、
    /// AppealPopupスクロールリストの衣装アイコンの上に
    /// ボタンを設置する。
    /// </summary>
    public const int AppealPopupCostumeCellHideAlpha = 100;
    /// <summary>
    /// 編成試験を終了するとき、
    /// 編成試験で編成していたキャラのマークを
    /// 星印の入ったものに変更します。
    /// ここではその星印の文字を指定します。
    /// </summary>
    public const string AppealHeaderMarkShowText = "★";

    /// <summary>
    /// 編成試験を開始するとき、
    /// 編成試験で編成していたキャラのマークを
    /// 星印の入っていないものに変更します。
    /// ここではその星印の文字を指定します。
    /// </summary>
    public const string AppealHeaderMarkHideText = "☆";
}
