namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Texts of the report responses (log texts, request and status marks) (each text is its key).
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
            public const string CLIENTAVALLMT_PENDING_RESPONSE = "CLIENTAVALLMT_PENDING_RESPONSE";
            public const string CLIENTAVALLMT_RESPONSE = "CLIENTAVALLMT_RESPONSE";
            public const string CLIENTAVALLMT_RESPONSE_WAITTING = "CLIENTAVALLMT_RESPONSE_WAITTING";
            public const string DEPOSITORY_REQUEST = "DEPOSITORY_REQUEST";
            public const string EDITSAVE_ORDER = "EDITSAVE_ORDER";
            public const string EMF_REQUEST = "EMF_REQUEST";
            public const string EMF_TO_DP = "EMF_TO_DP";
            public const string EMF_TO_DP_REQUEST = "EMF_TO_DP_REQUEST";
            public const string FN_NA = "FN_NA";
            public const string FN_OFFLN = "FN_OFFLN";
            public const string OfflinPre = "OfflinPre";
            public const string RESPONSE_CODE_901 = "RESPONSE_CODE_901";
            public const string UPDATE_EMF_PREV_CLOSE_ERROR = "UPDATE_EMF_PREV_CLOSE_ERROR";
        }
    }
}
