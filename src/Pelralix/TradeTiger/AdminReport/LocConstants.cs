namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The admin report's column names (Col…), column headers (Hdr…) and window titles; each holds its own name.
    /// </summary>
    public static class LocConstants
    {
        public const string CHL_ADMIN = "CHL_ADMIN";
        public const string CHL_IGNITE = "CHL_IGNITE";
        public const string ColCHL = "ColCHL";
        public const string ColClientID = "ColClientID";
        public const string ColComments = "ColComments";
        public const string ColExchOrdStatus = "ColExchOrdStatus";
        public const string ColExchType = "ColExchType";
        public const string ColExchangeCode = "ColExchangeCode";
        public const string ColExecQty = "ColExecQty";
        public const string ColExpiryDate = "ColExpiryDate";
        public const string ColGalvetroTransNo = "ColGalvetroTransNo";
        public const string ColLimitPrice = "ColLimitPrice";
        public const string ColLockCHL = "ColLockCHL";
        public const string ColOptionType = "ColOptionType";
        public const string ColOrdStatus = "ColOrdStatus";
        public const string ColOrdType = "ColOrdType";
        public const string ColOrderChannel = "ColOrderChannel";
        public const string ColOrderQty = "ColOrderQty";
        public const string ColPendingQty = "ColPendingQty";
        public const string ColPrice = "ColPrice";
        public const string ColProvider = "ColProvider";
        public const string ColQty = "ColQty";
        public const string ColR12Login = "ColR12Login";
        public const string ColScripDesc = "ColScripDesc";
        public const string ColScripName = "ColScripName";
        public const string ColSlicedTotQty = "ColSlicedTotQty";
        public const string ColStrikePrice = "ColStrikePrice";
        public const string ColTerminalID = "ColTerminalID";
        public const string ColTotalQty = "ColTotalQty";
        public const string ColTradedQty = "ColTradedQty";
        public const string ColTraderName = "ColTraderName";
        public const string ColTriggerPrice = "ColTriggerPrice";
        public const string ColTxAction = "ColTxAction";
        public const string ColUserID = "ColUserID";
        public const string ColUserName = "ColUserName";
        public const string HdrExchType = "HdrExchType";
        public const string HdrOrdType = "HdrOrdType";
        public const string HdrR12Login = "HdrR12Login";
        public const string HdrScripDesc = "HdrScripDesc";
        public const string HdrTransNo = "HdrTransNo";
        public const string HdrUserID = "HdrUserID";
        public const string LOCKCHL_ADMIN = "LOCKCHL_ADMIN";
        public const string LOCKCHL_RMS = "LOCKCHL_RMS";
        public const string MSG_INVALID_ACTION = "MSG_INVALID_ACTION";
        public const string NTC = "NTC";
        public const string PRICE_MARKET = "PRICE_MARKET";
        public const string PRICE_ZERO = "PRICE_ZERO";
        public const string REPORT_TYPE_DETAIL = "REPORT_TYPE_DETAIL";
        public const string SCANCODE_TBS = "SCANCODE_TBS";
        public const string STATUS_EXECUTED = "STATUS_EXECUTED";
        public const string TITLE_USER_SELECTION = "TITLE_USER_SELECTION";
        public const string TX_PARTIAL = "TX_PARTIAL";
    }
}
