namespace Pelralix.TradeTiger.OrderReport.Properties
{
    /// <summary>
    /// The texts WriteVoiceLoggerData reads: the save dialog's filter, the parts of the filters it
    /// selects the voice logger rows with, and the caption of its open prompt. Each holds its own
    /// name, so the dialog and the selections fail and are logged.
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
        // Keys NCOrder reads (end marker, separators, column names and status texts of the order
        // book records); each holds its own name.
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1 = "Resources_Dup_NCOrder_OrderReport_WPF_1";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_20 = "Resources_Dup_NCOrder_OrderReport_WPF_20";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_41 = "Resources_Dup_NCOrder_OrderReport_WPF_41";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1149 = "Resources_Dup_NCOrder_OrderReport_WPF_1149";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1175 = "Resources_Dup_NCOrder_OrderReport_WPF_1175";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1181 = "Resources_Dup_NCOrder_OrderReport_WPF_1181";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1191 = "Resources_Dup_NCOrder_OrderReport_WPF_1191";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1231 = "Resources_Dup_NCOrder_OrderReport_WPF_1231";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1232 = "Resources_Dup_NCOrder_OrderReport_WPF_1232";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1238 = "Resources_Dup_NCOrder_OrderReport_WPF_1238";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1245 = "Resources_Dup_NCOrder_OrderReport_WPF_1245";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1258 = "Resources_Dup_NCOrder_OrderReport_WPF_1258";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1272 = "Resources_Dup_NCOrder_OrderReport_WPF_1272";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1301 = "Resources_Dup_NCOrder_OrderReport_WPF_1301";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1332 = "Resources_Dup_NCOrder_OrderReport_WPF_1332";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1407 = "Resources_Dup_NCOrder_OrderReport_WPF_1407";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1736 = "Resources_Dup_NCOrder_OrderReport_WPF_1736";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1753 = "Resources_Dup_NCOrder_OrderReport_WPF_1753";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1758 = "Resources_Dup_NCOrder_OrderReport_WPF_1758";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1790 = "Resources_Dup_NCOrder_OrderReport_WPF_1790";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1815 = "Resources_Dup_NCOrder_OrderReport_WPF_1815";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1863 = "Resources_Dup_NCOrder_OrderReport_WPF_1863";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2004 = "Resources_Dup_NCOrder_OrderReport_WPF_2004";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2007 = "Resources_Dup_NCOrder_OrderReport_WPF_2007";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2036 = "Resources_Dup_NCOrder_OrderReport_WPF_2036";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2069 = "Resources_Dup_NCOrder_OrderReport_WPF_2069";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2112 = "Resources_Dup_NCOrder_OrderReport_WPF_2112";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2125 = "Resources_Dup_NCOrder_OrderReport_WPF_2125";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2173 = "Resources_Dup_NCOrder_OrderReport_WPF_2173";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2194 = "Resources_Dup_NCOrder_OrderReport_WPF_2194";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2225 = "Resources_Dup_NCOrder_OrderReport_WPF_2225";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_2228 = "Resources_Dup_NCOrder_OrderReport_WPF_2228";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1272279 = "Resources_Dup_NCOrder_OrderReport_WPF_1272279";
        public static string Resources_Dup_NCOrder_OrderReport_WPF_1318800 = "Resources_Dup_NCOrder_OrderReport_WPF_1318800";

        // The captions CashReportWindow gives its dynamic report switch (gridOrderReport_MouseRightButtonDown
        // reads them); each holds its own name.
        public static string Dynamic_Report = "Dynamic_Report";
        public static string Switch_Dynamic_Report = "Switch_Dynamic_Report";
    }
}
