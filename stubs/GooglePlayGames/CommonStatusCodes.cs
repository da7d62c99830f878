// Stand-in for Google Play Games' BasicApi status codes (sign-in is not offered by the stand-in).
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }
}
