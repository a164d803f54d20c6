namespace Pelralix.TradeTiger.OrderReport.Properties
{
    /// <summary>
    /// The texts WriteVoiceLoggerData reads: the save dialog's filter, the pieces of the filters it
    /// selects the voice logger rows with, and the caption of its open prompt. No file gives them, so
    /// each holds its own name (the dialog and the selections then fail and are logged until the real
    /// texts are known).
    /// </summary>
    internal static class Resources
    {
        public static string CSVSaveFileFilter = "CSVSaveFileFilter";
        public static string OrderReportExSelect = "OrderReportExSelect";
        public static string OrderReportInStatus = "OrderReportInStatus";
        public static string OrderReportRecordCommClose = "OrderReportRecordCommClose";
        public static string OrderReportCondSelect = "OrderReportCondSelect";
        public static string OrderReportRecordInstClose = "OrderReportRecordInstClose";
        public static string getOrderBracketType1 = "getOrderBracketType1";
        public static string getOrderBracketType2 = "getOrderBracketType2";
        public static string getOrderBracketType3 = "getOrderBracketType3";
        public static string getOrderBracketType4 = "getOrderBracketType4";
        public static string VoiceLogDownload = "VoiceLogDownload";
    }
}
