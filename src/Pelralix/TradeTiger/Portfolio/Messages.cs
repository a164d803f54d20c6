namespace Pelralix.TradeTiger.Portfolio
{
    /// <summary>
    /// The portfolio screens' messages: the log prefix of their request errors and the notices
    /// they show. Each holds its own name (as Global.Constants'
    /// messages such as EMPTY_PRICE do).
    /// </summary>
    public static class Messages
    {
        public static string ERR_TRADE_VIEW = "ERR_TRADE_VIEW";

        public static string PF_NOT_CONNECTED_CUSTOMSERVER = "PF_NOT_CONNECTED_CUSTOMSERVER";

        /// <summary>
        /// Formatted with the value and the name of the field found invalid.
        /// </summary>
        public static string INVALID_PROPERTY = "INVALID_PROPERTY";
    }
}
