/*
 * Works out where the program keeps its data on disk, and copies older data out of the user
 * folder. The copies go once into a shared all-users folder and once into a per-user folder. Most
 * path properties build a path under Constants.AllUsersPath, FolderPath.PelralixUserDefinedFolder
 * or FolderPath.ApplicationFolder and pass it through CreateFolder, so reading one also creates
 * the folder. ArrangeCommonFolders and ArrangeUserDefinedFolders walk the direct sub folders of
 * FolderPath.UserFolder and hand each known name to a copy helper, adding one entry per copy to a
 * log buffer both of them share. Each arrangement ends by writing that buffer into its own hidden
 * read only marker file, and the marker stops that arrangement from running again. The copy
 * helpers catch and log their own exceptions, so one failed file or folder does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Each instance holds its own log buffer and stream field, while every path member reads the
    /// global settings on each call, so separate instances return the same paths but keep separate
    /// copy logs.
    /// </summary>
    public class FoldersPath
    {
        #region Declaration
        /// <summary>
        /// Stream for the marker file; it is assigned only in WriteToFile, whose finally block also
        /// closes it.
        /// </summary>
        private FileStream fsFolderPath;

        /// <summary>
        /// One entry per copy during an arrangement, in the form ExchangeTime, source and
        /// destination joined by " :: " and ended by a newline. WriteToFile stores the text in the
        /// marker and then clears it. If an arrangement stops before that call, its entries stay
        /// here and are written with the next arrangement's log on this instance.
        /// </summary>
        private StringBuilder stringBuilderLogText = new StringBuilder();
        /// <summary>
        /// This is the same UserFolder\Pelralix folder that the user defined arrangement reads as
        /// its "Pelralix" case. The shared arrangement skips it.
        /// </summary>
        private readonly string userDefinedRootFolder = FolderPath.UserFolder + @"\Pelralix";
        public FoldersPath()
        {
        }
        /// <summary>
        /// Shared instance behind the static members LayoutFolder and TradeJournalDataFilePath. The
        /// constructor stays public, so other instances with their own log buffers can also exist.
        /// </summary>
        public static readonly FoldersPath Reference = new FoldersPath();
        #endregion

        #region Properties

        /// <summary>
        /// Property for getting the CommonFolder name
        /// </summary>
        private string CommonFolderName
        {
            // Used as a file path, not a folder: File.Exists checks it before ArrangeCommonFolders
            // does any work, and WriteToFile creates it as the marker file named common inside
            // Constants.AllUsersPath.
            get { return Constants.AllUsersPath + @"\common"; }
        }

        /// <summary>
        /// Property for getting the CommonFolder name of the user defined folder
        /// </summary>
        private string CommonFolderNameBeta24
        {
            // Marker file for ArrangeUserDefinedFolders and AppConfigStatus, placed inside
            // FolderPath.PelralixUserDefinedFolder rather than Constants.AllUsersPath.
            get { return FolderPath.PelralixUserDefinedFolder + @"\common"; }
        }

        /// <summary>
        /// Each getter that passes its path through CreateFolder touches the disk on every read. It
        /// creates the folder and any missing parents, and returns the path with no trailing
        /// separator, or an empty string if creation fails.
        /// </summary>
        public string ChartDataCommonFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\ChartData"); }
        }

        public string ChartDataDailyFolderPath
        {
            // Directory.CreateDirectory builds the whole chain, so the first read creates both
            // ChartData and ChartData\Daily under Constants.AllUsersPath if neither exists.
            get { return CreateFolder(Constants.AllUsersPath + @"\ChartData\Daily"); }
        }

        public string ChartDataIntradayFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\ChartData\Intraday"); }
        }

        public string HolidayMasterFolderPath
        {
            // Reading this creates the Holidays folder as a parent too, the same folder
            // ArrangeCommonFolders fills by copying UserFolder\Holidays whole.
            get { return CreateFolder(Constants.AllUsersPath + @"\Holidays\HolidayMasterData"); }
        }

        public string IgnitePlanCommonFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\IgnitePlan"); }
        }

        /// <summary>
        /// Shared layout folder. The shared branch of CopyLayoutFolder puts the Default layouts
        /// here, each folder next to its matching XML file.
        /// </summary>
        public string LayoutCommonFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Layout"); }
        }

        public string NewsNEventsFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Newsandevents"); }
        }

        public string PredefinedScriplistFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Scriplist\Predefined"); }
        }

        public string ResearchDataCommonFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Researchdata"); }
        }

        public string ScripMasterFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\MasterData"); }
        }

        public string SmartSearchCommonFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + TTModules.SmartSearch.ToString()); }
        }

        public string StayLoginDataFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\StayLoginData"); }
        }

        public string StockInvestorTemplatesFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\StockInvestor\Templates"); }
        }

        /// <summary>
        /// Stockview exists in both roots: this shared one receives the Stockview files whose names
        /// hold no hyphen or @, and StockViewsUserDefinedFolderPath receives the files marked with
        /// the user id.
        /// </summary>
        public string StockViewsCommonFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Stockview"); }
        }

        public string TemplatesFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Templates"); }
        }

        public string TemplatesIgniteFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\Templates-Ignite"); }
        }

        /// <summary>
        /// Most folders from here on sit under FolderPath.PelralixUserDefinedFolder, which
        /// ArrangeUserDefinedFolders fills, while those above sit under Constants.AllUsersPath,
        /// which ArrangeCommonFolders fills.
        /// </summary>
        public string AdvanceOptionChainFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\AdvanceOptionChain"); }
        }

        public string AdminReportsFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\AdminReports"); }
        }

        public string AlertToTradeUserDefinedFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\AlertToTrade"); }
        }

        public string AlphaScreenFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\AlphaScreen"); }
        }

        public string BulkOrderFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\BulkOrder"); }
        }

        /// <summary>
        /// Counterpart of ChartDataCommonFolderPath. The per-user branch of CopyChartDataFiles
        /// copies the files marked with the current user id straight into this folder.
        /// </summary>
        public string ChartDataUserDefinedFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ChartData"); }
        }

        public string ChartFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Chart"); }
        }

        public string ChartIgniteDataFolderPath
        {
            // The ChartData sub folders below are all created together with their ChartData parent
            // on first read, because CreateDirectory makes missing parents.
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ChartData\IgniteData"); }
        }

        public string ChartLastFourStudyDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ChartData\LastFourStudyData"); }
        }

        public string ChartRenkoParamDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ChartData\RenkoParamData"); }
        }

        public string ChartSettingDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ChartData\SettingData"); }
        }

        public string ChartToolDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ChartData\ToolData"); }
        }

        public string ClientListFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ClientList"); }
        }

        public string CustomStrategysPath
        {
            // Only the Qstudio folder is created; CustomStrategys is appended afterwards, so the
            // returned folder may not exist on disk.
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Qstudio") + @"\CustomStrategys"; }
        }

        public string DynamicOneClickFilterExcelFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\DynamicOneClickFilter\Filterexcel"); }
        }

        public string DynamicOneClickFilterFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\DynamicOneClickFilter"); }
        }

        public string ExportToExcelFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ExportToExcel"); }
        }

        public string FOTurnOverFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\FOTurnOver"); }
        }

        public string GetStrategyMasterFolderPath(string loginId)
        {
            // Per-login folder under the program folder rather than the user defined folder. A
            // null loginId joins as an empty string in concatenation, which leaves two separators
            // in a row before StrategyListMaster.
            return CreateFolder(FolderPath.ApplicationFolder + @"\UserData\" + loginId + @"\StrategyListMaster");
        }

        public string GraphTemplateFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\GraphTemplate"); }
        }

        public string DataListingFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\DataListing"); }
        }

        public string GraphTemplateDailyChartFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\GraphTemplate\DailyChart"); }
        }

        public string GraphTemplateIntradayChartFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\GraphTemplate\IntradayChart"); }
        }

        public string GreeksSettingsFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\GreeksSettings"); }
        }

        public string HeatMapFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\HeatMap"); }
        }

        public string IchimokuStudyFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\IchimokuStudy"); }
        }

        public string IgnitePlanUserDefinedFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\IgnitePlan"); }
        }

        /// <summary>
        /// Target of the per-user branch of CopyLayoutFolder, which merges the user's own layout
        /// folder straight into this one and then deletes every entry with Default in its name.
        /// </summary>
        public string LayoutUserDefinedFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Layout"); }
        }

        public string MFDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\MFData"); }
        }

        public string MFScripListFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\MFScripList"); }
        }

        public string OneClickFilterFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\OneClickFilter"); }
        }

        public string OrderSettingsFolderPath
        {
            get
            {
                // Only the parent folder is created. The returned value is a file path made of
                // Constants.orderSettingfileName, Constants.USER_ID and .xml; the file itself is
                // neither checked nor created, and ArrangeUserDefinedFolders copies a file of this
                // name here.
                CreateFolder(FolderPath.PelralixUserDefinedFolder);
                return FolderPath.PelralixUserDefinedFolder + @"\" + Constants.orderSettingfileName + Constants.USER_ID + ".xml";
            }
        }

        public string PEBandStudyFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\PEBand"); }
        }

        public string PortfolioScripsFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ScriptPortfolio"); }
        }

        public string PriceAlertCSVFolderPath
        {
            get
            {
                // Only the parent is created; the PriceAlertCSV folder is returned without being
                // created.
                CreateFolder(FolderPath.PelralixUserDefinedFolder);
                return FolderPath.PelralixUserDefinedFolder + @"\PriceAlertCSV";
            }
        }

        public string RelativeDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\RelativeData"); }
        }

        public string ReportsFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Reports"); }
        }

        public string ReportLayFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Reportlay"); }
        }

        public string ReportsLayoutFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\ReportsLayout"); }
        }

        /// <summary>
        /// User-specific research folder. ArrangeUserDefinedFolders copies both spellings of the
        /// old research folder into a folder under the user defined root, which this getter also
        /// resolves to on a case insensitive file system.
        /// </summary>
        public string ResearchDataUserSpecificFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Researchdata"); }
        }

        public string ScannerFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Scanner"); }
        }

        public string ScripListFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Scriplist"); }
        }

        public string ScripListLayoutFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Scriplist\Layout"); }
        }

        public string SettingsFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Settings"); }
        }

        public string SheruAmiStgyMasterFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\SheruAmiStgyMaster"); }
        }

        public string SmartSearchUserDefinedFolderPath
        {
            // Unlike the other getters, the value passed to CreateFolder already ends with a
            // separator, so this path comes back with a trailing backslash.
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\" + TTModules.SmartSearch.ToString() + @"\"); }
        }

        public string SnapToExcelUserDefinedPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\SnapToExcel"); }
        }

        public string StgyMasterFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\StgyMaster"); }
        }

        public string StockViewsUserDefinedFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Stockview"); }
        }

        public string SubscriptionFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\Subscription"); }
        }

        public string TopBarSettingFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\TopBarSettings"); }
        }

        public string TradeCalculatorFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\TradeCalculator"); }
        }

        public string RecentlyViewedDataFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\RecentlyViewedData"); }
        }

        public string WIReportsFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\WIReports"); }
        }

        /// <summary>
        /// XLTOption and TradeHunter resolve under Constants.AllUsersPath, unlike the user defined
        /// folders listed around them.
        /// </summary>
        public string XltOptionFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\XLTOption"); }
        }

        public string TradeHunterFolderPath
        {
            get { return CreateFolder(Constants.AllUsersPath + @"\TradeHunter"); }
        }

        public string NPSFolderPath
        {
            // Returns the user defined root folder itself, created if missing, with no sub folder
            // added.
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder); }
        }

        public string OptionChainFolderPath
        {
            get { return CreateFolder(FolderPath.PelralixUserDefinedFolder + @"\OptionChain"); }
        }

        public string OtaDownloadFileListFolderPath
        {
            // Builds the OTA folder with Path.Combine, which inserts the separator between the two
            // parts.
            get { return CreateFolder(Path.Combine(FolderPath.PelralixUserDefinedFolder, "OTA")); }
        }

        public string OtaDownloadFileListPath
        {
            // Reuses the same OTA folder, creating it if needed, and returns the path of
            // DownloadFileList.xml inside it; the file is not created or checked.
            get { return Path.Combine(CreateFolder(Path.Combine(FolderPath.PelralixUserDefinedFolder, "OTA")), "DownloadFileList.xml"); }
        }

        // Folders the screens join a file name to directly end with a separator.
        public string AdminReportPath { get { return AdminReportsFolderPath + @"\"; } }
        public string AdvanceOptionChainPath { get { return AdvanceOptionChainFolderPath + @"\"; } }
        /// <summary>
        /// Returns the Newsandevents folder under Constants.AllUsersPath, created if missing, with
        /// a trailing separator.
        /// </summary>
        public string AppDataCompletePath { get { return NewsNEventsFolderPath + @"\"; } }
        public string ApplicationDataPath { get { return CreateFolder(FolderPath.PelralixUserDefinedFolder) + @"\"; } }
        /// <summary>
        /// ScripListFolderPath creates the parent first, then BullBear is created inside it, so
        /// both exist after one read.
        /// </summary>
        public string BullBearScripListPath { get { return CreateFolder(ScripListFolderPath + @"\BullBear") + @"\"; } }
        public string ChartsFolder { get { return ChartFolderPath + @"\"; } }
        /// <summary>
        /// Same folder as the static LayoutFolder: the user layout folder with a trailing
        /// separator.
        /// </summary>
        public string clsPath { get { return LayoutUserDefinedFolderPath + @"\"; } }
        public string ExportPath { get { return ExportToExcelFolderPath + @"\"; } }
        public string LastStudyFolder { get { return ChartLastFourStudyDataFolderPath + @"\"; } }
        public string LayoutPath { get { return ReportsLayoutFolderPath + @"\"; } }
        /// <summary>
        /// localDataPath, MarketWatchLayoutsPath, DADefaultTemplatePath and StrategyWatchFolder
        /// build their strings directly and never call CreateFolder, so their folders may not exist
        /// when read.
        /// </summary>
        public string localDataPath { get { return FolderPath.PelralixUserDefinedFolder + @"\CloudMarketWatch\"; } }
        public string MarketWatchLayoutsPath { get { return FolderPath.PelralixUserDefinedFolder + @"\Layout\MarketWatch\"; } }
        /// <summary>
        /// MarketWatchLayoutsPath already ends with a separator, so DefaultTemplate is appended
        /// without adding one.
        /// </summary>
        public string DADefaultTemplatePath { get { return MarketWatchLayoutsPath + @"DefaultTemplate\"; } }
        /// <summary>
        /// Creates MFData first through MFDataFolderPath, then its MarketWatch sub folder.
        /// </summary>
        public string MFMarketWatchFolder { get { return CreateFolder(MFDataFolderPath + @"\MarketWatch") + @"\"; } }
        public string ReportPath { get { return ReportsFolderPath + @"\"; } }
        public string ResearchLayout { get { return ResearchDataUserSpecificFolderPath + @"\"; } }
        public string ScripListPath { get { return ScripListFolderPath + @"\"; } }
        public string ScripMaster { get { return ScripMasterFolderPath + @"\"; } }
        public string SettingsFolder { get { return SettingsFolderPath + @"\"; } }
        public string StrategyWatchFolder { get { return FolderPath.PelralixUserDefinedFolder + @"\StrategyWatch\"; } }
        public string ToolsFolder { get { return ChartToolDataFolderPath + @"\"; } }
        /// <summary>
        /// The user Stockview folder, created if missing, with a trailing separator; the name of
        /// the method aside, nothing is read from a file here.
        /// </summary>
        public string GetFilePath() { return StockViewsUserDefinedFolderPath + @"\"; }
        /// <summary>
        /// Creates Newsandevents under Constants.AllUsersPath and the FNA folder below it, and
        /// returns the FNA path without a separator.
        /// </summary>
        public string FNASettingslogic1() { return CreateFolder(NewsNEventsFolderPath + @"\FNA"); }
        /// <summary>
        /// The same FNA folder as FNASettingslogic1, with a trailing separator, so it creates the
        /// folder too.
        /// </summary>
        public string FNK() { return FNASettingslogic1() + @"\"; }
        /// <summary>The folder above the working folder; the chart data folders are built below it.</summary>
        public string GetParentDirectory() { return Directory.GetParent(Directory.GetCurrentDirectory()).FullName + @"\"; }
        /// <summary>
        /// String work only: a separator is appended to the given value and the disk is not
        /// touched. A null exchange yields just the separator.
        /// </summary>
        public static string GraphDirPath(string exchange) { return exchange + @"\"; }
        /// <summary>
        /// Static route, through the shared Reference instance, to the value clsPath returns.
        /// </summary>
        public static string LayoutFolder { get { return Reference.LayoutUserDefinedFolderPath + @"\"; } }

        // Pieces the screens join behind the program's folder.
        public string UserFolder { get { return @"\UserData\Pelralix\"; } }
        /// <summary>
        /// All of these pieces begin and end with a separator except LayoutsPath, which has none at
        /// the front. None of them touches the disk, and this UserFolder is a separate member from
        /// FolderPath.UserFolder, which the arrangements read.
        /// </summary>
        public string LayoutsFolder { get { return @"\UserData\Pelralix\Layout\"; } }
        public string ResearchLayoutLocationPath { get { return @"\UserData\Pelralix\Researchdata\"; } }
        public static string LayoutsPath { get { return @"Layout\"; } }
        public string ReportLayoutPath { get { return @"\ReportsLayout\"; } }

        // Files and programs.
        public string AdvanceOptionChainSettingsFile { get { return Path.Combine(AdvanceOptionChainFolderPath, "AdvanceOptionChain.dat"); } }
        /// <summary>
        /// Creates the Settings folder and returns the path of UserSettings.xml inside it. The file
        /// may be missing, and CheckIfSettingsAreAvailable can test for it.
        /// </summary>
        public string AppDataSettingsPath { get { return Path.Combine(SettingsFolderPath, "UserSettings.xml"); } }
        /// <summary>
        /// Only returns the path of CueWatch.dat in the user Stockview folder, creating that
        /// folder; no data is written here, and the same holds for the dashboard path below.
        /// </summary>
        public string SaveCueWatchData() { return Path.Combine(StockViewsUserDefinedFolderPath, "CueWatch.dat"); }
        public string SaveStockDashBoardData() { return Path.Combine(StockViewsUserDefinedFolderPath, "StockDashBoard.dat"); }
        /// <summary>
        /// Goes through Reference, so reading this static path creates the user Reports folder.
        /// </summary>
        public static string TradeJournalDataFilePath { get { return Path.Combine(Reference.ReportsFolderPath, "TradeJournal.dat"); } }
        /// <summary>
        /// These folders are created under the program folder; if creation fails, CreateFolder logs
        /// the error and the property returns an empty string.
        /// </summary>
        public string AMIBROKER_PATH { get { return CreateFolder(FolderPath.ApplicationFolder + @"\Amibroker"); } }
        public string PATH_Samples { get { return CreateFolder(FolderPath.ApplicationFolder + @"\Samples"); } }
        /// <summary>
        /// Builds the path only; whether EndOfDay.exe exists is not checked.
        /// </summary>
        public static string EndOfDayApp { get { return Path.Combine(FolderPath.ApplicationFolder, "EndOfDay.exe"); } }
        public string ApplicationPath { get { return FolderPath.ApplicationFolder; } }
        public string DataFolder { get { return CreateFolder(FolderPath.ApplicationFolder + @"\Data"); } }
        /// <summary>
        /// Fixed extensions that include the leading dot, returned without touching the disk.
        /// </summary>
        public string Template { get { return ".tpl"; } }
        public string cxgrid { get { return ".cxgrid"; } }
        /// <summary>
        /// File dialog filter in the standard form: a description, a vertical bar, then the
        /// patterns separated by semicolons.
        /// </summary>
        public const string FileTypeExcel = "Excel Files (*.xls;*.xlsx)|*.xls;*.xlsx";
        /// <summary>
        /// Returns the enum member's name, so the folder name follows the spelling of the
        /// ReportsName members.
        /// </summary>
        public static string GetFolderName(ReportsName report) { return report.ToString(); }

        /// <summary>True once the user's folders have been arranged (the marker ArrangeUserDefinedFolders writes).</summary>
        public bool AppConfigStatus { get { return File.Exists(CommonFolderNameBeta24); } }

        /// <summary>
        /// File.Exists returns false rather than throwing for a null, empty or folder path, so
        /// callers get false in all of those cases.
        /// </summary>
        public bool CheckIfSettingsAreAvailable(string settingsPath)
        {
            return File.Exists(settingsPath);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method to arrange the necessary Common folders.
        /// </summary>
        public void ArrangeCommonFolders()
        {
            try
            {
                // The marker file makes this a one-time step: once WriteToFile has created it,
                // later calls skip all the copying. If an exception reaches the catch below first,
                // no marker is written and the whole arrangement runs again on the next call.
                if (!File.Exists(CommonFolderName))
                {
                    GeneralEvents.Reference.LogText(this, "Started Arranging Common Folder");

                    //To move the Zipfile folder from Global Assembly Cache - 1.2.4 zip file
                    string GACzipFilelLocation = Path.Combine(FolderPath.ApplicationFolder, "PELRALIX.PRIDANIA.ZIPFILES");
                    string pridaNiazipFileLocation = Path.Combine(FolderPath.ApplicationFolder, "ZipFiles");
                    if (Directory.Exists(GACzipFilelLocation) && !Directory.Exists(pridaNiazipFileLocation))
                    //Move the folder from GAC to local machine for 1.2.4 Version
                    {
                        // Directory.Move throws when ZipFiles already exists, so the move is
                        // skipped in that case.
                        Directory.Move(GACzipFilelLocation, pridaNiazipFileLocation);
                    }
                    //To create Allusers Folder After Window 7...
                    if (!Directory.Exists(Constants.AllUsersPath))
                    {
                        // The copy helpers below write into this folder or its sub folders, so it
                        // is made before any of them run.
                        Directory.CreateDirectory(Constants.AllUsersPath);
                    }

                    string userFolderName;
                    // Only direct sub folders of FolderPath.UserFolder are inspected, and names
                    // that match no case are left where they are. The user defined root is skipped
                    // by an exact, case sensitive comparison of the full path strings.
                    foreach (string userFolderPath in Directory.GetDirectories(FolderPath.UserFolder))
                    {
                        // Skipping the user defined root folder.
                        if (userFolderPath != userDefinedRootFolder)
                        {
                            DirectoryInfo userFolderPath1 = new DirectoryInfo(userFolderPath);
                            string dirName = userFolderPath1.Name;
                            switch (dirName)
                            {
                                // These four folders are copied whole, sub folders included, to a
                                // folder of the same name under Constants.AllUsersPath,
                                // overwriting files of the same name. For example,
                                // UserFolder\Holidays goes to AllUsersPath\Holidays.
                                case "Holidays":
                                case "Newsandevents":
                                case "MasterData":
                                case "StockInvestor":
                                    {
                                        userFolderName = Path.Combine(Constants.AllUsersPath, userFolderPath1.Name);
                                        CopyFolder(userFolderPath, userFolderName);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderName + "\n");
                                        continue;
                                    }
                                case "Templates":
                                    {
                                        // The helper lists UserFolder\Templates itself rather than
                                        // using userFolderPath, and false selects its shared
                                        // branch. Reading TemplatesFolderPath for the log entry
                                        // also creates that folder, and the same holds for the
                                        // folder properties logged in the cases below.
                                        CopyTemplateFolders(false);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + TemplatesFolderPath + "\n");
                                        continue;
                                    }
                                case "Stockview":
                                    {
                                        CopyStockViewFiles(false);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + StockViewsCommonFolderPath + "\n");
                                        continue;
                                    }
                                case "ChartData":
                                    {
                                        CopyChartDataFiles(false);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + ChartDataCommonFolderPath + "\n");
                                        continue;
                                    }
                                case "Layout":
                                    {
                                        CopyLayoutFolder(false);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + LayoutCommonFolderPath + "\n");
                                        continue;
                                    }
                                case "StayLoginData":
                                    {
                                        CopyStayLoginDataFiles(false);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + StayLoginDataFolderPath + "\n");
                                        continue;
                                    }
                            }
                        }
                    }

                    // Copy order settings
                    string fileSource = string.Empty;
                    string fileDestination = string.Empty;
                    // Only the top level files of FolderPath.UserFolder are handled, each sent by
                    // its name prefix. TraderManager.xml goes to AllUsersPath\TraderManager,
                    // TraderManager-abc.xml is skipped because of its hyphen,
                    // Beta24TraderManager.xml goes to AllUsersPath\TraderManagerBeta24, and any
                    // other file goes straight into Constants.AllUsersPath.
                    foreach (string filePath in Directory.GetFiles(FolderPath.UserFolder, "*.*"))
                    {
                        fileSource = new FileInfo(filePath).Name;
                        // StartsWith with a single string argument is case sensitive, so a file
                        // named traderManager.xml falls through to the last branch.
                        if (fileSource.StartsWith("TraderManager"))
                        {
                            fileDestination = Path.Combine(Constants.AllUsersPath, "TraderManager");
                            if (!fileSource.Contains("-"))
                            {
                                if (!Directory.Exists(fileDestination))
                                {
                                    Directory.CreateDirectory(fileDestination);
                                }
                                CopyFile(filePath, Path.Combine(fileDestination, fileSource), true);
                                stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + filePath + " :: " + fileDestination + "\n");
                            }
                        }
                        else if (fileSource.StartsWith("Beta24TraderManager"))
                        {
                            // Names reach here only when they begin with Beta24TraderManager,
                            // which the first prefix check cannot match. Unlike the first branch,
                            // hyphenated names are copied too.
                            fileDestination = Path.Combine(Constants.AllUsersPath, "TraderManagerBeta24");
                            if (!Directory.Exists(fileDestination))
                            {
                                Directory.CreateDirectory(fileDestination);
                            }
                            CopyFile(filePath, Path.Combine(fileDestination, fileSource), true);
                            stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + filePath + " :: " + fileDestination + "\n");
                        }
                        else
                        {
                            CopyFile(filePath, Path.Combine(Constants.AllUsersPath, fileSource), true);
                        }
                    }
                    // Traderdata, with no extension, is copied from the program folder to the
                    // shared folder when present; the user arrangement copies Traderdata.dat
                    // separately.
                    string Application = Path.Combine(FolderPath.ApplicationFolder, "Traderdata");
                    if (File.Exists(Application))
                    {
                        string allusers = Path.Combine(Constants.AllUsersPath, "Traderdata");
                        CopyFile(Application, allusers, true);
                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + Application + " :: " + allusers + "\n");
                    }
                    // Written last and holding the whole log, so the marker exists only when every
                    // step above finished without an exception escaping to the catch. Failures the
                    // helpers catch and log themselves do not prevent it.
                    WriteToFile(CommonFolderName);
                    GeneralEvents.Reference.LogText(this, "Ended Arranging Common Folders");
                }
            }
            catch (Exception oException)
            {
                // Only exceptions thrown directly in this method land here, such as a missing
                // FolderPath.UserFolder when its folders are listed; the marker is then left
                // unwritten.
                GeneralEvents.Reference.LogException(this, "Exception while ArrangeCommonFolders : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        public void ArrangeUserDefinedFolders()
        {
            try
            {
                // This marker sits in PelralixUserDefinedFolder, apart from the shared marker. It
                // is checked and written separately, so the two arrangements run independently.
                if (!File.Exists(CommonFolderNameBeta24))
                {
                    GeneralEvents.Reference.LogText(this, "UserID " + Constants.USER_ID + " : Started Arranging User Defined Folder");

                    // Each direct sub folder is matched by its name. userFolderPath1 is the
                    // default destination, a folder of the same name under the user defined
                    // folder, though several cases copy elsewhere.
                    foreach (string userFolderPath in Directory.GetDirectories(FolderPath.UserFolder))
                    {
                        string dirName = new DirectoryInfo(userFolderPath).Name;
                        string userFolderPath1 = Path.Combine(FolderPath.PelralixUserDefinedFolder, dirName);

                        if (dirName != null)
                        {
                            switch (dirName)
                            {
                                case "Pelralix":
                                    {
                                        // Files are copied only for the Bronze and Silver user
                                        // types; for any other type the Pelralix folder is skipped
                                        // with no log entry.
                                        if (Constants.currentUserType == Constants.UserType.BronzeUser || Constants.currentUserType == Constants.UserType.SilverUser)
                                        {
                                            CopyUserPrefixedFiles();
                                            stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        }
                                        continue;
                                    }

                                case "ZipFiles":
                                case "Preferences":
                                case "Reports":
                                case "AdminReports":
                                case "WIReports":
                                case "TradeHunter":
                                case "RecentlyViewedData":
                                case "Newsandvideos":
                                case "ClientList":
                                case "DataListing":
                                    {
                                        // Each of these folders holds one sub folder per user id,
                                        // and CopyUserFolder copies only the current user's. For
                                        // USER_ID abc, UserFolder\Reports\abc goes to
                                        // UserFolder\Pelralix\abc\Reports.
                                        CopyUserFolder(dirName, true);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }

                                case "Templates":
                                    {
                                        // The per-user branch copies only the user's
                                        // EquityTemplates folders; the shared template files are
                                        // handled by the branch that ArrangeCommonFolders calls.
                                        CopyTemplateFolders(true);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }

                                case "DownloadData":
                                    {
                                        // Same user type rule as the Pelralix case: for other
                                        // types, DownloadData is skipped without a log entry.
                                        if (Constants.currentUserType == Constants.UserType.BronzeUser || Constants.currentUserType == Constants.UserType.SilverUser)
                                        {
                                            CopyFolder(userFolderPath, userFolderPath1);
                                            stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        }
                                        continue;
                                    }

                                case "Newsandevents":
                                case "DynamicChart":
                                case "Holidays":
                                case "IgnitePlan":
                                case "RelativeData":
                                case "GraphTemplate":
                                case "GreeksSettings":
                                case "Scriplist":
                                case "OneClickFilter":
                                case "DynamicOneClick":
                                case "PEBand":
                                case "ExportToExcel":
                                case "AlphaScreen":
                                case "CI":
                                case "BulkOrder":
                                case "ScriptPortfolio":
                                case "StrategyListMaster":
                                case "TopBarSettings":
                                case "TradeCalculator":
                                case "XLTOption":
                                case "OptionChain":
                                case "HeatMap":
                                    {
                                        // These folders are copied whole into a folder of the same
                                        // name under the user defined folder; files of the same
                                        // name are overwritten and other files already there are
                                        // kept. For example, UserFolder\HeatMap goes to
                                        // PelralixUserDefinedFolder\HeatMap.
                                        CopyFolder(userFolderPath, userFolderPath1);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }

                                case "Reportlay":
                                    {
                                        // Reportlay is copied into the ReportsLayout folder rather
                                        // than a folder named Reportlay, and reading
                                        // ReportsLayoutFolderPath creates that folder first.
                                        CopyFolder(userFolderPath, ReportsLayoutFolderPath);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "SheruAmiInput":
                                    {
                                        // SheruAmiInput is copied into the SheruAmiStgyMaster
                                        // folder, whose name differs from the source, and reading
                                        // the property creates that folder first.
                                        CopyFolder(userFolderPath, SheruAmiStgyMasterFolderPath);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "Stockview":
                                    {
                                        // true selects the per-user branch, which picks Stockview
                                        // files by the user id written in their names.
                                        CopyStockViewFiles(true);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "ResearchData":
                                case "Researchdata":
                                    {
                                        string sourcePath = string.Empty;
                                        if (dirName == "Researchdata")
                                        {
                                            sourcePath = userFolderPath.Replace("Researchdata", "ResearchData");
                                        }
                                        else
                                        {
                                            sourcePath = userFolderPath;
                                        }
                                        // The destination keeps the source folder's own spelling,
                                        // because userFolderPath1 was built from dirName.
                                        CopyFolder(sourcePath, userFolderPath1);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "Layout":
                                    {
                                        // The per-user branch copies the current user's layout
                                        // folder and then deletes every Default entry from the
                                        // user layout folder.
                                        CopyLayoutFolder(true);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "StayLoginData":
                                    {
                                        CopyStayLoginDataFiles(true);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "MFData":
                                    {
                                        // This helper takes no branch flag: it always copies into
                                        // the user defined MFData folder, and copies configuration
                                        // files only for Bronze users.
                                        CopyMFDataFiles();
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "ChartData":
                                    {
                                        // The per-user branch copies the ChartData files whose
                                        // names carry the current user id.
                                        CopyChartDataFiles(true);
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                                case "MFScripList":
                                    {
                                        // Copies the MFScripList files shared by all users, plus
                                        // the ones that begin with the current user id.
                                        CopyMFScripListFiles();
                                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + userFolderPath + " :: " + userFolderPath1 + "\n");
                                        continue;
                                    }
                            }
                        }
                    }

                    // Unlike the shared arrangement, this step copies Traderdata.dat, with its
                    // extension, into the user defined folder.
                    string applicationTraderData = Path.Combine(FolderPath.ApplicationFolder, "Traderdata.dat");
                    if (File.Exists(applicationTraderData))
                    {
                        string userTraderData = Path.Combine(FolderPath.PelralixUserDefinedFolder, "Traderdata.dat");
                        CopyFile(applicationTraderData, userTraderData, true);
                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + applicationTraderData + " :: " + userTraderData + "\n");
                    }

                    // Copy order settings
                    applicationTraderData = Path.Combine(FolderPath.ApplicationFolder, Constants.orderSettingfileName + Constants.USER_ID + ".xml");
                    if (File.Exists(applicationTraderData))
                    {
                        string orderSettingDestination = Path.Combine(FolderPath.PelralixUserDefinedFolder, Constants.orderSettingfileName + Constants.USER_ID + ".xml");
                        CopyFile(applicationTraderData, orderSettingDestination, true);
                        stringBuilderLogText.Append(Constants.ExchangeTime + " :: " + applicationTraderData + " :: " + orderSettingDestination + "\n");
                    }

                    // Written last, as in ArrangeCommonFolders, so a run cut short by an exception
                    // reaching the catch is repeated on the next call.
                    WriteToFile(CommonFolderNameBeta24);
                    GeneralEvents.Reference.LogText(this, "UserID " + Constants.USER_ID + " : Ended Arranging User Defined Folders");
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while ArrangeUserDefinedFolders : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Copies the current user's prefixed files into the user's own folder.
        /// </summary>
        private void CopyUserPrefixedFiles()
        {
            try
            {
                // Only the top level files of UserFolder\Pelralix are read. The copies are written
                // to UserFolder\Pelralix\<userId>, a sub folder of this same folder, so the copies
                // are not picked up again as sources.
                foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "Pelralix")))
                {
                    string fileName = new FileInfo(filePath).Name;
                    // The name is split at every hyphen and the first piece is kept, so
                    // abc-layout.xml gives abc. A name with no hyphen gives back the whole name,
                    // which matches only if it equals the user id.
                    string userId = fileName.Split(new char[] { '-' })[0];
                    // Both sides are lowered before comparing, so ABC-layout.xml matches USER_ID
                    // abc. The sub folder then takes its casing from the file name, for example
                    // UserFolder\Pelralix\ABC, and an existing copy is overwritten.
                    if (userId.ToLower() == Constants.USER_ID.ToLower())
                    {
                        string userFolder = Path.Combine(userDefinedRootFolder, userId);
                        if (!Directory.Exists(userFolder))
                        {
                            Directory.CreateDirectory(userFolder);
                        }
                        CopyFile(filePath, Path.Combine(userFolder, fileName), true);
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyUserPrefixedFiles : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// To Copy the Stockview files
        /// </summary>
        /// <param name="isUserDefined">True for the user defined folder, False for the all users folder</param>
        private void CopyStockViewFiles(bool isUserDefined)
        {
            try
            {
                string destinationFolder = string.Empty;
                if (isUserDefined)
                {
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "Stockview")))
                    {
                        string fileName = new FileInfo(filePath).Name;
                        destinationFolder = Path.Combine(FolderPath.PelralixUserDefinedFolder, "Stockview");
                        if (fileName.Contains('-'))
                        {
                            if (fileName.Split(new char[] { '-' })[0].ToLower() == Constants.USER_ID.ToLower())
                            {
                                if (!Directory.Exists(destinationFolder))
                                {
                                    Directory.CreateDirectory(destinationFolder);
                                }
                                CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                            }
                        }
                        else if (fileName.Contains('@'))
                        {
                            if (fileName.Split(new char[] { '@' })[1].Split(new char[] { '.' })[0].ToLower() == Constants.USER_ID.ToLower())
                            {
                                if (fileName.Split(new char[] { '@' })[0].Equals("Views"))
                                {
                                    if (!Directory.Exists(Path.Combine(new string[] { destinationFolder })))
                                    {
                                        Directory.CreateDirectory(destinationFolder);
                                    }
                                    CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "Stockview")))
                    {
                        string fileName = new FileInfo(filePath).Name;
                        destinationFolder = Path.Combine(Constants.AllUsersPath, "Stockview");
                        // Shared branch: only names with neither a hyphen nor an @ count as
                        // common, so Default.dat is copied and abc-grid.dat is left behind.
                        if (!fileName.Contains('-') && !fileName.Contains('@'))
                        {
                            if (!Directory.Exists(destinationFolder))
                            {
                                Directory.CreateDirectory(destinationFolder);
                            }
                            CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyStockViewFiles : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// To Copy a folder holding one sub folder per user
        /// </summary>
        /// <param name="folderName">Name of the folder</param>
        /// <param name="isUserDefined">True for the user defined folder, False for the all users folder</param>
        private void CopyUserFolder(string folderName, bool isUserDefined)
        {
            try
            {
                string destinationFolder = string.Empty;
                // Per-user branch: each sub folder is named by a user id, and only the one equal
                // to USER_ID, ignoring case, is copied, to UserFolder\Pelralix\<id>\<folderName>.
                // Shared branch: only the top level files go to a folder of the same name under
                // Constants.AllUsersPath, and that folder is created only if at least one file
                // exists.
                if (isUserDefined)
                {
                    foreach (string directoryPath in Directory.GetDirectories(Path.Combine(FolderPath.UserFolder, folderName)))
                    {
                        string userId = new DirectoryInfo(directoryPath).Name;
                        if (userId.ToLower() == Constants.USER_ID.ToLower())
                        {
                            destinationFolder = Path.Combine(userDefinedRootFolder, userId, folderName);
                            if (!Directory.Exists(destinationFolder))
                            {
                                Directory.CreateDirectory(destinationFolder);
                            }
                            // CopyFolder copies the contents, so Reports\abc\x.xml ends up as
                            // Pelralix\abc\Reports\x.xml.
                            CopyFolder(directoryPath, destinationFolder);
                        }
                    }
                }
                else
                {
                    destinationFolder = Path.Combine(Constants.AllUsersPath, folderName);
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, folderName)))
                    {
                        if (!Directory.Exists(destinationFolder))
                        {
                            Directory.CreateDirectory(destinationFolder);
                        }
                        CopyFile(filePath, Path.Combine(destinationFolder, new FileInfo(filePath).Name), true);
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyUserFolder : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// To Copy the StayLoginData files
        /// </summary>
        /// <param name="isUserDefined">True for the user defined folder, False for the all users folder</param>
        private void CopyStayLoginDataFiles(bool isUserDefined)
        {
            try
            {
                string destinationFolder = string.Empty;
                if (isUserDefined)
                {
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "StayLoginData")))
                    {
                        string fileName = new FileInfo(filePath).Name;
                        if (fileName.Contains("@"))
                        {
                            string userId = fileName.Split(new char[] { '@' })[1].Split(new char[] { '.' })[0];
                            if (userId.ToLower() == Constants.USER_ID.ToLower())
                            {
                                destinationFolder = Path.Combine(userDefinedRootFolder, userId, "StayLoginData");
                                if (!Directory.Exists(destinationFolder))
                                {
                                    Directory.CreateDirectory(destinationFolder);
                                }
                                CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                            }
                        }
                    }
                }
                else
                {
                    // Shared branch: names without @ are common and go to
                    // AllUsersPath\StayLoginData, while names with @ are left for the per-user
                    // branch.
                    destinationFolder = Path.Combine(Constants.AllUsersPath, "StayLoginData");
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "StayLoginData")))
                    {
                        string fileName = new FileInfo(filePath).Name;
                        if (!fileName.Contains("@"))
                        {
                            if (!Directory.Exists(destinationFolder))
                            {
                                Directory.CreateDirectory(destinationFolder);
                            }
                            CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyStayLoginDataFiles : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Copy MFData Files
        /// </summary>
        private void CopyMFDataFiles()
        {
            try
            {
                string destinationFolder = string.Empty;
                destinationFolder = Path.Combine(FolderPath.PelralixUserDefinedFolder, "MFData");
                // The *.cfg paths are set apart first, and Except removes exactly those paths from
                // the full listing, so every file ends up in one of the two lists exactly once.
                List<string> configFiles = Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "MFData"), "*.cfg").ToList<string>();
                List<string> otherFiles = Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "MFData")).Except(configFiles).ToList<string>();
                // Configuration files are copied only for BronzeUser, while the other files are
                // copied for every user type, all into PelralixUserDefinedFolder\MFData, which is
                // created on the first copy.
                if (Constants.currentUserType == Constants.UserType.BronzeUser)
                {
                    foreach (string filePath in configFiles)
                    {
                        string fileName = new FileInfo(filePath).Name;
                        if (!Directory.Exists(destinationFolder))
                        {
                            Directory.CreateDirectory(destinationFolder);
                        }
                        CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                    }
                }
                foreach (string filePath in otherFiles)
                {
                    string fileName = new FileInfo(filePath).Name;
                    if (!Directory.Exists(destinationFolder))
                    {
                        Directory.CreateDirectory(destinationFolder);
                    }
                    CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyMFDataFiles : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// To Copy the template folder
        /// </summary>
        /// <param name="isUserDefined">True for the user defined folder, False for the all users folder</param>
        private void CopyTemplateFolders(bool isUserDefined)
        {
            try
            {
                string destinationFolder = string.Empty;
                // Per-user branch: only the EquityTemplates sub folder is read, and its own sub
                // folders are named by user id. The one matching USER_ID, ignoring case, goes to
                // UserFolder\Pelralix\<id>\Templates\EquityTemplates.
                if (isUserDefined)
                {
                    foreach (string directoryPath in Directory.GetDirectories(Path.Combine(FolderPath.UserFolder, "Templates")))
                    {
                        string dirName = new DirectoryInfo(directoryPath).Name;
                        if (dirName == "EquityTemplates")
                        {
                            foreach (string userDirectoryPath in Directory.GetDirectories(Path.Combine(new string[] { directoryPath })))
                            {
                                string userId = new DirectoryInfo(userDirectoryPath).Name;
                                if (userId.ToLower() == Constants.USER_ID.ToLower())
                                {
                                    destinationFolder = Path.Combine(userDefinedRootFolder, userId, "Templates", dirName);
                                    if (!Directory.Exists(destinationFolder))
                                    {
                                        Directory.CreateDirectory(destinationFolder);
                                    }
                                    CopyFolder(userDirectoryPath, destinationFolder);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Shared branch: top level template files go to AllUsersPath\Templates, and
                    // only the IPOTemplates, MFTemplates and FOTemplates sub folders are brought
                    // across. Other sub folders, EquityTemplates among them, are left for the
                    // per-user branch.
                    destinationFolder = Path.Combine(Constants.AllUsersPath, "Templates");
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "Templates")))
                    {
                        if (!Directory.Exists(destinationFolder))
                        {
                            Directory.CreateDirectory(destinationFolder);
                        }
                        CopyFile(filePath, Path.Combine(destinationFolder, new FileInfo(filePath).Name), true);
                    }
                    foreach (string directoryPath in Directory.GetDirectories(Path.Combine(FolderPath.UserFolder, "Templates")))
                    {
                        string dirName = new DirectoryInfo(directoryPath).Name;
                        destinationFolder = Path.Combine(Constants.AllUsersPath, "Templates", dirName);
                        if (dirName == "IPOTemplates" || dirName == "MFTemplates" || dirName == "FOTemplates")
                        {
                            DirectoryInfo destinationInfo = new DirectoryInfo(destinationFolder);
                            if (!destinationInfo.Exists)
                            {
                                Directory.CreateDirectory(destinationInfo.FullName);
                            }
                            if (!Directory.Exists(destinationFolder))
                            {
                                Directory.Move(directoryPath, destinationFolder);
                            }
                            else
                            {
                                // CopyFolder copies the contents recursively and overwrites files
                                // of the same name; the source folder stays in place.
                                CopyFolder(directoryPath, destinationFolder);
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyTemplateFolders : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Copy MFScripList Files
        /// </summary>
        private void CopyMFScripListFiles()
        {
            try
            {
                string destinationFolder = Path.Combine(FolderPath.PelralixUserDefinedFolder, "MFScripList");
                foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "MFScripList")))
                {
                    string fileName = new FileInfo(filePath).Name;
                    if (fileName.Contains('@'))
                    {
                        if (!fileName.ToUpper().StartsWith(Constants.USER_ID.ToUpper() + "@"))
                        {
                            continue;
                        }
                    }
                    if (!Directory.Exists(destinationFolder))
                    {
                        Directory.CreateDirectory(destinationFolder);
                    }
                    CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while copying the user files : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// To Copy the ChartData files
        /// </summary>
        /// <param name="isUserDefined">True for the user defined folder, False for the all users folder</param>
        private void CopyChartDataFiles(bool isUserDefined)
        {
            try
            {
                string destinationFolder = string.Empty;
                if (isUserDefined)
                {
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "ChartData")))
                    {
                        string fileName = new FileInfo(filePath).Name;
                        string userId = string.Empty;
                        if (fileName.Contains('@'))
                        {
                            userId = fileName.Split(new char[] { '@' })[0];
                        }
                        else if (fileName.Contains('_'))
                        {
                            userId = fileName.Split(new char[] { '_' })[1];
                        }
                        if (!string.IsNullOrEmpty(userId))
                        {
                            if (userId.ToLower() == Constants.USER_ID.ToLower())
                            {
                                // Files that match go straight into
                                // PelralixUserDefinedFolder\ChartData, not into a per-user sub
                                // folder.
                                destinationFolder = Path.Combine(FolderPath.PelralixUserDefinedFolder, "ChartData");
                                if (!Directory.Exists(destinationFolder))
                                {
                                    Directory.CreateDirectory(destinationFolder);
                                }
                                CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                            }
                        }
                    }
                }
                else
                {
                    destinationFolder = Path.Combine(Constants.AllUsersPath, "ChartData");
                    foreach (string filePath in Directory.GetFiles(Path.Combine(FolderPath.UserFolder, "ChartData")))
                    {
                        FileInfo fileInfo = new FileInfo(filePath);
                        string fileName = fileInfo.Name;
                        string fileExtension = fileInfo.Extension;
                        // Shared branch: only .txt files without @ are copied. FileInfo.Extension
                        // keeps the leading dot and the comparison is case sensitive, so a .TXT
                        // file is not copied.
                        if (!fileName.Contains('@'))
                        {
                            if (fileExtension == ".txt")
                            {
                                if (!Directory.Exists(destinationFolder))
                                {
                                    Directory.CreateDirectory(destinationFolder);
                                }
                                CopyFile(filePath, Path.Combine(destinationFolder, fileName), true);
                            }
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while copying the user files : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// To Copy the Layout folder
        /// </summary>
        /// <param name="isUserDefined">True for the user defined folder, False for the all users folder</param>
        private void CopyLayoutFolder(bool isUserDefined)
        {
            try
            {
                string dirName = string.Empty;
                if (isUserDefined)
                {
                    foreach (string directoryPath in Directory.GetDirectories(Path.Combine(FolderPath.UserFolder, "Layout")))
                    {
                        dirName = new DirectoryInfo(directoryPath).Name;
                        // The user's own sub folder is the one whose name equals USER_ID, ignoring
                        // case. Its contents are merged straight into the user layout folder, not
                        // into a sub folder.
                        if (dirName.ToLower() == Constants.USER_ID.ToLower())
                        {
                            if (!dirName.Contains("Default"))
                            {
                                CopyFolder(directoryPath, LayoutUserDefinedFolderPath);
                            }
                        }
                    }
                    // Then every folder and file with Default in its name is deleted from the user
                    // layout folder, whether or not a user folder was copied; the shared branch
                    // puts the Default layouts in the shared layout folder.
                    foreach (string directoryPath in Directory.GetDirectories(LayoutUserDefinedFolderPath, "*Default*"))
                    {
                        // Read only flags are cleared first, since a recursive Directory.Delete
                        // fails on read only files.
                        RemoveReadOnlyAttribute(directoryPath);
                        Directory.Delete(directoryPath, true);
                    }
                    foreach (string filePath in Directory.GetFiles(LayoutUserDefinedFolderPath, "*Default*"))
                    {
                        if (new FileInfo(filePath).IsReadOnly)
                        {
                            RemoveReadOnlyAttribute(filePath);
                        }
                        File.Delete(filePath);
                    }
                }
                else
                {
                    // Shared branch: only sub folders with Default in their name are copied, each
                    // with a sibling XML file of the same name if one exists. For example,
                    // Layout\MarketDefault and Layout\MarketDefault.xml both go to the shared
                    // layout folder.
                    foreach (string directoryPath in Directory.GetDirectories(Path.Combine(FolderPath.UserFolder, "Layout"), "*Default*"))
                    {
                        dirName = new DirectoryInfo(directoryPath).Name;
                        string layoutDestination = Path.Combine(LayoutCommonFolderPath, dirName);
                        if (!Directory.Exists(layoutDestination))
                        {
                            Directory.CreateDirectory(layoutDestination);
                        }
                        CopyFolder(directoryPath, layoutDestination);
                        // The XML file sits next to the folder, so its path is the folder path
                        // with .xml added.
                        string layoutFile = directoryPath + ".xml";
                        layoutDestination = Path.Combine(LayoutCommonFolderPath, dirName + ".xml");
                        if (File.Exists(layoutFile))
                        {
                            CopyFile(layoutFile, layoutDestination, true);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyLayoutFolder : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Copies a folder with all its contents to the destination.
        /// </summary>
        private void CopyFolder(string sourcePath, string destinationPath)
        {
            try
            {
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                // Clears the read only flag on every file already in the destination tree, so the
                // overwriting copies below can replace them.
                RemoveReadOnlyAttribute(destinationPath);
                // A missing source is not treated as an error: CopyDirectory returns without
                // copying and only the empty destination remains.
                CopyDirectory(sourcePath, destinationPath);
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CopyFolder : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Copies the files and sub folders of a folder recursively.
        /// </summary>
        private void CopyDirectory(string sourcePath, string destinationPath)
        {
            try
            {
                // A missing source returns quietly, so the recursion also stops for a sub folder
                // removed during the copy.
                if (!Directory.Exists(sourcePath))
                {
                    return;
                }
                if (!Directory.Exists(destinationPath))
                {
                    Directory.CreateDirectory(destinationPath);
                }
                // Files come first, keeping their names, then each sub folder is copied to a
                // folder of the same name, for example Source\A\b.xml to Destination\A\b.xml.
                foreach (string filePath in Directory.GetFiles(sourcePath))
                {
                    CopyFile(filePath, Path.Combine(destinationPath, new FileInfo(filePath).Name), true);
                }
                // Each level of the recursion has its own try block, so a failure inside one sub
                // folder is logged there and the remaining sub folders are still copied.
                foreach (string directoryPath in Directory.GetDirectories(sourcePath))
                {
                    CopyDirectory(directoryPath, Path.Combine(destinationPath, new DirectoryInfo(directoryPath).Name));
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while copying the directory " + sourcePath + " to " + destinationPath + " : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Removes the read only attribute of a file or of all files in a folder.
        /// </summary>
        private void RemoveReadOnlyAttribute(string path)
        {
            try
            {
                // A missing path makes GetAttributes throw, and the catch below logs it.
                FileAttributes attributes = File.GetAttributes(path);
                // For a folder, the flag is cleared on every file in the whole tree and the
                // folders' own attributes are left alone; for a file, only that file changes.
                // ReadOnly plus Archive, masked with the complement of ReadOnly, leaves Archive.
                if ((attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    foreach (FileInfo fileInfo in new DirectoryInfo(path).GetFiles("*", SearchOption.AllDirectories))
                    {
                        if (fileInfo.Exists)
                        {
                            fileInfo.Attributes = fileInfo.Attributes & ~FileAttributes.ReadOnly;
                        }
                    }
                }
                else if (new FileInfo(path).IsReadOnly)
                {
                    File.SetAttributes(path, attributes & ~FileAttributes.ReadOnly);
                }
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while removing the read only attribute of " + path + " : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Copies a file, clearing the read only attribute of an existing destination.
        /// </summary>
        private void CopyFile(string sourcePath, string destinationPath, bool overwrite)
        {
            try
            {
                // File.Copy with overwrite fails on a read only destination, so the flag is
                // cleared first.
                if (File.Exists(destinationPath))
                {
                    if (new FileInfo(destinationPath).IsReadOnly)
                    {
                        RemoveReadOnlyAttribute(destinationPath);
                    }
                }
                // Failures are logged and not rethrown, so every caller goes on with its next file
                // after a failed copy.
                File.Copy(sourcePath, destinationPath, overwrite);
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while copying the file " + sourcePath + " to " + destinationPath + " : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
        }

        /// <summary>
        /// Writes the copy log into a hidden read only file.
        /// </summary>
        private void WriteToFile(string filePath)
        {
            try
            {
                // FileMode.CreateNew throws IOException when the file already exists. The existing
                // marker is therefore never overwritten, and the log for this run is lost. A
                // missing folder is created first, so the marker can be written.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                using (fsFolderPath = new FileStream(filePath, FileMode.CreateNew))
                {
                    // Encoding.UTF8.GetBytes writes no byte order mark, so the marker holds just
                    // the log text.
                    byte[] logBytes = Encoding.UTF8.GetBytes(stringBuilderLogText.ToString());
                    fsFolderPath.Write(logBytes, 0, logBytes.Length);
                }
                // Hidden and ReadOnly are added to the attributes already set, not put in their
                // place.
                File.SetAttributes(filePath, File.GetAttributes(filePath) | FileAttributes.Hidden | FileAttributes.ReadOnly);
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while WriteToFile : " + oException.Message + " StackTrace : " + oException.StackTrace);
            }
            finally
            {
                // Close on a stream the using block has already disposed has no further effect.
                if (fsFolderPath != null)
                {
                    fsFolderPath.Close();
                }
                // Cleared even when writing failed, so the next arrangement on this instance
                // starts with an empty log.
                stringBuilderLogText.Clear();
            }
        }

        /// <summary>
        /// Creates the folder when it does not exist and returns its path.
        /// </summary>
        private string CreateFolder(string folderPath)
        {
            try
            {
                // Directory.CreateDirectory also makes any missing parent folders, and the
                // existence check keeps an existing folder as it is.
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                return folderPath;
            }
            catch (Exception oException)
            {
                GeneralEvents.Reference.LogException(this, "Exception while CreateFolder : " + oException.Message + " StackTrace : " + oException.StackTrace);
                // On failure, callers receive an empty string and may join further path parts to
                // it.
                return string.Empty;
            }
        }
        #endregion
    }
}
