namespace Pelralix.TradeTiger.Login
{
    /// <summary>
    /// The log-in's web services that the general trade link's log-in handler opens or leaves closed.
    /// </summary>
    public static class Login
    {
        /// <summary>
        /// Opens the web services after a log-in when asked; the log-in window of this version opens none, so
        /// nothing is opened.
        /// </summary>
        public static void OpenWebServices(MainWindow window, bool open)
        {
        }
    }
}
