namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The main window's messages: the titles and notices its ribbon handlers show and the texts of its status
    /// bar. Each holds its own name (as Global.Constants' messages such as
    /// COLOR_GREEN do); constants, since the video tool handler switches on them.
    /// </summary>
    public static partial class Messages
    {
        public const string ACTIVE_TOTP_TITLE = "ACTIVE_TOTP_TITLE";
        public const string ADVANCE_BULK_ORDER = "ADVANCE_BULK_ORDER";
        public const string ALERT_TO_TRADE = "ALERT_TO_TRADE";
        public const string AMIBROKER_BLANK_TIP_TYPE = "AMIBROKER_BLANK_TIP_TYPE";
        public const string AMIBROKER_SAMPLE_TIP_TYPE = "AMIBROKER_SAMPLE_TIP_TYPE";
        public const string AMI_TEMPLATES_DOWNLOAD = "AMI_TEMPLATES_DOWNLOAD";
        public const string CONTROLLED_TRADES_REPORT = "CONTROLLED_TRADES_REPORT";
        public const string CUR_STATUS = "CUR_STATUS";
        public const string CUR_STATUS_TOOLTIP = "CUR_STATUS_TOOLTIP";
        public const string EXCHANGE_CONNECTED = "EXCHANGE_CONNECTED";
        public const string EXCHANGE_DISCONNECTED = "EXCHANGE_DISCONNECTED";
        public const string EXCHANGE_DISCONNECTED_TOOLTIP = "EXCHANGE_DISCONNECTED_TOOLTIP";
        public const string FO_STATUS = "FO_STATUS";
        public const string FO_STATUS_TOOLTIP = "FO_STATUS_TOOLTIP";
        public const string IV_Scanner = "IV_Scanner";
        public const string LEVEL_HUNTER = "LEVEL_HUNTER";
        public const string NETWORK_FAILED = "NETWORK_FAILED";
        public const string NETWORK_FAILED_TOOLTIP = "NETWORK_FAILED_TOOLTIP";
        public const string NOT_AUTHORIZED_ADVTOOLS = "NOT_AUTHORIZED_ADVTOOLS";
        public const string OFF_TIME = "OFF_TIME";
        public const string OFF_TIME_LTC = "OFF_TIME_LTC";
        public const string POSITON_PLANNING = "POSITON_PLANNING";
        public const string RELATIVE_STRENGTH = "RELATIVE_STRENGTH";
        public const string SCREEN_LOCKED = "SCREEN_LOCKED";
        public const string TOOLTIP_ADVSTGLOOK_GREEKS_MONITOR = "TOOLTIP_ADVSTGLOOK_GREEKS_MONITOR";
        public const string TOOL_EXHAUSTION_CANDLE = "TOOL_EXHAUSTION_CANDLE";
        public const string TOOL_IV_INDICATOR = "TOOL_IV_INDICATOR";
        public const string TOOL_PAI_INDICATOR = "TOOL_PAI_INDICATOR";
        public const string TOOL_TRADE_HUNTER = "TOOL_TRADE_HUNTER";
        public const string TRADER = "TRADER";
        public const string TRADING_CALL_TRACKER = "TRADING_CALL_TRACKER";
        public const string WELCOME_TITLE = "WELCOME_TITLE";
        public const string ZTI_TOOL = "ZTI_TOOL";

        /// <summary>The status bar's exchange clock (the exchange time shows in this format).</summary>
        public const string DATE_TIME_FORMAT_UH_MM_SS = "HH:mm:ss";

        /// <summary>The status bar's second exchange clock, in the same format.</summary>
        public const string DATE_TIME_FORMAT_U39H_MM_SS = "HH:mm:ss";
    }
}
