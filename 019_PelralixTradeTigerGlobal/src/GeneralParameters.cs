namespace Pelralix.TradeTiger.Global
{
    /// <summary>Parameters the order and calculator modules read: the message delimiter, the terminal's id and the title.</summary>
    public static class GeneralParameters
    {
        public static char cMsgDelimiter = Constants.MessageDelimiter[0];
        /// <summary>The CTCL id of this terminal, stamped on each order; set at start-up.</summary>
        public static string iTC64Id = string.Empty;
        public static string ApplicationTitle { get { return Constants.ApplicationTitle; } }
    }
}
