namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Texts the commodity limit statement and the UL-wise margin report read: the header markers
    /// (TimeStamp, NoInformation, NoRecordIC, COLUMN_DELIMITER), the Compute filter and the log
    /// labels. Each holds its own name, but
    /// the column delimiter, which joins and splits a row's fields: the '|' of the report replies
    /// (as FOTurnOverDataStorage splits them).
    /// </summary>
    public static partial class Common
    {
        public const string CASE_SENSITIVE_NAME = "CASE_SENSITIVE_NAME";
        public const string COLUMN_DELIMITER = "|";
        public const string ExcCommonULXMessage = "ExcCommonULXMessage";
        public const string ExcFetchReport = "ExcFetchReport";
        public const string ExcUpdateMTMPricesMX = "ExcUpdateMTMPricesMX";
        public const string ExcUpdateNFULWiseMarginReport = "ExcUpdateNFULWiseMarginReport";
        public const string ExcUpdatePendingConfMsg = "ExcUpdatePendingConfMsg";
        public const string ExcUpdateTurnOverReport = "ExcUpdateTurnOverReport";
        public const string Exception = "Exception";
        public const string NoInformation = "NoInformation";
        public const string NoRecordIC = "NoRecordIC";
        public const string TimeStamp = "TimeStamp";
    }
}
