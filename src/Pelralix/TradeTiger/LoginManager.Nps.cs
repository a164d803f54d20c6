namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The log-in side's payloads for the program's outside steps (MainWindow.rbAccClosure_Click).
    /// </summary>
    public static class LoginManager
    {
        /// <summary>
        /// The account closure installer's argument: the user id and the app id (Constants.UserId, Constants.genAppid),
        /// as two arguments of its command line.
        /// </summary>
        public static string PreparePayload(string userId, string appId)
        {
            return string.Join(" ", userId, appId);
        }
    }
}
