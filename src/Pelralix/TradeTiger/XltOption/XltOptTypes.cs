using System.Collections;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// Status core id of a dropped call (the management dashboard's header row gives 1 CALLED and
    /// 5 DROPPED).
    /// </summary>
    public enum XltOptState
    {
        Dropped = 5
    }

    /// <summary>
    /// The XltOption process a call-watch request asks the server for.
    /// </summary>
    public enum XltOptProcessHandler
    {
        CallRequest = 1
    }

    /// <summary>
    /// How a batch reached the call watch, as its listeners are told.
    /// </summary>
    public enum InsertUpdateFlag
    {
        Insert = 0
    }

    /// <summary>
    /// Names of the files XltOption keeps its core data and calls in, under its folder; each name
    /// is its own key.
    /// </summary>
    public static class FilesPath
    {
        public const string XLTOPTCOREAUTOSAVE = "XLTOPTCOREAUTOSAVE";
        public const string XLTOPTCALLAUTOSAVE = "XLTOPTCALLAUTOSAVE";
    }

    /// <summary>
    /// Script types of the XltOption add-scrip screen, each its own key, and the lookups of their
    /// scrips.
    /// </summary>
    public static class XltOptScripType
    {
        public const string NSE_FO = "NSE_FO";
        public const string BSE_FO = "BSE_FO";
        public const string MCX_FO = "MCX_FO";
        public const string CDS_FO = "CDS_FO";
        public const string BSE_EQUITY = "BSE_EQUITY";
        public const string NSE_EQUITY = "NSE_EQUITY";
        public const string NSE_OPT = "NSE_OPT";
        public const string BSE_OPT = "BSE_OPT";
        public const string NSE_FUT = "NSE_FUT";
        public const string BSE_FUT = "BSE_FUT";
        public const string MCX_OPT = "MCX_OPT";
        public const string MCX_FUT = "MCX_FUT";
        public const string CDS_OPT = "CDS_OPT";
        public const string BSE_CURF = "BSE_CURF";
        public const string NSE_CURF = "NSE_CURF";
        public const string CURRENCY = "CURRENCY";
        public const string MCX_STAR = "MCX_STAR";
        public const string BSE_SX = "BSE_SX";
        public const string NSE_SX = "NSE_SX";
        public const string CDS_SX = "CDS_SX";

        /// <summary>The scrip's name as the user gave it.</summary>
        internal static string GetScripDisplayName(string scriptType, string scriptName)
        {
            return scriptName.Trim();
        }

        /// <summary>The scrip master entry of that name, in the first master that holds it.</summary>
        internal static object GetScripCode(string scriptType, string scripName)
        {
            foreach (IDictionary master in new IDictionary[] { MarketData.NCScripmaster, MarketData.BCScripmaster, MarketData.NFScripmaster, MarketData.BFScripmaster, MarketData.MXScripmaster, MarketData.NXScripmaster, MarketData.NRScripmaster, MarketData.RMScripmaster })
                foreach (ScripMaster scrip in master.Values)
                    if (scrip.ScripName == scripName)
                        return scrip;
            return null;
        }
    }

    /// <summary>
    /// Keys of the messages the call list shows; each is its own name.
    /// </summary>
    public static class StaticStrings
    {
        public static class eMessageStatus
        {
            public const string EmptyDashboardMessage = "EmptyDashboardMessage";
            public const string InvalidActionMessage = "InvalidActionMessage";
        }
    }

    /// <summary>
    /// Keys of the core data window's messages; each is its own name.
    /// </summary>
    public static class TextMessages
    {
        public const string CoreTypeRemoveConfirm = "CoreTypeRemoveConfirm";
    }

    /// <summary>
    /// Parts of the performance filter message the call list sends; the quoting prefix adds
    /// nothing.
    /// </summary>
    public static class eMessage
    {
        public const string QuotedPre = "";
    }

    /// <summary>
    /// Keys of the texts the dashboard shows in its messages and log lines.
    /// </summary>
    public static class strTheme
    {
        public const string ErrorOccured = "ErrorOccured";
        public const string DetailsOf = "DetailsOf";
    }

    /// <summary>
    /// Proxy for the obfuscated pop-up class the business objects call: shows a call pop-up window
    /// on the given call.
    /// </summary>
    internal static class XltOptPopUpManager
    {
        internal static void ShowXltOptCallPopUp(ObservableCollectionEx<XltOptCall> datas, long callId)
        {
            new OptionCallPopup().OnInitiatePopup(datas, callId);
        }
    }
}
