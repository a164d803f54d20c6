/*
 * Holds the program's process-wide settings and session state as public static fields: separators
 * for splitting server records, fixed option lists, service addresses, flags for which windows are
 * open, market status text, and shared dictionaries and lists that are filled at run time. Static
 * field initializers in this file run top to bottom, so a field that reads another, such as the
 * addresses built from DftAddrress or FOAMOOrderMsg built from CompanyName, must stay below the
 * field it reads. After every initializer has run, the static constructor runs once and sets the
 * process-wide TLS protocol before any member is first used. The fields carry no locking, so
 * threads that share them must coordinate access themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        public static string CompanyName = "Pelralix";
        /// <summary>
        /// Culture for formatting and parsing; passing false for useUserOverride ignores changes
        /// the user made to regional settings, so number and date text comes out the same on every
        /// machine.
        /// </summary>
        [CLSCompliant(false)]
        public static System.Globalization.CultureInfo AppCulterInfo = new System.Globalization.CultureInfo("en-IN", false);
        /// <summary>
        /// The separators are one-element string arrays so they can go straight into
        /// String.Split(string[], StringSplitOptions), which matches the whole two-character
        /// sequence; "A#!B" splits into "A" and "B".
        /// </summary>
        public static string[] RecordDelimiter = { "#!" };
        /// <summary>
        /// A char rather than a string array, so it fits the String.Split(params char[]) overload
        /// directly.
        /// </summary>
        public static char Tilde = '~';
        public static bool isExitGraph = false;
        public static string LogFileName = string.Empty;
        public static string LogFileNameFt = "TradeTigerFT";
        public static string LogFileFolder = @"Logs\";
        public static string LogFileExtension = ".log";
        public static string LogStrategyFileExtension = ".log";
        /// <summary>
        /// Starts null and nothing here opens it, so any write made before it is assigned throws
        /// NullReferenceException.
        /// </summary>
        public static System.IO.StreamWriter logWriter;
        public static Version tradetigerVersion;
        /// <summary>
        /// Splitting on "^$" and on "^" give different results: "a^$b" splits on CaratSeperator
        /// into "a" and "$b", but on CaratDollarSeperator into "a" and "b", so choose the one that
        /// matches the record's format.
        /// </summary>
        public static string[] CaratDollarSeperator = { "^$" };
        public static string[] CaratSeperator = { "^" };
        public static string LDLoginID = " ";
        public static bool IsOneTimeLogin = false;
        public static bool IsValidDisconnection = true;
        public static bool IsMultipleLogin = false;
        public static string[] DollarSeperator = { "$" };
        /// <summary>
        /// The whole tag is the separator, so text is cut only where the complete
        /// "&lt;USERINFO&gt;" sequence appears, never at a lone angle bracket.
        /// </summary>
        public static string[] UserInfoSplitter = { "<USERINFO>" };
        public static string[] IgniteControlTrades = { "OC", "FT" };
        public static string[] AdvOrderList = { "Select", "CO", "BO", "OCO" };
        public static string[] ProductTypeList = { "ALL", "SL" };
        /// <summary>
        /// Full path of an executable in the application's base directory, computed once when the
        /// type initializes.
        /// </summary>
        public static string AddOnDownloadsPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RestartProcess.exe");
        /// <summary>
        /// Entries are bare file names without folders, and List&lt;string&gt;.Contains compares
        /// with ordinal, case-sensitive equality, so a name must match the exact casing used here,
        /// such as "MFCM120.DLL" in upper case but "xul.dll" in lower.
        /// </summary>
        public static System.Collections.Generic.List<string> lstGecko64RequiredFiles = new System.Collections.Generic.List<string>
    {   "icudtl.dat",
        "MFCM120.DLL",
        "MFCM120U.DLL",
        "Microsoft.VC120.ATL.dll",
        "Microsoft.VC120.CRT.dll",
        "Microsoft.VC120.DebugATL.dll",
        "Microsoft.VC120.DebugCRT.dll",
        "Microsoft.VC120.DebugMFC.dll",
        "Microsoft.VC120.DebugOpenMP.dll",
        "Microsoft.VC120.MFC.dll",
        "Microsoft.VC120.MFCLOC.dll",
        "Microsoft.VC120.OpenMP.dll",
        "msvcp100.dll",
        "msvcp140.dll",
        "msvcr100.dll",
        "vcruntime140.dll",
        "xul.dll",
        "plugin-container.exe",
        "d3dcompiler_47.dll",
        "mozglue.dll"
    };
        public static System.Collections.Generic.List<string> lstGecko32RequiredFiles = new System.Collections.Generic.List<string>
    {   "icudtl.dat",
        "MFCM120.DLL",
        "MFCM120U.DLL",
        "Microsoft.VC120.ATL.dll",
        "Microsoft.VC120.CRT.dll",
        "Microsoft.VC120.DebugATL.dll",
        "Microsoft.VC120.DebugCRT.dll",
        "Microsoft.VC120.DebugMFC.dll",
        "Microsoft.VC120.DebugOpenMP.dll",
        "Microsoft.VC120.MFC.dll",
        "Microsoft.VC120.MFCLOC.dll",
        "Microsoft.VC120.OpenMP.dll",
        "msvcp100.dll",
        "msvcp140.dll",
        "msvcr100.dll",
        "vcruntime140.dll",
        "xul.dll",
        "plugin-container.exe",
        "d3dcompiler_47.dll",
        "mozglue.dll",
        "xul.dll"
    };
        public static String VCppInstallationInfo = "Microsoft visual c++ library is not installed/updated on the machine, Please download and run the Add on installer file.";
        public static String AddonDownloadFailed = "Download of the Addons is not succesfull.";
        /// <summary>
        /// The literals are joined with "\n \n", so paragraphs in the dialog are separated by a
        /// line that holds a single space; this message uses "\n" while TOTPDisableMsg uses
        /// Environment.NewLine.
        /// </summary>
        public static String AddonDownloadRestartConfirmation = "Addons Download is in progress \n \n" +
        "In order to use module, Visual C ++ Libraries need to be installed. \n \n" +
        "You will see the Mircosoft visual c++ API agreement installation window soon, click on Agree and Install button. \n \n" +
        "Application will be restarted to complete Installation process.\n \n" +
                                                            "Are you sure you want to continue?";
        public static String AddonDownloadedConfirmation = "Addons are Downloaded and Installed successfully. \n\n" +
                                                            "In order to use all advanced modules, it is suggested to close the Application and restart again";
        public static bool IsGeckoBrowEnabled = false;
        public static bool IsAddOnsAvailable = false;
        public static bool IsWebview2Enabled = false;
        /// <summary>
        /// readonly stops the field from being reassigned after type initialization; the text
        /// itself is fixed because strings cannot change.
        /// </summary>
        public static readonly String TOTPDisableMsg = "OTP based login functionalities are not working and are disabled." + Environment.NewLine +
                                                         "Due to change in application some features are not available in this version of the application";
        /// <summary>
        /// readonly fixes only the reference: items can still be added to or removed from this list
        /// at run time, and each entry keeps its backtick suffix as written.
        /// </summary>
        public static readonly List<string> lstNCDEXPreDefined = new List<string> { "GOLD`F", "GOLDM`F", "SILVR`F", "SILVRM`F" };

        public static bool IgniteReq = false;
        public static bool IsAlertReqSent = false;
        public static bool IsCAReqSent = false;
        public static bool IgniteSceDown = false;
        public static bool IsLayoutLoading = false;

        /// <summary>
        /// Whether two market watch items count as duplicates depends on MarketWatchItem's Equals
        /// and GetHashCode; Add returns false for an item already present instead of throwing.
        /// </summary>
        public static HashSet<MarketWatchItem> TotalMktWatchAddedItems = new HashSet<MarketWatchItem>();

        /// <summary>
        /// Exposed through IDictionary, but the object is a Dictionary with the default comparer,
        /// so string keys match ordinally and case-sensitively.
        /// </summary>
        public static IDictionary<string, string> dicIgCallUpdates = new Dictionary<string, string>();
        /// <summary>
        /// Lookups rely on GraphKey's equality and hash code, so a key built again with the same
        /// values finds its entry only if GraphKey compares by value.
        /// </summary>
        public static IDictionary<global::Pelralix.TradeTiger.Global.GraphKey, GraphDataItem> dicChartPivotData = new Dictionary<global::Pelralix.TradeTiger.Global.GraphKey, GraphDataItem>();
        public static IDictionary<string, string> dicPcrUpdateData = new Dictionary<string, string>();
        public static IDictionary<string, DFTPEBand> dicDFTPEBands = new Dictionary<string, DFTPEBand>();

        public static int SubscrpitionDaystoExpire = 3;
        public static int DOCFMaxCount = 3;
        public static string ServerIP = string.Empty;
        public static int CounterTSHeartBeatTime = 150000;
        public static int CounterFSHeartBeatTime = 150000;
        public static sbyte BidPanelHeight = 18;
        /// <summary>
        /// Several of these codes share a value (3015 twice, 3008 twice), so code that receives a
        /// transcode cannot tell from the number alone which of the fields it stands for.
        /// </summary>
        public static ushort mwTranscode = 3015;
        public static ushort PETranscode = 3015;
        public static ushort DFTPivotTransCode = 3006;
        public static ushort EMFConstentTransCode = 3008;
        public static ushort TTSearchLogTranscode = 3030;
        public static ushort OptTrade = 3008;

        public static bool IsNetworkAvailable = true;
        public static bool IsFeedServerAuthSent = false;
        public static bool IsAutoServerSelection = true;
        public static bool IsLDAvailable = true;
        public static bool IsLoginClicked = false;

        /// <summary>
        /// Callers pick a format by its position, as the index comments show, so reordering or
        /// removing an entry changes what every existing index refers to; the "MMM" patterns give
        /// culture-dependent month names, so pass AppCulterInfo when formatting or parsing with
        /// them.
        /// </summary>
        public static string[] DateFormats =
            {
                "dd-MMM-yyyy",  //  0
                "dd MMM yyyy",  //  1
                "ddMMyyyy",   //  2
                "dd-MM-yy",   //  3
                "dd-MM-yy",   //  4
                "dMMMyy",   //  5
                "dMMMyy",   //  6
                "dd MM yyyy",  //  7
                "dd-MM",    //  8
                "dd-MM",    //  9
                "MMM d, yyyy", //  10
                "dd/MM/yyyy",  //  11
                "d-MMM-yy",  //  12
                "dd-MMM-yy",  //  13
                "dd-MM-yyyy",  //  14
                "ddMMyyyy",  //  15
                "yyyy-MM-dd", // 16
                "MM-dd-yyyy", //  17
                "yyyy-MM-dd", // 18
                "dd/MM/yyyy", //  19
                "dd-MM/yyyy", //  20
                "dd/MM/yyyy h:mm:ss tt", // 21
                "dd MMM h:mm tt", // 22
                "yyyyMMdd" // 23
            };

        /// <summary>
        /// Flags are stored as text and read by position; bool.Parse accepts "True" and "False" in
        /// any letter case, and any other text makes it throw FormatException.
        /// </summary>
        public static string[] ResearchChartView = {
            "True", // 0 ShowLocalMax
            "True", // 1 ShowLocalMin
            "True", // 2 ShowDayLines
            "True", // 3 ShowLevel1
            "True", // 4 ShowLevel1
            "False", // 5 ShowChartSt
            "True", // 6 ShowOHLC
    };

        public static string[] ExChangeType = { "F" };
        public static string[] AssetType = { "ANY", "FNO", "BLB", "MFUT" };
        public static bool IsTradeLogWriteinFiles = false;
        public static bool IsSnapNumberFormatDisabled = false;
        public static bool IsOptimumUpdateEnabled = false;
        public static bool IsServerDateTime = true;
        public static bool IsSnapColorDisabled = false;
        public static bool IsMessageDisabled = false;
        public static int VerboseLogLineCount = 25;

        public static bool IsAutoLoggedIn = false;
        public static bool isCheckedForGM = false;
        public static bool isSetForGMW = false;
        public static AppIDs AppID = AppIDs.All;
        /// <summary>
        /// AppID is assigned on the line above, so this ternary sees AppIDs.All; the base address
        /// is fixed once at type initialization, and setting AppID later updates neither this field
        /// nor the URLs built from it.
        /// </summary>
        public static string DftAddrress = AppID == AppIDs.COMM ? "https://surveillance-comm.example" : "https://surveillance.example";
        /// <summary>
        /// Each URL is DftAddrress plus a fixed path, joined once at type initialization; a later
        /// change to DftAddrress leaves these strings as they were.
        /// </summary>
        public static string EMFConstentUrl = DftAddrress + "/reports/EMFConstantData.aspx";
        public static string CheckOptionTradeURL = DftAddrress + "/reports/checkOptionTrade.aspx";
        public static string CreateMarketWatchURL = DftAddrress + "/reports/TTMarketWatch/createMarketWatch.aspx";
        public static string RemoveMarketWatchURL = DftAddrress + "/reports/TTMarketWatch/removeMarketWatch.aspx";
        public static string RetrieveMarketWatchURL = DftAddrress + "/reports/TTMarketWatch/retrieveMarketWatches.aspx";
        public static string allScripMasterDownloadURL = DftAddrress + "/reports/ScripMasterMixMode.aspx";
        public static string scripMasterURI = DftAddrress + "/reports/TTDataService.aspx";
        public static string IndicesMasterURI = DftAddrress + "/reports/Ind_TTDataService.aspx";
        public static string CompanyMasterURI = DftAddrress + "/reports/TTDataService.aspx";
        public static string SessionValidatorURI = DftAddrress + "/reports/TTDataService.aspx";
        public static string CreateOrUpdatePEURI = DftAddrress + "/reports/TTPeculiars/createOrUpdatePeculiar.aspx";
        public static string RetrievePEURI = DftAddrress + "/reports/TTPeculiars/retrievePeculiar.aspx";
        /// <summary>
        /// This address already carries a query string after "?", so any further parameter must be
        /// appended with "&amp;".
        /// </summary>
        public static string DFTPivoteURI = DftAddrress + "/reports/dshresearch.aspx?file=dltrad11";
        public static string UpdateTTSearchLog = UrlhttpStart + DftAddrress + "/reports/TTSearchLogs/updateSearchLog.aspx";
        /// <summary>
        /// Name of the HTTP header that gives the body size in bytes.
        /// </summary>
        public static string ContentLength = "Content-Length";

        public static Dictionary<string, Pelralix.TradeTiger.Global.TTModules> dicMultipleScripReq = new Dictionary<string, Pelralix.TradeTiger.Global.TTModules>();
        public static string DftCustInfo = "XXXXXX";
        public static NpsSurveyCustInfo NpsData = null;
        /// <summary>
        /// No values are given, so members number from 0 in declaration order (String is 0, Request
        /// is 5); inserting or reordering members changes the number of every member after that
        /// point.
        /// </summary>
        public enum FeedDataTypes { String, Snap,
            Byte, JIFFY, LIVE, Request };
        /// <summary>
        /// Starts at String, the member numbered 0.
        /// </summary>
        public static FeedDataTypes CurrentFeedDataType = FeedDataTypes.String;
        public static string FeedDataValue = string.Empty;
        public static string LastFocusedMarketWatch = string.Empty;
        public static string LastFocusedDocumentWindow = string.Empty;
        public static string LastFocusedFloatingToolwindow = string.Empty;
        public static string LastFocusedStgyMarketWatch = string.Empty;
        public static string LastFocusedStgyMonitor = string.Empty;
        public static string LastFocusedPortfGreeksWatch = string.Empty;
        public static string LastFocusedAdvanceOptionChain = string.Empty;
        public static string LastFocuseBridgeWithAmiBroker = string.Empty;
        public static string ResearchSubscription = string.Empty;
        public static string LastFocusedMFMarketWatch = string.Empty;
        /// <summary>
        /// Captures the local clock once, when the type initializes; it does not advance by itself
        /// and stays at that moment until assigned.
        /// </summary>
        public static DateTime ExchangeTime = DateTime.Now;
        /// <summary>
        /// Eight slots that all start null until filled, so readers must check each slot before
        /// use.
        /// </summary>
        public static string[] GTDDates = new string[8];
        public static string LastFocusedCMarketWatch = string.Empty;
        public static string NCMktStatus = string.Empty;
        public static string NFMktStatus = string.Empty;
        public static string BCMktStatus = string.Empty;
        public static string BFMktStatus = string.Empty;
        public static string MXMktStatus = string.Empty;
        public static string NXMktStatus = string.Empty;
        public static string RNMktStatus = string.Empty;
        public static string RMMktStatus = string.Empty;
        /// <summary>
        /// The message-board texts start at "Normal Market" while the matching status fields above
        /// start empty, so the two sets need not agree before the first status update.
        /// </summary>
        public static string NCMkStatusOnMsgBoard = "Normal Market";
        public static string NFMkStatusOnMsgBoard = "Normal Market";
        public static string BFMkStatusOnMsgBoard = "Normal Market";
        public static string BCMkStatusOnMsgBoard = "Normal Market";
        public static string MXMkStatusOnMsgBoard = "Normal Market";
        public static string NXMkStatusOnMsgBoard = "Normal Market";
        public static string RNMkStatusOnMsgBoard = "Normal Market";
        public static string RMMkStatusOnMsgBoard = "Normal Market";
        public static int SessionID = -1;
        public static string IgniteChannelCode = "IGN";
        public static string ProductMode = String.Empty;
        public static string ServerType = String.Empty;
        public static string ServerName = string.Empty;
        public static string LDFeedServerName = string.Empty;
        public static string LDTradeServerName = string.Empty;
        public static string ServerDisplayName = string.Empty;
        public static string LiveServerName = string.Empty;
        public static string SimServerName = string.Empty;
        public static string LoginID = string.Empty;
        public static string ClientIP = string.Empty;
        public static string RecentlyOpenedMarketDepth = string.Empty;
        public static string RecentlyFocusedMarketDepth = string.Empty;
        public static string NewMarketDepth = string.Empty;
        public static string RecentlyOpenedGraph = string.Empty;
        public static string FocusedDOCFView = string.Empty;
        public static ProductType TTProductType = ProductType.TradeTiger;
        public static bool IsConfirmationRequired = true;
        /// <summary>
        /// Built without a DateTimeKind, so its Kind is Unspecified.
        /// </summary>
        public static DateTime dtPingTime = new DateTime(1980, 1, 1);
        /// <summary>
        /// TimeSpan.Parse reads "08:30:00" as eight hours thirty minutes; it must stay above
        /// DFTdtPingTime, which adds it, or that field would read TimeSpan.Zero and land at
        /// midnight.
        /// </summary>
        private static TimeSpan DFTPingTimeOffset = TimeSpan.Parse("08:30:00");

        /// <summary>
        /// Adds the offset to the first day of 1970, giving 08:30:00 on that day with Kind
        /// Unspecified; DateTime comparisons use ticks alone and ignore Kind, so comparing this
        /// with the UTC-kind Jan1St1970 finds it 8.5 hours later.
        /// </summary>
        public static DateTime DFTdtPingTime = (new DateTime(1970, 1, 1)) + DFTPingTimeOffset;
        public static bool IsLogReqRes = false;
        public static bool IsATCDataDownloaded = false;
        public static bool IsControlledTradesRights = false;
        public static bool IsShowSellCreditMsg = true;

        /// <summary>
        /// Private and readonly, so only members of Constants can take this lock, and the object it
        /// locks on can never be swapped for another.
        /// </summary>
        private readonly static Object ReserchCallsInitializeLocker = new Object();
        /// <summary>
        /// String.Concat reads CompanyName, which is initialized near the top of the file, so its
        /// text is already set when this message is built.
        /// </summary>
        public static string FOAMOOrderMsg = String.Concat("The limit price you are trying to enter does not appear to be current. Please change the price for this derivative order.",
                                    "Note that you will be responsible for order execution outside ",
                                    CompanyName,
                                    " Price Range. If you have any questions please contact your trading desk. Thank you.");
        /// <summary>
        /// Membership tests on this list are ordinal and case-sensitive, so "NSE-CUR" does not
        /// match the entry "NSE-Cur".
        /// </summary>
        public static List<string> LstExchangesForAlertToTrade = new List<string> { "NSE-FO", "BSE-FO", "MCX-FO", "NCDX-FO", "NSE-Cur", "BSE-Cur", "MCX-Cur", "NCDX-Cur" };
        public static bool isReportInitialized = false;
        public static bool IsAdvBulkEnabled = false;
        public static string LastFocusedOptionChainControl = string.Empty;
        public static bool IsXltCallWatchOpen = false;
        public static bool IsXltPerformanceOpen = false;
        public static bool IsTradeHunterCallWatchOpen = false;
        public static bool IsTradeHunterPerformanceOpen = false;
        public static bool IsTradeHunterLevelWatchOpen = false;
        public static bool IsTHCaveatScannerOpen = false;
        public static bool IsTHDATRScannerOpen = false;
        public static bool IsRohitScannerCallWatchOpen = false;
        public static bool IsCommCallOpen = false;
        public static bool IsStratCallOpen = false;
        public static bool IsResCallOpen = false;
        public static bool IsTodCallOpen = false;
        public static bool IsStockIdeaOpen = false;
        public static bool IsTwdStockIdeaCreated = false;
        public static bool IsPerformanceCallOpen = false;
        public static bool IsIgPerformanceOpen = false;
        public static bool IsCallCompleted = false;
        public static bool IsCurrencyCallOpen = false;
        public static bool IsCurrencyTechCallOpen = false;
        public static string ProductId = "<PRODUCT_ID>";
        public static bool IsFreshLogin = true;
        public static bool IsLoginReq = true;
        public static bool IsLoginReconncet = false;

        public static bool IsFeatureFlagEnabled = true;
        public static string LastFocusedToolWindow = String.Empty;
        public static int LastFocusedOptionChainNumber = 0;
        public static int LastFocusedSmartOptionNumber = 0;
        /// <summary>
        /// Keys compare ordinally and case-sensitively; the indexer throws KeyNotFoundException for
        /// a missing order, so use TryGetValue when the key may be absent.
        /// </summary>
        public static Dictionary<string, OrderInfo> DicOrderHistory = new Dictionary<string, OrderInfo>();
        /// <summary>
        /// The dictionary holds references to its lists, so changing a list taken out of it changes
        /// what every other reader of that key sees.
        /// </summary>
        public static Dictionary<string, List<BulkorderItemComm>> pushedOrders = new Dictionary<string, List<BulkorderItemComm>>();
        public static Dictionary<string, List<BulkorderItemComm>> pushedOrdersComm = new Dictionary<string, List<BulkorderItemComm>>();
        public static Dictionary<string, MFOrderInfo> DicMFOrderHistory = new Dictionary<string, MFOrderInfo>();
        public static List<IgnitecontrolOrderResponce> IgniteLoginData = new List<IgnitecontrolOrderResponce>();
        public static Dictionary<string, string> DicMCDEXPredefinedScrips = new Dictionary<string, string>();
        public static bool IsNewOrderControl = true;
        /// <summary>
        /// Decimal divisor for showing amounts in lakhs: 2,500,000 divided by this value gives 25.
        /// </summary>
        public static decimal Lakhs = 100000.00m;
        public static int BulkOrderTimeDelay = 200;
        public static bool IsNewDpToPledge = true;

        /// <summary>
        /// A bare file name with no folder, so it must be combined with a directory before any file
        /// is opened.
        /// </summary>
        public static string orderSettingfileName = "OrderSchemas.xml";

        /// <summary>
        /// Both exchange lists start empty and stay empty until filled at run time.
        /// </summary>
        public static List<Exchange> lstExchange = new List<Exchange>();
        public static List<Exchange> lstVExchange = new List<Exchange>();


        public static List<string> lstNSE = new List<string>();
        public static List<string> lstBSE = new List<string>();
        public static List<string> lstNSEFO = new List<string>();
        public static List<string> lstBSEFO = new List<string>();
        public static List<string> lstMCXFO = new List<string>();
        public static List<string> lstNCDEXFO = new List<string>();
        public static List<string> lstNSECUR = new List<string>();
        public static List<string> lstMCXCURR = new List<string>();

        public static List<string> lstDpIDNormal = new List<string>();

        public static List<AdminUserInfo> lstPB = new List<AdminUserInfo>();

        public static string LinkManipulator = "&<EXCODE>;OREnd";
        public static string PelralixLinkManipulator = "<ECD>ORI";
        public static string AlgoLinkManipulator = "<ECD>ORI";
        public static string OldPelralixLinkManipulator = "&EndEnd";
        public static string ReomtezipEncde = "&OREncde";
        public static string DFTNCEXCode = "31191";
        public static string DFTNFEXCode = "31196";
        public static string DFTRNEXCode = "31201";
        public static string DFTBCEXCode = "31206";
        public static string DFTBFEXCode = "31231";
        public static string DFTMXEXCode = "31211";
        public static string DFTRMEXCode = "31216";
        public static string DFTNXEXCode = "31221";
        public static string DFTWIEXCode = "31226";
        public static string DFTMFEXCode = "5557";
        public static string DFTSurvaillance = "surveillance-insta.example";
        public static List<string> listForGMWData = new List<string>();

        public static string[] Expiry = new string[] { "NC", "NF", "BF" };
        public static string[] CurrResearchCodes = { "1201", "1202", "1203", "1204", "1205", "1206" };
        /// <summary>
        /// UTC-kind start of the Unix epoch, so adding seconds to it turns an epoch count into a
        /// UTC time, for example AddSeconds(3600) gives 01:00 UTC on that day.
        /// </summary>
        public static DateTime Jan1St1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static string SelectedPortfolioId = string.Empty;
        public static string UrlhttpStart = "http://";
        /// <summary>
        /// Ends with "?", so query parameters can be appended directly after it with no separator
        /// of their own.
        /// </summary>
        public static string UrlhttpLBEnd = "/storecom/livebenchmark.aspx?";
        public static bool isScripMasterManuallyDownloaded = false;
        public static char ScripMasterSourceFlagForMessageBoard = 'D';

        public static bool IsZoneAnalysis1 = false;
        public static bool IsZoneAnalysis2 = false;
        public static bool IsZoneAnalysis3 = false;
        public static bool IsZoneAnalysis4 = false;

        public static bool IsUnlockWindowOpen = false;
        public static string SelectedOldCashReport = string.Empty;
        /// <summary>
        /// A WPF point whose X is 900 and Y is 190.
        /// </summary>
        public static System.Windows.Point DetailsWndLastLocation = new System.Windows.Point(900, 190);
        public static string SelectedOldDeriReport = string.Empty;

        //For locking screen
        public static bool IsManualLock = false;

        public static Dictionary<string, string> dicReportsFromLayout = new Dictionary<string, string>();

        public static bool IsTopbarReqSent = false;
        /// <summary>
        /// Both ports take their values once, during type initialization; these fields do not
        /// follow later changes to the members they were copied from.
        /// </summary>
        public static int ServerPrimaryPort = TradePrimaryPort;
        public static int TSWebServicePort = FeedSecondaryPort;
        public static bool IsSSLRequired = true;
        public static bool IsNewReport = true;
        public static bool IsNewFOReport = true;
        /// <summary>
        /// The first three entries match ReportProductType in the same order, so an index below 3
        /// means the same product type in either list.
        /// </summary>
        public static string[] ReportProductTypeNew = { "All", "Equity_F0orFX", "Currency_F0", "Commodity_F0", "MutualFund" };
        public static string[] ReportProductType = { "All", "Equity_F0orFX", "Currency_F0" };
        public static string[] ExhangeList = { "All", "NSE", "BSE" };
        public static string[] ExhangeListDerivatives = { "All", "NSEFO", "BSEFO", "NSECURRENCY", "MCXCURRENCY" };
        public static string[] ExhangeListCommodities = { "All", "SBOT", "SBOD" };
        public static string[] ExhangeAll = { "All", "NSEFO", "BSEFO", "NSECURRENCY", "MCXCURRENCY", "SBOT", "SBOD" };

        /// <summary>
        /// The first six entries match BuySellTypeList in the same order, so an index below 6 picks
        /// the same type in both lists.
        /// </summary>
        public static string[] BuySellTypeListNew = { "All", "Buy_CNC_IDIS", "Buy_CB", "Buy_MTF", "Sell_CNC_IDIS", "Sell_MTF", "Buy_NRM", "Buy_NRML", "Sell_NRM", "Sell_NRML" };
        public static string[] BuySellTypeList = { "All", "Buy_CNC_IDIS", "Buy_CB", "Buy_MTF", "Sell_CNC_IDIS", "Sell_MTF" };
        public static string[] BuySellTypeFOList = { "All", "Buy_CNC_IDIS", "Buy_CB", "Sell_CNC_IDIS", "Sell_MTF" };
        /// <summary>
        /// This list and the derivatives list agree only up to Failed_ExchangeLimits at index 6;
        /// after that, "Open" is index 8 here but 7 in the derivatives list, so match statuses by
        /// text rather than by position.
        /// </summary>
        public static string[] OrderStatusList = { "All", "Cancelled", "Cancelled_Time", "Cancelled_Limit", "Complete", "Failed", "Failed_ExchangeLimits", "Failed_ReleaseCustomerCode", "Open", "Pending", "New" };
        public static string[] OrderStatusListDerivatives = { "All", "Cancelled", "Cancelled_Time", "Cancelled_Limit", "Complete", "Failed", "Failed_ExchangeLimits", "Open", "Pending" };

        public static List<string> DataLog = new List<string>();
        public static int ExceptionCount = 100;
        public static string ExceptionLogServer = DftAddrress + "/reports/TTExceptionLog/addExceptionLog.aspx";
        /// <summary>
        /// Length of the session validator path with the base address removed:
        /// "/reports/TTDataService.aspx" is 27 characters, so this is 27; Replace removes every
        /// copy of DftAddrress, and both strings are set above this line.
        /// </summary>
        public static int SessionValidatorURIBaseLength = SessionValidatorURI.Replace(DftAddrress, "").Length;
        public static string ExceptionChannelCode = "UNKNOWN";

        public static string TradeTigerMsgHeader = "COMM.TT.SI.INSTATIGER";
        public static string ComTigerMsgHeader = "COMM.TT.PRO.SIcomTiger";

        /// <summary>
        /// Path.Combine adds a separator between the base directory and "Datafiles" only when
        /// needed, so the result has exactly one separator there.
        /// </summary>
        public static string AllUsersPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Datafiles");

        /// <summary>The folder the program keeps its data files in (AllUsersPath), ending in a separator so a file name can follow.</summary>
        public static string GetPelralixDataPath()
        {
            return AllUsersPath + Path.DirectorySeparatorChar;
        }
        /// <summary>
        /// Starts empty and keeps everything added until it is cleared.
        /// </summary>
        public static List<string> MessageList = new List<string>();

        public static bool IsIgniteHitListOpen = false;
        public static bool IsIgniteCallsWatchOpen = false;
        public static bool IsShowStockViewDashBoard = false;

        public static bool IsProcessStockViewRequest = false;
        public static bool IsStockViewDeltaDownloaded = false;
        public static bool IsStockViewDashBoardOpen = false;
        public static bool IsCompanyDetailsViewOpen = false;
        public static bool IsStockViewDeserializeSuccessful = false;
        /// <summary>
        /// ApplySecurityProtocol only puts this value into its default log message; the protocol it
        /// actually sets is Tls12, assigned directly.
        /// </summary>
        public static int SSLProtocol = 0x00000c00;

        /// <summary>
        /// A collection initializer calls Add for each pair, so a repeated transcode key would
        /// throw ArgumentException during type initialization and make every later use of Constants
        /// fail with TypeInitializationException; keys and masked field numbers are strings, so a
        /// numeric transcode must be turned into text before lookup.
        /// </summary>
        public static Dictionary<string, LogKind> LogExceptionalTranCode = new Dictionary<string, LogKind>
    {
        {"3001",new LogKind{format= VerboseLogFormat.MaskField, field=new string[]{"19","20","21","42","43"}}},
        {"8004",new LogKind{format= VerboseLogFormat.HeaderOnly}},
        {"8005",new LogKind{format= VerboseLogFormat.MaskField, field=new string[]{"19","20","21","42","43"}}},
        {"5001",new LogKind{format= VerboseLogFormat.MaskField, field=new string[]{"19","20"}}},
        {"5007",new LogKind{format= VerboseLogFormat.MaskField, field=new string[]{"19","20","21","42","43"}}},
        {"5009",new LogKind{format= VerboseLogFormat.MaskField, field=new string[]{"19","20","21","42","43"}}},
        {"6002",new LogKind{format= VerboseLogFormat.MaskField, field=new string[]{"19","20","22","23","24"}}},
        {"6038",new LogKind{format= VerboseLogFormat.HeaderOnly}},
        {"6036",new LogKind{format= VerboseLogFormat.HeaderOnly}},
        {"6048",new LogKind{format= VerboseLogFormat.HeaderOnly}},
        {"6201",new LogKind{format= VerboseLogFormat.HeaderOnly}},
        {"6207",new LogKind{format= VerboseLogFormat.HeaderOnly}},
        {"6044",new LogKind{format= VerboseLogFormat.Exclude}},
        {"6046",new LogKind{format= VerboseLogFormat.Exclude}},
        {"8890",new LogKind{format= VerboseLogFormat.Exclude}},
        {"6203",new LogKind{format= VerboseLogFormat.Exclude}},
    {"1338",new LogKind{format= VerboseLogFormat.Exclude}},
    };
        /// <summary>
        /// Keys are strings, so a ushort transcode such as 3008 must become "3008" before it can be
        /// looked up here.
        /// </summary>
        public static Dictionary<string, String> dicAtvLoggingTrascode = new Dictionary<string, string>
    {
        { "3008", "ATV"},
    };

        /// <summary>
        /// Values are typed as object, so readers must cast each value back to its real type, and a
        /// wrong cast throws InvalidCastException.
        /// </summary>
        public static Dictionary<string, object> ScripMaster_Local = new Dictionary<string, object>();
        /// <summary>
        /// Tuples cannot be changed after creation, so updating either the long or the object for a
        /// key means storing a new tuple under that key.
        /// </summary>
        public static Dictionary<string, Tuple<long, object>> ScripMaster_Server = new Dictionary<string, Tuple<long, object>>();
        public static Boolean IsFOMyGTDEnabledInServer = false;
        public static int EQMYGTDMaxDays = 30;
        public static int CurrStrikePriceMultiplier = 100;

        public static string BoldUnterLineSplit = "[*]";
        public static string AppName = "InstaTradeTiger"; // Application Name 
        /// <summary>
        /// Directory of the running executable; it is set before the static constructor runs, so
        /// ApplySecurityProtocol can build a path from it.
        /// </summary>
        public static string StartUpApplicationPath = Path.GetDirectoryName(Application.ExecutablePath); // Setup Execute Process
        /// <summary>
        /// Joins AppName, which is initialized on the line above, into the restart message.
        /// </summary>
        public static string VersionRestartMessage = AppName + " application will be restarted within 2 minutes";
        public static string VersionRevertFailedMsg = "Reverting Version Failed. Please click restart application manually to get back the previous version.";
        public static bool IsVersionRevertEnabled = false;

        public static string NIFTYBANK = "NIFTYBANK5X";
        public static string NIFTYMIDCAP50 = "NIFTYMIDCAP5X";
        public static string NIFTYMID50 = "NIFTYMID505X";
        public static string NIFTYFINSERVICE = "NIFTYFINSERVI5X";
        public static string NIFTYMIDSELECT = "NIFTYMDCP15X";
        public static string MIDCPNIFTY = "MIDCPNIFTY5X";
        public static bool IsNewKYC = false;

        public static bool IsDetailedVersionDownloaderEnabled = false;

        public static string[] MWTickerDatas = { "@F", "@C", "@" };
        /// <summary>
        /// Two slots that start null until assigned.
        /// </summary>
        public static String[] RecentlyFocusedstgyMarketDepth = new String[2];

        /// <summary>
        /// The runtime calls this once per application domain, after all static field initializers
        /// and before the first use of any member of Constants.
        /// </summary>
        static Constants()
        {
            ApplySecurityProtocol();
        }

        #region "Security Protocol"
        /// <summary>
        /// The assignment sits outside the try, so if it failed the static constructor would throw,
        /// and every later use of Constants would fail with TypeInitializationException.
        /// </summary>
        static void ApplySecurityProtocol()
        {
            // Assignment replaces the whole protocol set rather than adding to it, so TLS 1.2 is
            // the only protocol left enabled for later ServicePointManager connections in the
            // process.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            try
            {
                // Path.Combine joins the startup folder with a relative path that uses a forward
                // slash, which Windows file APIs accept as a separator.
                String stTlsSecurityProtocol = Path.Combine(StartUpApplicationPath, "Setup/SecurityProtocol.txt");

                // Both branches only write a reference event; which one runs depends on the length
                // of the combined path text, and the file at that path is not opened here.
                if (!string.IsNullOrEmpty(stTlsSecurityProtocol) && stTlsSecurityProtocol.Length > 21)
                    GeneralEvents.GenerateEvents(GeneralEvents.EventResults.Reference, null, "Security Protocol - 3072:" + stTlsSecurityProtocol);
                else
                    GeneralEvents.GenerateEvents(GeneralEvents.EventResults.Reference, null, "Security Protocol - Default:" + SSLProtocol);
            }
            catch (Exception ex)
            {
                // Catching here sends the failure to the event log instead of letting it escape
                // the static constructor, which would otherwise make the whole type unusable for
                // the rest of the run.
                GeneralEvents.GenerateEvents(GeneralEvents.EventResults.Reference, "", ex);
            }


        }
        #endregion
    }
}
