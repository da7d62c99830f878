namespace Valdezo.Const
{
    /// <summary>
    /// Values every login bonus screen shares.
    /// </summary>
    public static class LoginBonusAll
    {
        /// <summary>Seconds a reward dialog takes to scale in.</summary>
        public const float DialogShowTime = 0.3f;
    }
}
