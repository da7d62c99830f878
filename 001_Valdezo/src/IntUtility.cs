/// <summary>
/// Because -9999 marks an absent key, a real list key must never equal it.
/// </summary>
public static class IntUtility {
    /// <summary>
    /// リストのキーに指定するintのNULLコード
    /// </summary>
    public const int NULL_CODE = -9999;
}
