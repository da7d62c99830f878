namespace Valdezo.Utility
{
    /// <summary>
    /// Whether a costume is protected from sale and power-up (CostumeInfo.ProtectFlg).
    /// </summary>
    public enum CostumeProtectFlag : int
    {
        ProtectOn = 1,
    }
}
