using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Message names the parts read from MessageInfo.
    /// </summary>
    public partial class MessageInfo
    {
        public static string ALLOW_SINGLE_ROW = "ALLOW_SINGLE_ROW";
        public static string AccClosure = "AccClosure";
        public static string AddOnDownloadCancelled = "AddOnDownloadCancelled";
        public static string Alert1 = "Alert1";
        public static string Alert2 = "Alert2";
        public static string Alert3 = "Alert3";
        public static string AppTitle = "AppTitle";
        public static string ApplicationTitle = "ApplicationTitle";
        public static string BO_CANNOT_MODIFY = "BO_CANNOT_MODIFY";
        public static string BTPlusIntraCheckBoxMsg = "BTPlusIntraCheckBoxMsg";
        public static string BktOrderWindowAlreadyOpen = "BktOrderWindowAlreadyOpen";
        public static string BlankSpace = " ";
        public static string CANNOT_SQROFF_DELIVERY_ORDERS = "CANNOT_SQROFF_DELIVERY_ORDERS";
        public static string CancelAllPlacedOrMsg = "CancelAllPlacedOrMsg";
        public static string CommOptionEnabled = "CommOptionEnabled";
        public static string CommOptionTitle = "CommOptionTitle";
        public static string DOWNLOAD_FILE = "DOWNLOAD_FILE";
        public static string EnterValidDate = "EnterValidDate";
        public static string FieldDelimiter = "|";
        public static string FutureUse = "FutureUse";
        public static string IN_YOUR_ORDER_REPORT = "IN_YOUR_ORDER_REPORT";
        public static string LIMITED_DISCLOSED_QTY_LEFT = "LIMITED_DISCLOSED_QTY_LEFT";
        public static string LockTaxRptSummaryInfo = "LockTaxRptSummaryInfo";
        public static string MODIFY_CONFIRM = "MODIFY_CONFIRM";
        public static string MULTI_LEG_OPTIONS = "MULTI_LEG_OPTIONS";
        public static string MarketWatch = "MarketWatch";
        public static string MarketWatchWindowName = "MarketWatchWindowName";
        public static string MsiInstaller = "MsiInstaller";
        public static string NO_ORDERS_FOR_SQOFF = "NO_ORDERS_FOR_SQOFF";
        public static string NUMBER_LESSTHAN_1 = "NUMBER_LESSTHAN_1";
        public static string NoInternet = "NoInternet";
        public static string NotRightSegment = "NotRightSegment";
        public static string OnlyNSE = "OnlyNSE";
        public static string PREFERENCE_FACTORY_SETTING_MSG = "PREFERENCE_FACTORY_SETTING_MSG";
        public static string REGULAR_CANNOT_MODIFY = "REGULAR_CANNOT_MODIFY";
        public static string SQUREOFF_AMO_SELECT = "SQUREOFF_AMO_SELECT";
        public static string SavingIsShowDPSRMsg = "SavingIsShowDPSRMsg";
        public static string ScripRemberQuestion = "ScripRemberQuestion";
        public static string ScripRemberWarrning = "ScripRemberWarrning";
        public static string SellCreditMsg = "SellCreditMsg";
        public static string SellOrderInPending = "SellOrderInPending";
        public static string SessionExpireMessage = "SessionExpireMessage";
        public static string SquareOffOrdersMsg = "SquareOffOrdersMsg";
        public static string StockIdeaViewKey = "StockIdeaViewKey";
        public static string TOTPSubscribe = "TOTPSubscribe";
        public static string TOTPUnsubscribe = "TOTPUnsubscribe";
        public static string TerminalLocked = "TerminalLocked";
        public static string TradeWarningBuy = "TradeWarningBuy";
        public static string TradeWarningSell = "TradeWarningSell";
        public static string UnlockNewTerminal = "UnlockNewTerminal";
        public static string VCpp32Installer = "VCpp32Installer";
        public static string VCpp32Zip = "VCpp32Zip";
        public static string VCpp64Installer = "VCpp64Installer";
        public static string VCpp64Zip = "VCpp64Zip";
        public static string WebView2Installer32 = "WebView2Installer32";
        public static string WebView2Installer64 = "WebView2Installer64";
        public static string ZipExtension = "ZipExtension";
        public static string doesrDonotMatch = "doesrDonotMatch";
        public static string downExtractedPath = "downExtractedPath";
        public static string runAsAdmin = "runAsAdmin";
        public static string x64 = "x64";
        public static string x86 = "x86";
    }
}
