namespace Pelralix.TradeTiger.Utilities
{
    /// <summary>
    /// The licence prompt of a module the client offers by subscription (the F&amp;O turnover summary's).
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// The licence codes of the F&amp;O turnover summary: no code is given.
        /// </summary>
        public static string GetFOTurnOverLicenseCodes()
        {
            return string.Empty;
        }

        /// <summary>
        /// Asks for the subscription of the licence of licenseCodes; true when the licence is held. There is no
        /// licence store or prompt, so the licence is refused.
        /// </summary>
        public static bool askSubscribeLicense(string licenseCodes)
        {
            return false;
        }
    }
}
