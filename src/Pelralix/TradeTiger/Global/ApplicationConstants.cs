namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Constants the scrip masters read under this name; each is the Constants member of the same name.
    /// </summary>
    public static class ApplicationConstants
    {
        public const string NSECM = Constants.NSECM;
        public const string StringColon = ":";
        // Exchange, segment and asset names of the Ignite performance records (IgnitePerformance.AssetType).
        // NSE, BSE, MCX and NCDEX are the Constants.Exchanges names, the currency exchanges the ExchangeNames
        // ones; the rest hold their own names.
        public const string ExchangeNSE = Constants.Exchanges.NSE, ExchangeBSE = Constants.Exchanges.BSE, ExchangeMCX = Constants.Exchanges.MCX, ExchangeNCDEX = Constants.Exchanges.NCDEX;
        public const string ExchangeNSECurrency = ExchangeNames.NSECurrency, ExchangeBSECurrency = ExchangeNames.BSECurrency, ExchangeMCXCurrency = "MCXCurrency";
        public const string SegmentCashEquity = "CashEquity", SegmentFuture_and_Options = "Future_and_Options";
        public const string AssetEquity = "Equity", AssetCommodity = "Commodity", AssetCurrency = "Currency", AssetUnknown = "Unknown";
        // The corporate-action feed request and reply (CorporateActionHolder): its fields are split on '|' (the records'
        // own split), and its dates are yyyyMMdd ints (they are int.Parse'd and compared with CAAnnouncmentDate).
        public static readonly string strDelimiter = Constants.Delimiter, SerializedDateTimeFormat = Constants.DATE_FORMAT;
        public const string strFID = "strFID", strValue = "strValue", cCorpAct = "cCorpAct";
        // The client-group marks NCIntradayLimit puts in the third key column of its limit rows; each its own name.
        // The feedback screen's updater folder and downloaded updater zip, under the application path;
        // each holds its own name.
        public const string DownloadMainUpdater = "DownloadMainUpdater", DownloadUpdaterLocalPath = "DownloadUpdaterLocalPath";
        public const string RCVBeanClientGroup = "RCVBeanClientGroup", RCVBeanClientGroupShare = "RCVBeanClientGroupShare", RCVBeanClientTruvSWAT = "RCVBeanClientTruvSWAT", RCVBeanClientTruvSWATCatsSh = "RCVBeanClientTruvSWATCatsSh";
    }

    public static partial class GlobalMethods
    {
        /// <summary>
        /// The name trimmed, with the separator the masters join names with taken out.
        /// </summary>
        public static string GetCleanName(string name, string separator)
        {
            return name == null ? null : name.Replace(separator, string.Empty).Trim();
        }

        public static void WriteToLogFile(params object[] args) { GeneralEvents.Reference.Error(args); }

        /// <summary>The name of the step that failed, for the log line.</summary>
        public static string GetMethodName(DataRetrivalEvents step) { return step.ToString(); }

        /// <summary>The log text of a failure: its message, where it happened and its stack.</summary>
        public static string GetExceptionInfo(string message, string source, string stackTrace) { return string.Concat(source, " : ", message, System.Environment.NewLine, stackTrace); }

        /// <summary>Whether the path names a file or folder on disk (the order settings read their folder's path).</summary>
        public static bool IsFileExist(string path) { return System.IO.File.Exists(path) || System.IO.Directory.Exists(path); }

        private static UAT.UATOrderSettings uatOrderSettings;

        /// <summary>The user-wise order settings access record the order settings screen reads and writes back.</summary>
        public static UAT.UATOrderSettings GetAccessForUserWiseSettingUAT() { return uatOrderSettings ?? (uatOrderSettings = new UAT.UATOrderSettings()); }

        public static void SetAccessForUserWiseSettingUAT(UAT.UATOrderSettings settings) { uatOrderSettings = settings; }
    }

    /// <summary>Steps of reading the Ignite data that a log line names.</summary>
    public enum DataRetrivalEvents
    {
        ConstructorRefferedWhileRetrivingMTDSummaryData
    }

    /// <summary>
    /// Keys and delimiters of the messenger requests (IgniteControl, Performance): key, Delimeter3,
    /// value and Delimeter1 for each field, Delimeter0 at the end.
    /// </summary>
    public static class MsgrStringHandler
    {
        public const string Delimeter0 = "\n", Delimeter1 = "|", Delimeter3 = "=";
        public const string LoginID = "LoginID", CustomerID = "CustomerID", Channel = "Channel", Period = "Period";
        public const string Sender = "Sender", Subscription = "Subscription", UserType = "UserType";
    }
}

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// DFT dates are seconds after the epoch given (Constants/Utility.DFTdtPingTime).
    /// </summary>
    public static class FeedHelper
    {
        public static System.DateTime GetDate(ref System.DateTime epoch, long dftDate) { return epoch.AddSeconds(dftDate); }
    }

    public static class LPEncode
    {
        public static bool Sconvert_decodeDFTtoDate(string text, out System.DateTime value) { return System.DateTime.TryParse(text, out value); }
    }
}

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The long names of the exchange segments as the order screens show them.
    /// </summary>
    public static partial class GlobalResources
    {
        public const string BSEEquity = "BSE Equity", NSEEquity = "NSE Equity", BSEDerivatives = "BSE Derivatives", NSEDerivatives = "NSE Derivatives";
        public const string MCX = "MCX", NCDEX = "NCDEX", NSECurrency = "NSE Currency", MCXSX = "MCX-SX";
    }
}
