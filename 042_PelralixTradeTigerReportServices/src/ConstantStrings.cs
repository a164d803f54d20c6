namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Log texts of the report responses (each text is its key: the first commit holds no text for them).
    /// </summary>
    public static class ConstantStrings
    {
        public static class TradeTigerConstantStrings
        {
            public const string OBLIGATiON_REPORT_RESPONSE = "OBLIGATiON_REPORT_RESPONSE";
            public const string SRDETAIL_RESPONSE = "SRDETAIL_RESPONSE";
            public const string POSITION_ANALYSIS_ERROR = "POSITION_ANALYSIS_ERROR";
            public const string ERROR_CLASS_METHOD = "ERROR_CLASS_METHOD";
            public const string STACK = "STACK";
        }
    }
}
