namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// CostumeInfo.ProtectFlg, whether the costume is protected from selling.
    /// </summary>
    public enum CostumeProtectFlag
    {
        ProtectOff = 0,
        ProtectOn = 1,
    }
}
