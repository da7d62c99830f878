namespace Valdezo.Utility
{
    /// <summary>
    /// リプレイ(ゴースト)データの復元: サーバーから MsgPack で届く
    /// </summary>
    public static class ReplayUtility
    {
        public static T Deserialize<T>(byte[] data)
        {
            return ConvertUtility.ConvertMsgPackToClass<T>(data);
        }
    }
}
