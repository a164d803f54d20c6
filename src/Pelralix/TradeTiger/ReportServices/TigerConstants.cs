namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Texts that NCCurrencyLimit reads: the field marker (COLON) and the empty-cell text (HYPEN)
    /// their names give, and the message phases, row filters and log labels, which hold their own
    /// names.
    /// </summary>
    public static class TigerConstants
    {
        public const string COLON = ":";
        public const string EXCEPTION_MTM_PAY_OUT = "EXCEPTION_MTM_PAY_OUT";
        public const string HYPEN = "-";
        public const string INITMSG_ACCESS_DENIED = "INITMSG_ACCESS_DENIED";
        public const string LABEL_FOR_ERROR_PROCESS_MTM = "LABEL_FOR_ERROR_PROCESS_MTM";
        public const string LABEL_FOR_ERROR_PROCESS_REPORT = "LABEL_FOR_ERROR_PROCESS_REPORT";
        public const string LABEL_FOR_UPDATE_MTM_EXCEPTION = "LABEL_FOR_UPDATE_MTM_EXCEPTION";
        public const string MSGPHASE_INITIALIZE = "MSGPHASE_INITIALIZE";
        public const string NETPOSITION_BMVALUE_SUM_HEADER_NAME = "NETPOSITION_BMVALUE_SUM_HEADER_NAME";
        public const string NETPOSITION_BPLVALUE_SUM_HEADER_NAME = "NETPOSITION_BPLVALUE_SUM_HEADER_NAME";
        public const string SUM_HEADER_VALUE_CELL = "SUM_HEADER_VALUE_CELL";
        public const string TABLE_HEADER_MARKET_VALUE = "TABLE_HEADER_MARKET_VALUE";
        public const string TABLE_HEADER_MTM_PAYOUT = "TABLE_HEADER_MTM_PAYOUT";
        public const string TABLE_HEADER_VALID_AMOUNT_PAYOUT = "TABLE_HEADER_VALID_AMOUNT_PAYOUT";
    }
}
