/*
 * Restores the main window's docked tool windows from a saved layout folder. First it splits any
 * market watch file holding more rows than the per-window limit into numbered part files. It then
 * gathers the per-kind layout file lists: market watch, MF market watch, heat map, stock scanner
 * and strategy watch. Next it walks a snapshot of dockSiteMain's tool windows, reduces each window
 * key to a kind, and per kind reopens the view, sets titles and names, or queues the window for
 * closing. Per-kind counters make the nth window of a kind consume the nth layout file. Queued
 * closes run after the walk, and the shared bShowLayoutMessage flag is shown at most once and
 * always cleared on exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.Tools;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the docked windows of a saved layout folder. sReportName is the folder path;
        /// the code appends sub-folder constants to it directly, so it is expected to end with a
        /// separator. Each tool window already in dockSiteMain is mapped to a window kind by its
        /// key prefix, then reopened, retitled or queued for closing. Windows queued for closing
        /// are closed only after the loop, so the collection being walked is not changed by those
        /// closes. newWindow only changes how the research alert window is opened.
        /// </summary>
        void LoadReportWindows(string sReportName, bool newWindow)
        {
            List<MarketWatchControl> lstMarketWatch = new List<MarketWatchControl>();
            // Stays empty unless the heat map folder exists, in which case the heat map case below
            // has nothing to reopen and does no work.
            List<string> lstHeatMapLayout = new List<string>();

            // Remains null when the market watch scrip folder is missing; every market watch
            // branch below tests for null or an exhausted count before reading it.
            string[] stMktLayout = null;
            // lstSplitHeatMapLayout gathers every part file path in the order written, across all
            // split sources. splitHeatMapFile ends up holding the last source that was split, so a
            // non-empty value is the signal that at least one split happened.
            List<string> lstSplitHeatMapLayout = new List<string>();
            string splitHeatMapFile = string.Empty;

            // Splitting runs only when this folder exists, while the files themselves are listed
            // from the StrMarketWatch sub-folder filtered by MWExtension.
            if (Directory.Exists(sReportName + Constants.sMktWatchLstScrips))
            {
                stMktLayout = Directory.GetFiles(sReportName + Constants.StrMarketWatch, Constants.MWExtension);
                foreach (string file in stMktLayout)
                {
                    // Each file has its own try, so one unreadable or malformed file is logged and
                    // the remaining files are still checked and split.
                    try
                    {
                        List<MarketWatchItem> MWItems = new List<MarketWatchItem>();
                        using (Stream readMWItemsFromFile = File.Open(file, FileMode.Open, FileAccess.Read))
                        {
                            // The shared serializer must yield a List of MarketWatchItem; any
                            // other root type makes the cast throw, and the catch below logs it
                            // and skips this file.
                            MWItems = (List<MarketWatchItem>)Constants.xmls.Deserialize(readMWItemsFromFile);
                        }

                        // A zero limit turns splitting off entirely; dividing by zero in double
                        // arithmetic would give infinity or NaN instead of a usable part count.
                        if (Constants.MAX_MW_SCRIP_ROWS != 0)
                        {
                            // Part count is the row count divided by the limit, rounded up. With a
                            // limit of 50 and 120 rows, 120 / 50 = 2.4, which rounds up to 3
                            // parts.
                            double numberOfFiles = Math.Ceiling(((double)MWItems.Count / (double)Constants.MAX_MW_SCRIP_ROWS));

                            // A file that fits in one part, or an empty file giving 0 parts, is
                            // left as it is and loads later as a single window.
                            if (numberOfFiles > 1)
                            {
                                // Recording the source here, before the parts are written, means
                                // the flag is set even if a later write in this file throws.
                                splitHeatMapFile = file;
                                int intervals = 0;
                                for (int i = 0; i < numberOfFiles; i++)
                                {
                                    List<MarketWatchItem> itemsToWrite = new List<MarketWatchItem>();
                                    // Part i starts at row i times the limit. With a limit of 50,
                                    // part 0 covers rows 0 to 49, part 1 rows 50 to 99 and part 2
                                    // rows 100 to 149.
                                    intervals = i * Constants.MAX_MW_SCRIP_ROWS;
                                    for (int j = intervals; j < Constants.MAX_MW_SCRIP_ROWS * (i + 1); j++)
                                    {
                                        // Stops the last part early once the rows run out. With
                                        // 120 rows, part 2 takes only rows 100 to 119.
                                        if (j >= MWItems.Count)
                                            break;
                                        itemsToWrite.Add(MWItems[j]);
                                    }
                                    // Part numbers are 1-based and appended after an underscore.
                                    // For a source named Watch1, the second part is the split
                                    // folder path plus Watch1_2 plus MWFileExtension.
                                    string sFileName = sReportName + Constants.sMktWatchSplitFolder + Path.GetFileNameWithoutExtension(file) + "_" + (i + 1) + Constants.MWFileExtension;
                                    // Recorded before the write, so a path is in the list even
                                    // when its write then fails.
                                    lstSplitHeatMapLayout.Add(sFileName);
                                    // FileMode.Create replaces any part file already there with
                                    // the same name, so splitting the same layout again overwrites
                                    // old parts instead of failing.
                                    using (Stream writeItemsToFile = File.Open(sFileName, FileMode.Create, FileAccess.Write))
                                    {
                                        Constants.xmls.Serialize(writeItemsToFile, itemsToWrite);
                                    }
                                }
                                // The source is deleted only after every part is written; if any
                                // write throws, control jumps to the catch and the source file
                                // stays in place.
                                File.Delete(splitHeatMapFile);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteToLogFile.GetInstance().Log(Constants.SplittingMarketWatchLayout + ex.ToString());
                    }
                }
                // Lists the folder again so the array matches the files left after deletions and
                // writes, instead of naming sources that no longer exist.
                stMktLayout = Directory.GetFiles(sReportName + Constants.StrMarketWatch, Constants.MWExtension);
            }

            string[] stMFLayout = null;
            // When this folder is missing, stMFLayout stays null and MF market watch windows open
            // without loading a layout file.
            if (Directory.Exists(sReportName + Constants.sMFMktWatchLstScrips))
            {
                stMFLayout = Directory.GetFiles(sReportName + Constants.MFMKTWATCH, Constants.MWExtension);
            }

            if (Directory.Exists(sReportName + Constants.sHtmMapLstScrips))
            {
                // Takes every file in the folder with no extension filter, so any file placed
                // there is handed to the heat map template loader.
                lstHeatMapLayout = Directory.GetFiles(sReportName + Constants.sHtmMapLstScrips).ToList();
            }

            List<string> lstStockScannerLayout = new List<string>();
            if (Directory.Exists(sReportName + Constants.sStkScannerLstScrips))
            {
                // Same as the heat map list: every file in the folder is treated as a stock
                // scanner template.
                lstStockScannerLayout = Directory.GetFiles(sReportName + Constants.sStkScannerLstScrips).ToList();
            }

            string[] stStgyMktLayout = null;
            if (Directory.Exists(sReportName + Constants.sStgyMktLstScrips))
            {
                // Strategy layouts are filtered by their own extension, StgyMWExtension, rather
                // than MWExtension.
                stStgyMktLayout = Directory.GetFiles(sReportName + Constants.STGYMKTWATCH, Constants.StgyMWExtension);
            }

            // Each counter indexes the next unused file in its array. It moves only when a file is
            // consumed, so the nth window of a kind gets the nth file in directory listing order.
            int mktLayoutCount = 0;
            int mfLayoutCount = 0;
            int stgyMktLayoutCount = 0;

            // The loop below walks a copy of the list, because some cases remove windows from
            // dockSiteMain.ToolWindows during the walk. Iterating the live collection would
            // throw on those removals.
            List<ToolWindow> toolWindows = new List<ToolWindow>();
            foreach (ToolWindow toolWindow in dockSiteMain.ToolWindows)
            {
                toolWindows.Add(toolWindow);
            }

            try
            {
                // windowsToRemove gathers windows dropped from the layout,
                // lstForPlaceOrderToRemove the P and L windows, and lstFrmCstDntScnrToRemove
                // custom market watch windows that loaded no items. All three are closed after the
                // walk, in that order.
                List<ToolWindow> windowsToRemove = new List<ToolWindow>();
                List<ToolWindow> lstForPlaceOrderToRemove = new List<ToolWindow>();
                List<ToolWindow> lstFrmCstDntScnrToRemove = new List<ToolWindow>();

                // Cleared on every load so entries from a previously loaded layout do not survive
                // into this one.
                Constants.dicReportsFromLayout.Clear();

                // This pre-pass only reads, so walking the live collection is fine here; it
                // records the two exact keys before the main walk runs.
                foreach (ToolWindow toolWindowMW in dockSiteMain.ToolWindows)
                {
                    string wndKey = toolWindowMW.GetWindowKey();
                    if (wndKey != null)
                    {
                        // Exact matches only. A key that merely starts with Ign or NGSc is not
                        // recorded here.
                        if (wndKey == "Ign" || wndKey == "NGSc")
                        {
                            // Only the first window with a given key that reports from layout adds
                            // an entry, and the value stored is always false.
                            if (!Constants.dicReportsFromLayout.ContainsKey(toolWindowMW.GetWindowKey()))
                            {
                                if (toolWindowMW.ReportFromLayout())
                                {
                                    Constants.dicReportsFromLayout[toolWindowMW.GetWindowKey()] = false;
                                }
                            }
                        }
                    }
                }

                foreach (ToolWindow toolWindow in toolWindows)
                {
                    try
                    {
                        // Every window in the snapshot gets the handler, including windows that
                        // are later closed or removed.
                        toolWindow.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);

                        // The full key is the default. Windows whose key matches none of the
                        // prefixes below reach the switch by exact key, and unknown keys fall to
                        // the default case, which closes them.
                        string strKey = toolWindow.GetWindowKey();

                        // The first matching prefix wins. If one prefix is the start of another,
                        // the one tested earlier claims the window, so reordering these tests can
                        // change the kind a window maps to.
                        if (toolWindow.GetWindowKey().StartsWith(Constants.StrMarketWatch))
                        {
                            strKey = Constants.StrMarketWatch;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.MFMKTWATCH))
                        {
                            strKey = Constants.MFMKTWATCH;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.ChartWindowPrefix))
                        {
                            strKey = Constants.CMN_TOOL_CHART;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_PRICECHART))
                        {
                            strKey = Constants.CMN_TOOL_PRICECHART;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_PL))
                        {
                            strKey = Constants.CMN_TOOL_PL;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_DOCF))
                        {
                            strKey = Constants.CMN_TOOL_DOCF;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.HeatMapWindowPrefix))
                        {
                            strKey = Constants.CMN_TOOL_HEATMAP;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CustomMarketWatch))
                        {
                            strKey = Constants.CustomMarketWatch;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.MFBrowserWindowPrefix))
                        {
                            strKey = Constants.TOOL_MF_BROWSER;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_OPTIONCHAIN))
                        {
                            strKey = Constants.CMN_TOOL_OPTIONCHAIN;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.IgnitStockScanner))
                        {
                            strKey = Constants.IgnitStockScanner;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.LegacyReportPrefix))
                        {
                            strKey = Constants.LegacyReport;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.STGYMKTWATCH))
                        {
                            strKey = Constants.STGYMKTWATCH;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_PORTFOLIOGREEKS))
                        {
                            strKey = Constants.CMN_TOOL_PORTFOLIOGREEKS;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_STGY_MONITOR))
                        {
                            strKey = Constants.CMN_TOOL_STGY_MONITOR;
                        }
                        else if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_DISCONTINUED))
                        {
                            strKey = Constants.CMN_TOOL_DISCONTINUED;
                        }

                        // This is a separate test, not part of the chain above. A window with this
                        // prefix is queued for closing whatever kind it mapped to, and it still
                        // goes through the switch.
                        if (toolWindow.GetWindowKey().StartsWith(Constants.CMN_TOOL_LMT_RSTRC_AMT))
                        {
                            windowsToRemove.Add(toolWindow);
                        }

                        // Drops the last backslash and keeps the final path segment. For a path
                        // ending in Layouts\Day1\ the name is Day1. With no backslash at all,
                        // Remove(-1, 1) throws, and the per-window catch logs it and skips this
                        // window.
                        string layoutName = Path.GetFileName(sReportName.Remove(sReportName.LastIndexOf('\\'), 1));

                        switch (strKey)
                        {
                            case Constants.CMN_TOOL_HEATMAP:
                                try
                                {
                                    // Runs once for every window that maps to the heat map kind,
                                    // and each run opens a view for every heat map file found.
                                    foreach (string heatMapFile in lstHeatMapLayout)
                                    {
                                        HeatMapTemplate heatMapTemplate = new HeatMapTemplate();
                                        heatMapTemplate = heatMapTemplate.Load(heatMapFile);
                                        // The view is opened under the key stored in the template,
                                        // not the key of the window being walked.
                                        OpenHeatMap(heatMapTemplate.windowKey, heatMapTemplate.GenerateLayout(), heatMapTemplate.lstSerMKT, heatMapTemplate.gridLength, heatMapTemplate);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    WriteToLogFile.GetInstance().Log(Constants.LoadHeatMapLayoutsError + ex.ToString());
                                }
                                break;

                            case Constants.CMN_TOOL_DOCF:
                                try
                                {
                                    bool docfFolderExists;
                                    // Picks which folder to test based on whether the path ends in
                                    // a backslash; the file list below is always read from
                                    // sDocfLstScrips.
                                    if (sReportName.Substring(sReportName.Length - 1) == Constants.BackSlash)
                                    {
                                        docfFolderExists = Directory.Exists(sReportName + Constants.sDocfFolder);
                                    }
                                    else
                                    {
                                        docfFolderExists = Directory.Exists(sReportName + Constants.sDocfLstScrips);
                                    }

                                    if (docfFolderExists)
                                    {
                                        // GetFiles returns full paths, which the GUID match below
                                        // cuts down to bare file names.
                                        List<string> lstDocfLayout = Directory.GetFiles(sReportName + Constants.sDocfLstScrips).ToList();
                                        if (lstDocfLayout.Count > 0)
                                        {
                                            // Only the first listed path has DocfPathToReplace
                                            // replaced by a backslash; the other paths are used
                                            // exactly as listed.
                                            lstDocfLayout[0] = lstDocfLayout[0].Replace(Constants.DocfPathToReplace, Constants.BackSlash);
                                            foreach (string docfFile in lstDocfLayout)
                                            {
                                                // The text after the last backslash, up to the first
                                                // dot. For a path ending in a GUID followed by .xml,
                                                // docfId is the bare GUID text.
                                                string docfId = docfFile.Substring(docfFile.LastIndexOf(Constants.BackSlash) + 1).Split(new char[] { '.' })[0];
                                                Guid windowGuid = toolWindow.GetWindowGuid();
                                                // The window's GUID decides which saved template
                                                // belongs to it, so any number of DOCF windows can
                                                // each pick their own file out of one folder.
                                                if (windowGuid.ToString() == docfId)
                                                {
                                                    DOCFTemplate docfTemplateObj = new DOCFTemplate();
                                                    docfTemplateObj = docfTemplateObj.Load(docfFile);
                                                    // The title uses the whole file name, extension
                                                    // included.
                                                    toolWindow.Title = Constants.DocfTitlePrefix + docfFile.Substring(docfFile.LastIndexOf(Constants.BackSlash) + 1);
                                                    string sourceFile = docfTemplateObj.FileName.Substring(docfTemplateObj.FileName.LastIndexOf(Constants.BackSlash) + 1);
                                                    // Builds the path to the local copy: the application
                                                    // base directory, then the layout folder, the source
                                                    // file name and the layout extension.
                                                    string sourcePath = string.Concat(AppDomain.CurrentDomain.BaseDirectory.ToString(), Constants.DocfLayoutFolder, sourceFile, Constants.DocfLayoutExtension);
                                                    // Without filter settings the view is opened from
                                                    // the local copy under the base directory, and only
                                                    // if that copy exists; with filter settings it is
                                                    // opened from the template's stored FileName.
                                                    if (docfTemplateObj.FilterSettings == null)
                                                    {
                                                        if (!File.Exists(sourcePath))
                                                        {
                                                            // This break ends the file loop, not the switch. The
                                                            // window is left open with its new title but no view
                                                            // is opened for it.
                                                            break;
                                                        }
                                                        OpenAdvancedMarketSummary(toolWindow.GetWindowKey(), docfTemplateObj.SourceName, layoutName, false, sourcePath, docfTemplateObj.LayoutSettings, docfTemplateObj.FilterSettings);
                                                        break;
                                                    }
                                                    OpenAdvancedMarketSummary(toolWindow.GetWindowKey(), docfTemplateObj.SourceName, layoutName, false, docfTemplateObj.FileName, docfTemplateObj.LayoutSettings, docfTemplateObj.FilterSettings);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    WriteToLogFile.GetInstance().Log(Constants.ErrorWhileLoadingDOCF + e.ToString());
                                }
                                break;

                            case Constants.CMN_TOOL_ADV_MKT_SUMMARY:
                                // Opens with an empty layout string and no layout name, path or
                                // filter, so nothing saved is applied to this window.
                                OpenAdvancedMarketSummary(toolWindow.GetWindowKey(), Constants.AdvMarketSummaryTitle, null, false, null, "", null);
                                break;

                            case Constants.StrNetPosition:
                                toolWindow.Title = Constants.NetPositionTitle;
                                OpenNetPosition(toolWindow.GetWindowKey(), layoutName, false);
                                break;

                            case Constants.StrLimitUtilization:
                                {
                                    // A null user type, or one that is neither dealer nor client,
                                    // keeps the saved title but still opens the window.
                                    string userType = UserInfo.GetInstance().UserType;
                                    if (userType != null)
                                    {
                                        if (userType == Constants.UserTypeDealer)
                                        {
                                            toolWindow.Title = Constants.DealerLimitTitle;
                                        }
                                        else if (userType == Constants.UserTypeClient)
                                        {
                                            toolWindow.Title = Constants.ClientLimitTitle;
                                        }
                                    }
                                    OpenLimitUtilization(toolWindow.GetWindowKey());
                                    break;
                                }

                            case Constants.IgnitScanner:
                                {
                                    toolWindow.Title = Constants.IgniteScannerTitle;
                                    // Creates the host window when it is missing, so reading
                                    // IgniteMain on the next line does not dereference null.
                                    if (ControlManager.Instance.IgniteWindow == null)
                                    {
                                        ControlManager.Instance.CreateIgniteWindow();
                                    }
                                    IGNITEMain igniteMain = ControlManager.Instance.IgniteWindow.IgniteMain;
                                    // Opens under the fixed IgnitScanner key rather than this
                                    // window's key.
                                    OpenIgniteScanner(Constants.IgnitScanner, false, false, layoutName, false);
                                    break;
                                }

                            case Constants.CMN_TOOL_PRICEALERT:
                                toolWindow.Title = Constants.PriceAlertTitle;
                                OpenPriceAlert(toolWindow.GetWindowKey(), null, false, false);
                                // If PriceAlertWindow is null at this point, the call throws and
                                // the per-window catch logs the error.
                                ControlManager.Instance.PriceAlertWindow.Refresh();
                                break;

                            case Constants.CMN_TOOL_TRADEBOOK:
                                toolWindow.Title = Constants.TradeBookTitle;
                                OpenTradeBook(toolWindow.GetWindowKey(), layoutName, false);
                                break;

                            case Constants.CMN_TOOL_ORDER_ENTRY_REPORT:
                                toolWindow.Title = Constants.OrderEntryReportTitle;
                                OpenOrderEntryReport(toolWindow.GetWindowKey(), false, false, layoutName, false);
                                break;

                            case Constants.CMN_TOOL_FUND:
                                toolWindow.Title = Constants.FundViewTitle;
                                OpenFundView(toolWindow.GetWindowKey(), layoutName);
                                break;

                            case "Ign":
                                // Acts only when the window reports from layout and the new-report
                                // mode is on. The window is then removed from the dock site
                                // whether or not the report was allowed.
                                if (toolWindow.ReportFromLayout() && Constants.IsNewReport)
                                {
                                    if (IsReportAllowed(false, strKey))
                                    {
                                        ShowReport(ReportsName.Ignite);
                                    }
                                    // Removing from the live collection is safe here because the
                                    // walk runs over the snapshot.
                                    dockSiteMain.ToolWindows.Remove(toolWindow);
                                }
                                break;

                            case Constants.CustDntScanner:
                                // In C#, continue inside a switch in a loop moves on to the next
                                // window, so the suffix checks after the switch are skipped for
                                // this one.
                                if (!toolWindow.ReportFromLayout())
                                {
                                    continue;
                                }
                                toolWindow.Title = Constants.CustDntScannerTitle;
                                // Sets a flag held on Constants, so it stays set after this method
                                // returns.
                                Constants.IsFrmCustDnt = true;
                                break;

                            case Constants.CMN_TOOL_NEWSEVENTS:
                                toolWindow.Title = Constants.CMN_TOOL_NEWSEVENTS;
                                OpenNewsEvents(toolWindow.GetWindowKey());
                                break;

                            case "NGSc":
                                if (!toolWindow.ReportFromLayout())
                                {
                                    continue;
                                }
                                toolWindow.Title = "NGSc";
                                Constants.IsFrmCustDnt = true;
                                break;

                            case Constants.CMN_TOOL_PL:
                                // Queued for closing only when the PLReport module is present and
                                // true. Without that access, the window is kept as loaded.
                                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.PLReport) && UserInfo.DicModule[Constants.eAccessModule.PLReport])
                                {
                                    lstForPlaceOrderToRemove.Add(toolWindow);
                                }
                                break;

                            case Constants.CMN_TOOL_ANNOUNCEMENT:
                                // A case with only a break keeps the window as docked; without the
                                // case, the default branch would close it.
                                break;

                            case Constants.CMN_TOOL_PRICECHART:
                                {
                                    // The key is split on underscores, and its third and fourth
                                    // parts are passed to OpenChart. A key with fewer than four
                                    // parts throws here, and the per-window catch logs it.
                                    string[] keyParts = toolWindow.GetWindowKey().Split(new char[] { '_' });
                                    ControlManager.Instance.OpenChart(keyParts[2], keyParts[3], toolWindow.GetWindowKey(), true, Constants.TTModules.Chart);
                                    break;
                                }

                            case Constants.CMN_TOOL_STATUS:
                                break;

                            case Constants.StrMarketWatch:
                            case Constants.CustomMarketWatch:
                                {
                                    // The focus handler is attached before the guard below, so
                                    // market watch windows beyond the available files still get
                                    // it.
                                    toolWindow.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                                    // When there are no files left, the window stays docked with
                                    // no view opened and no title change.
                                    if (stMktLayout == null || stMktLayout.Length <= mktLayoutCount)
                                    {
                                        break;
                                    }

                                    // Picks the first file whose name ends with the window's saved
                                    // title, not the file at mktLayoutCount. Two files ending in
                                    // the same text both match the first one listed.
                                    string mktLayoutFile = stMktLayout.FirstOrDefault(file => Path.GetFileNameWithoutExtension(file).EndsWith(toolWindow.Title));
                                    string mwName = Path.GetFileNameWithoutExtension(mktLayoutFile);
                                    // The display name is the last #-separated segment of the file
                                    // name: A#B#Nifty gives Nifty, and a name with no # is used
                                    // whole.
                                    string[] mwNameParts = mwName.Split(new char[] { '#' });

                                    // The file name prefix, not the window key, decides between
                                    // the plain and the custom market watch paths.
                                    if (mwName.StartsWith(Constants.StrMarketWatch))
                                    {
                                        // With no split in this load, the window simply reopens
                                        // from its single matched file.
                                        if (string.IsNullOrEmpty(splitHeatMapFile))
                                        {
                                            mwName = mwNameParts[mwNameParts.Count() - 1];
                                            // Window names use a running index shared with other
                                            // code through MarketWatchIndex, so names stay unique
                                            // across windows opened in this load.
                                            toolWindow.Name = Constants.MWWindowNamePrefix + MarketWatchIndex.ToString();
                                            MarketWatchIndex++;
                                            MarketWatchControl marketWatchControl = OpenMarketWatch(toolWindow.GetWindowKey(), mwName, true, true, null, layoutName, false, false, false);
                                            if (stMktLayout != null && stMktLayout.Length != 0 && mktLayoutCount < stMktLayout.Length)
                                            {
                                                // Loads the matched file and advances the counter,
                                                // so the guard above sees one less file for the next
                                                // window.
                                                marketWatchControl.LoadLayout(mktLayoutFile, true, false);
                                                mktLayoutCount++;
                                                marketWatchControl.IsColumnChanged = false;
                                                marketWatchControl.IsScripAdded = false;
                                                marketWatchControl.IsLayoutLoaded = true;
                                            }
                                            toolWindow.Title = mwName;
                                            toolWindow.TabText = mwName;
                                            break;
                                        }

                                        // After any split, every part file from every split source
                                        // reopens as its own window. The first part reuses this
                                        // window and the rest get new names. Each one loads its
                                        // own part file, and the counter moves for each one.
                                        // The layout is then saved under a prefixed name, so the
                                        // split arrangement persists.
                                        int splitCount = 0;
                                        foreach (string splitFile in lstSplitHeatMapLayout)
                                        {
                                            // Each part is titled by its own file name: a part
                                            // saved as Watch#Nifty_2 opens as Nifty_2.
                                            mwName = Path.GetFileNameWithoutExtension(splitFile);
                                            mwNameParts = mwName.Split(new char[] { '#' });
                                            mwName = mwNameParts[mwNameParts.Count() - 1];
                                            string windowName = string.Empty;
                                            if (splitCount == 0)
                                            {
                                                toolWindow.Name = Constants.MWWindowNamePrefix + MarketWatchIndex.ToString();
                                                windowName = toolWindow.Name;
                                                toolWindow.Title = mwName;
                                                toolWindow.TabText = mwName;
                                            }
                                            else
                                            {
                                                // Later parts get a fresh index-based name, and
                                                // OpenMarketWatch below creates a window for them
                                                // under that name.
                                                windowName = Constants.MWWindowNamePrefix + MarketWatchIndex.ToString();
                                            }
                                            splitCount++;
                                            MarketWatchIndex++;
                                            // windowName doubles as the window key passed to
                                            // OpenMarketWatch.
                                            MarketWatchControl splitControl = OpenMarketWatch(windowName, mwName, true, true, null, layoutName, false, false, false);
                                            if (stMktLayout != null && stMktLayout.Length != 0 && mktLayoutCount < stMktLayout.Length)
                                            {
                                                // Loads the part file itself, not the matched source
                                                // file, which was deleted during splitting.
                                                splitControl.LoadLayout(splitFile, true, false);
                                                mktLayoutCount++;
                                                splitControl.IsColumnChanged = false;
                                                splitControl.IsScripAdded = false;
                                                splitControl.IsLayoutLoaded = true;
                                            }
                                            ((ToolWindow)splitControl.Parent).TabText = mwName;
                                            ((ToolWindow)splitControl.Parent).Title = mwName;
                                        }
                                        // Neither lstSplitHeatMapLayout nor splitHeatMapFile is
                                        // cleared here, so a later market watch window in the same
                                        // walk takes this branch again.
                                        SaveCurrentLayout(Constants.SplitLayoutPrefix + sReportName, null);
                                        break;
                                    }

                                    // A file name with neither prefix leaves the window as it is,
                                    // apart from the focus handler.
                                    if (!mwName.StartsWith(Constants.CustomMarketWatch))
                                    {
                                        break;
                                    }

                                    mwName = mwNameParts[mwNameParts.Count() - 1];
                                    // Custom windows use their own counter, CMarketWatchIndex,
                                    // separate from the plain market watch index.
                                    toolWindow.Name = Constants.CustomMWNamePrefix + CMarketWatchIndex.ToString();
                                    CMarketWatchIndex++;
                                    MarketWatchControl customControl = OpenMarketWatch(toolWindow.GetWindowKey(), mwName, true, true, null, layoutName, false, false, false);
                                    // The view is already open at this point, so with no file left
                                    // the window stays open but shows nothing saved.
                                    if (stMktLayout == null || stMktLayout.Length == 0 || mktLayoutCount >= stMktLayout.Length)
                                    {
                                        break;
                                    }
                                    // Loads by display name rather than by file path, unlike the
                                    // plain market watch path.
                                    customControl.LoadLayoutByName(mwName, false);
                                    // A custom watch with no items is queued for closing, but only
                                    // if its window is still docked and its key is registered in
                                    // the market watch host's collection.
                                    if (customControl.marketWatchItems.Count == 0)
                                    {
                                        // Looks the window up again in the live collection,
                                        // because an earlier case may already have removed it.
                                        ToolWindow existingWindow = dockSiteMain.ToolWindows.FirstOrDefault(window => window.GetWindowKey() == toolWindow.GetWindowKey());
                                        if (existingWindow != null)
                                        {
                                            if (ControlManager.Instance.MarketWatchHost.DicMarketWatchCollection.ContainsKey(toolWindow.GetWindowKey()))
                                            {
                                                lstFrmCstDntScnrToRemove.Add(existingWindow);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        customControl.isLoaded = true;
                                        toolWindow.Title = Constants.CustomMWTitlePrefix + mwName;
                                        toolWindow.TabText = Constants.CustomMWTitlePrefix + mwName;
                                        // Loaded custom watches cannot be closed by the user.
                                        toolWindow.CanClose = false;
                                        customControl.IsColumnChanged = false;
                                        customControl.IsScripAdded = false;
                                        customControl.IsLayoutLoaded = true;
                                    }
                                    // The counter moves even when the load gave no items, so an
                                    // empty watch still uses up one file.
                                    mktLayoutCount++;
                                    break;
                                }

                            case Constants.CMN_TOOL_MSGBOARD:
                                break;

                            case Constants.CMN_TOOL_ALERT_TO_TRADE:
                                toolWindow.Title = Constants.AlertToTradeTitle;
                                OpenAlertToTrade(toolWindow.GetWindowKey());
                                break;

                            case Constants.CMN_TOOL_ADMIN_REPORT:
                                toolWindow.Title = Constants.AdminReportTitle;
                                OpenAdminReport(toolWindow.GetWindowKey());
                                break;

                            case Constants.MFMKTWATCH:
                                {
                                    toolWindow.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                                    // The title comes from the nth MF layout file name when one is
                                    // left; otherwise the saved title stays.
                                    if (stMFLayout != null && stMFLayout.Length != 0 && mfLayoutCount < stMFLayout.Length)
                                    {
                                        string mfTitle = Path.GetFileNameWithoutExtension(stMFLayout[mfLayoutCount]);
                                        toolWindow.Title = mfTitle;
                                    }
                                    toolWindow.Name = Constants.MFMWNamePrefix + MFMarketWatchIndex.ToString();
                                    MFMarketWatchIndex++;
                                    // The window's additional value is passed through as the
                                    // second argument to OpenMFMarketWatch.
                                    MFMarketWatchControl mfMarketWatchControl = OpenMFMarketWatch(toolWindow.GetWindowKey(), toolWindow.GetAdditionalValue(), false);
                                    if (stMFLayout != null && stMFLayout.Length != 0 && mfLayoutCount < stMFLayout.Length)
                                    {
                                        mfMarketWatchControl.LoadLayout(stMFLayout[mfLayoutCount]);
                                        mfLayoutCount++;
                                    }
                                    // Resets the index to the number of files loaded so far. After
                                    // the first MF window loads a file, the next one is named with
                                    // index 1.
                                    MFMarketWatchIndex = mfLayoutCount;
                                    break;
                                }

                            case Constants.CMN_TOOL_INDICES:
                                // These ticker and index windows are kept and only focused, with
                                // no reload.
                                toolWindow.Focus();
                                break;

                            case Constants.CMN_TOOL_EXCHANGE_INDICES:
                                toolWindow.Focus();
                                break;

                            case Constants.CMN_TOOL_MARKET_TICKER:
                                toolWindow.Focus();
                                break;

                            case Constants.CMN_TOOL_BULKORDER:
                                toolWindow.Title = Constants.BulkOrderTitle;
                                OpenBulkOrder(toolWindow.GetWindowKey(), layoutName, false);
                                break;

                            case Constants.CMN_TOOL_ORDERREPORT:
                                // Stores this window as the order window before the report is
                                // shown, so ShowOrderReport runs with the field already set.
                                ToolWndOrder = toolWindow;
                                ShowOrderReport(Constants.CMN_TOOL_ORDERREPORT, false);
                                try
                                {
                                    // Publishing the layout name is kept in its own try, so a
                                    // failure is logged and the case still ends normally.
                                    UAT.UATOrder_Open oOrder = new UAT.UATOrder_Open();
                                    oOrder.LayoutName = layoutName;
                                    UATInfo.PublishOrderLayout(oOrder);
                                }
                                catch (Exception ex)
                                {
                                    WriteToLogFile.GetInstance().LogError(Constants.OrderLayoutLoadError, ex);
                                }
                                break;

                            case Constants.CMN_TOOL_SPAN_CALCULATION:
                                toolWindow.Title = Constants.SpanCalculatorTitle;
                                OpenSpanCalculator(toolWindow.GetWindowKey(), layoutName, false);
                                break;

                            case Constants.CMN_TOOL_OPTION_CALCULATION:
                                toolWindow.Title = Constants.OptionCalculatorTitle;
                                OpenOptionCalculator(Constants.CMN_TOOL_OPTION_CALCULATION);
                                break;

                            case Constants.CMN_TOOL_RELATIVE_STRENGTH:
                                toolWindow.Title = Constants.RelativeStrengthTitle;
                                OpenRelativeStrength(toolWindow.GetWindowKey(), layoutName, false);
                                break;

                            case Constants.CMN_TOOL_MARKET_SUMMARY:
                                OpenAdvancedMarketSummary(toolWindow.GetWindowKey(), Constants.MarketSummaryTitle, null, false, null, "", null);
                                break;

                            case Constants.CMN_TOOL_DOWNLOADER:
                                toolWindow.Title = Constants.DownloaderTitle;
                                OpenDownloader(toolWindow.GetWindowKey());
                                break;

                            case Constants.CMN_TOOL_SHERUAMIBROKER:
                                toolWindow.Title = Constants.CMN_TOOL_SHERUAMIBROKER;
                                OpenAmibroker(toolWindow.GetWindowKey());
                                break;

                            case Constants.CMN_TOOL_MF_ORDERREPORT:
                                toolWindow.Title = Constants.MFOrderReportTitle;
                                OpenMFOrderReport(toolWindow.GetWindowKey(), layoutName, false);
                                break;

                            case Constants.CMN_TOOL_CHART:
                                break;

                            case Constants.CMN_TOOL_DYNAMIC_REPORT_RUN:
                                // If toolWndDynamicRepRun is null at this point, Focus throws and
                                // the per-window catch logs it; the loading panel has already been
                                // made visible by then.
                                reportLoadingPanel.Visibility = Visibility.Visible;
                                toolWndDynamicRepRun.Focus();
                                break;

                            case Constants.CMN_TOOL_DYNAMIC_REPORT:
                                // For advisors, the existing dynamic report control is moved into
                                // this window. Its old parent's Content is cleared first, because
                                // a WPF element can be the content of only one parent at a time.
                                // All other users have the window closed.
                                if (UserInfo.GetRamAccessLevel() == Constants.User.Advisor)
                                {
                                    ((ToolWindow)oDynamicRptControl.Parent).Content = null;
                                    toolWndDynamicRepRun = toolWindow;
                                    toolWndDynamicRepRun.Title = Constants.DynamicReportTitle;
                                    toolWndDynamicRepRun.Name = Constants.CMN_TOOL_DYNAMIC_REPORT;
                                    toolWndDynamicRepRun.Description = Constants.CMN_TOOL_DYNAMIC_REPORT;
                                    toolWndDynamicRepRun.CanAttach = false;
                                    toolWndDynamicRepRun.CanAutoHide = false;
                                    toolWndDynamicRepRun.CanBecomeDocument = false;
                                    toolWndDynamicRepRun.CanClose = false;
                                    toolWndDynamicRepRun.CanDockBottom = true;
                                    toolWndDynamicRepRun.CanDockLeft = true;
                                    toolWndDynamicRepRun.CanDockRight = false;
                                    toolWndDynamicRepRun.CanDockTop = false;
                                    toolWndDynamicRepRun.CanDrag = true;
                                    toolWndDynamicRepRun.CanRaft = true;
                                    toolWndDynamicRepRun.Content = oDynamicRptControl;
                                    toolWndDynamicRepRun.Activate();
                                    // Collapsing the panel here feeds the check after the loop,
                                    // which shows the dynamic report only when the panel is
                                    // collapsed.
                                    reportLoadingPanel.Visibility = Visibility.Collapsed;
                                    break;
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_RESEARCH_WATCH:
                                toolWindow.Title = Constants.ResearchWatchTitle;
                                OpenResearchWatch(toolWindow.GetWindowKey(), layoutName);
                                // Each research-style view loads its own layout from the full
                                // folder path, not from layoutName.
                                ControlManager.Instance.UCResearchWatch.LoadLayout(sReportName);
                                break;

                            case Constants.CMN_TOOL_STRATEGY_WATCH:
                                toolWindow.Title = Constants.StrategyWatchTitle;
                                OpenStrategyWatch(toolWindow.GetWindowKey(), layoutName);
                                ControlManager.Instance.UCStrategyWat.LoadLayout(sReportName);
                                break;

                            case Constants.CMN_TOOL_COMMODITY_WATCH:
                                toolWindow.Title = Constants.CommodityWatchTitle;
                                OpenCommodityWatch(toolWindow.GetWindowKey(), layoutName);
                                ControlManager.Instance.UCCommWat.LoadLayout(sReportName);
                                break;

                            case Constants.CMN_TOOL_CURR_TECH_WATCH_OLD:
                            // Old and current keys open the same view, and the title is set to the
                            // current key.
                            case Constants.CMN_TOOL_CURR_TECH_WATCH:
                                toolWindow.Title = Constants.CMN_TOOL_CURR_TECH_WATCH;
                                OpenCurrencyTechnicalWatch(toolWindow.GetWindowKey(), layoutName);
                                ControlManager.Instance.UCCurrTechWatch.LoadLayout(sReportName);
                                break;

                            case Constants.CMN_TOOL_CURR_FUND_WATCH_OLD:
                            case Constants.CMN_TOOL_CURR_FUND_WATCH:
                                toolWindow.Title = Constants.CMN_TOOL_CURR_FUND_WATCH;
                                OpenCurrencyFundamentalWatch(toolWindow.GetWindowKey(), layoutName);
                                ControlManager.Instance.UCCurrFundWatch.LoadLayout(sReportName);
                                break;

                            case Constants.CMN_TOOL_RESEARCH:
                                toolWindow.Title = Constants.ResearchTitle;
                                OpenResearch(toolWindow.GetWindowKey(), layoutName);
                                break;

                            case Constants.CMN_TOOL_RESEARCH_REPORTS:
                                toolWindow.Title = Constants.ResearchReportsTitle;
                                OpenResearchReports(toolWindow.GetWindowKey(), layoutName);
                                break;

                            case Constants.CMN_TOOL_STOCK_IDEAS:
                                // Switches the ribbon to the research tab before the view opens.
                                SelectResearchRibbon();
                                OpenResearchView(toolWindow.GetWindowKey(), layoutName, ResearchTab, Constants.ResearchType.StockIdeas);
                                ControlManager.Instance.UCStockIdeas.LoadLayout(sReportName);
                                break;

                            case Constants.CMN_TOOL_INVESTMENT_IDEAS:
                                // The view opens only when the window reports from layout and the
                                // module flag is true; otherwise the window is queued for closing.
                                if (toolWindow.ReportFromLayout())
                                {
                                    if (UserInfo.DicModule[Constants.eAccessModule.InvestmentIdeas])
                                    {
                                        SelectResearchRibbon();
                                        OpenResearchView(toolWindow.GetWindowKey(), layoutName, InvestmentIdeasTab, Constants.ResearchType.StockIdeas);
                                        break;
                                    }
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_MORNING_REPORT:
                                toolWindow.Title = Constants.MorningReportTitle;
                                OpenMorningReport(Constants.CMN_TOOL_MORNING_REPORT);
                                break;

                            case Constants.CMN_TOOL_CHART_NEWS:
                                toolWindow.Title = Constants.ChartNewsTitle;
                                OpenChartNews(Constants.CMN_TOOL_CHART_NEWS);
                                break;

                            case Constants.CMN_TOOL_TODAYS_CALL:
                                toolWindow.Title = Constants.TodaysCallTitle;
                                OpenTodaysCall(Constants.CMN_TOOL_TODAYS_CALL, layoutName, false);
                                // Unlike the other views, this layout is read from the folder path
                                // with TodaysCallLayoutSuffix appended.
                                ControlManager.Instance.UCTodaysCall.LoadLayout(sReportName + Constants.TodaysCallLayoutSuffix);
                                break;

                            case Constants.CMN_TOOL_RESEARCH_ALERT:
                                // newWindow only decides whether the title changes and whether
                                // layoutName or an empty name is passed; the alert opens in both
                                // cases.
                                if (newWindow)
                                {
                                    toolWindow.Title = Constants.ResearchTitle;
                                    OpenResearchAlert(Constants.CMN_TOOL_RESEARCH_ALERT, true, layoutName);
                                }
                                else
                                {
                                    OpenResearchAlert(Constants.CMN_TOOL_RESEARCH_ALERT, true, "");
                                }
                                // The preference follows whether a window with this key is still
                                // docked after opening.
                                UserPreferences.Instance.ShowResearchAlert = dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_RESEARCH_ALERT);
                                // The settings window is refreshed only if it exists, so an open
                                // settings view shows the updated preference.
                                if (ControlManager.Instance.UserSettingsWindow == null)
                                {
                                    break;
                                }
                                ControlManager.Instance.UserSettingsWindow.RefreshSettings();
                                break;

                            case Constants.CMN_TOOL_DEPRECATED_SCANNER:
                                // Deprecated kinds are queued for closing instead of reopened.
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_DEPRECATED_ALERT:
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_IPO:
                                toolWindow.Title = Constants.IpoTitle;
                                OpenIpo(Constants.CMN_TOOL_IPO, layoutName, false);
                                // Each IPO-related case switches the ribbon back to the home tab
                                // after opening.
                                ribbon.SelectedTab = homeTab;
                                break;

                            case Constants.CMN_TOOL_IPO_STATUS:
                                toolWindow.Title = Constants.IpoStatusTitle;
                                // The status window is retitled but no open method is called for
                                // it.
                                ribbon.SelectedTab = homeTab;
                                break;

                            case Constants.CMN_TOOL_NCD:
                                toolWindow.Title = Constants.NcdTitle;
                                OpenNcd(Constants.CMN_TOOL_NCD, layoutName, false);
                                ribbon.SelectedTab = homeTab;
                                break;

                            case Constants.CMN_TOOL_BONDS:
                                toolWindow.Title = Constants.BondsTitle;
                                OpenBonds(Constants.CMN_TOOL_BONDS, layoutName, false);
                                ribbon.SelectedTab = homeTab;
                                break;

                            case Constants.CMN_TOOL_SGB:
                                toolWindow.Title = Constants.SgbTitle;
                                OpenSgb(Constants.CMN_TOOL_SGB, layoutName);
                                ribbon.SelectedTab = homeTab;
                                break;

                            case Constants.CMN_TOOL_NEW_IPO:
                                toolWindow.Title = Constants.NewIpoTitle;
                                OpenNewIpo(Constants.CMN_TOOL_NEW_IPO, layoutName, false);
                                // Data is loaded and then bound, in that order, once the view
                                // exists.
                                ControlManager.Instance.NewIpo.LoadData();
                                ControlManager.Instance.NewIpo.BindGrid();
                                ribbon.SelectedTab = homeTab;
                                break;

                            case Constants.CMN_TOOL_OLD_NEWS:
                            case Constants.CMN_TOOL_OLD_CALENDAR:
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_TECH_ANALYSIS:
                                // Three conditions must all hold: the window reports from layout,
                                // and the user has either technical or fundamental research
                                // access. Any other outcome queues the window for closing.
                                if (toolWindow.ReportFromLayout())
                                {
                                    if (UserInfo.HasModuleAccess(Constants.eAccessModule.TechnicalResearch) || UserInfo.HasModuleAccess(Constants.eAccessModule.FundamentalResearch))
                                    {
                                        OpenModuleWindow(Constants.CMN_TOOL_TECH_ANALYSIS, Constants.eAccessModule.TechnicalResearch, layoutName);
                                        break;
                                    }
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_FUND_ANALYSIS:
                                if (toolWindow.ReportFromLayout())
                                {
                                    if (UserInfo.HasModuleAccess(Constants.eAccessModule.TechnicalResearch) || UserInfo.HasModuleAccess(Constants.eAccessModule.FundamentalResearch))
                                    {
                                        OpenFundamentalAnalysis(Constants.CMN_TOOL_FUND_ANALYSIS, layoutName);
                                        break;
                                    }
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_RESEARCH_SCREENER:
                                if (toolWindow.ReportFromLayout())
                                {
                                    if (UserInfo.HasModuleAccess(Constants.eAccessModule.TechnicalResearch) || UserInfo.HasModuleAccess(Constants.eAccessModule.FundamentalResearch))
                                    {
                                        // The screener also needs the technical research module to
                                        // be active, not just accessible.
                                        if (UserInfo.IsModuleActive(Constants.eAccessModule.TechnicalResearch))
                                        {
                                            OpenResearchScreener(Constants.CMN_TOOL_RESEARCH_SCREENER);
                                            break;
                                        }
                                    }
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_RESEARCH_CALENDAR:
                                if (toolWindow.ReportFromLayout())
                                {
                                    if (UserInfo.HasModuleAccess(Constants.eAccessModule.TechnicalResearch) || UserInfo.HasModuleAccess(Constants.eAccessModule.FundamentalResearch))
                                    {
                                        OpenModuleReport(Constants.CMN_TOOL_RESEARCH_CALENDAR, Constants.eAccessModule.TechnicalResearch, layoutName);
                                        break;
                                    }
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.StrNetPositionReport:
                                // These report windows reopen only when they report from layout
                                // and IsReportAllowed agrees; otherwise they are neither reopened
                                // nor closed.
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenNetPositionReport(true);
                                }
                                break;

                            case Constants.StrTradeSummary:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenTradeSummary(null, true);
                                }
                                break;

                            case Constants.StrLimitReport:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenLimitReport(null, true);
                                }
                                break;

                            case Constants.StrPending:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenPendingOrders(null, true);
                                }
                                break;

                            case Constants.StrCancelledPending:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenCancelledOrders(null, true);
                                }
                                break;

                            case Constants.StrOrderHistory:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenOrderHistory(null, true);
                                }
                                break;

                            case Constants.StrDeliveryTracker:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenDeliveryTracker(true);
                                }
                                break;

                            case Constants.StrAdvTrd:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenAdvanceTrades(true);
                                }
                                break;

                            case Constants.StrSqOffFilter:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenSquareOffFilter(null, true);
                                }
                                break;

                            case Constants.StrMsgList:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenMessageList(null, true);
                                }
                                break;

                            case Constants.StrNetPositionLegacy:
                                // The legacy keys pass false as the first argument to
                                // IsReportAllowed, where the current keys pass true.
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(false, strKey))
                                {
                                    OpenNetPositionReport(true);
                                }
                                break;

                            case Constants.StrTradeBook:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    // Uses the user's first segment; an empty segment list throws
                                    // here, and the per-window catch logs it.
                                    OpenTradeBookReport(UserInfo.Segments[0], true);
                                }
                                break;

                            case Constants.StrDeliveryHistory:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenDeliveryHistory(UserInfo.Segments[0], null, true);
                                }
                                break;

                            case Constants.StrMarginReport:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenMarginReport(UserInfo.Segments[0], null, true);
                                }
                                break;

                            case Constants.StrFundTrading:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenFundTradingReport(UserInfo.Segments[0], (string)null, true);
                                }
                                break;

                            case Constants.StrUncoveredLimit:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenUncoveredLimit(null, true);
                                }
                                break;

                            case Constants.StrCashBalance:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenCashBalance(UserInfo.Segments[0], null, true);
                                }
                                break;

                            case Constants.StrHoldings:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(true, strKey))
                                {
                                    OpenHoldings(null, true);
                                }
                                break;

                            case Constants.StrTradeBookLegacy:
                                if (toolWindow.ReportFromLayout() && IsReportAllowed(false, strKey))
                                {
                                    OpenTradeBookReport(UserInfo.Segments[0], true);
                                }
                                break;

                            case Constants.TOOL_MF_BROWSER:
                                toolWindow.Title = Constants.MFBrowserTitle;
                                // The window is stored before the check, so a browser window that
                                // does not report from layout is still recorded, just not
                                // reopened.
                                ToolMFBrowserWindow = toolWindow;
                                if (!toolWindow.ReportFromLayout())
                                {
                                    break;
                                }
                                // The window's additional value selects both what is opened and
                                // its link from MFLinks.
                                OpenMFBrowser(toolWindow.GetAdditionalValue(), Links.WebLinks.MFLinks[toolWindow.GetAdditionalValue()]);
                                break;

                            case Constants.STGYMKTWATCH:
                                {
                                    toolWindow.GotFocus += new RoutedEventHandler(ToolWndStgyMarketWatch_GotFocus);
                                    // The strategy watch reads files by position, unlike the plain
                                    // market watch, which matches them by title.
                                    if (stStgyMktLayout == null || stStgyMktLayout.Length == 0 || stgyMktLayoutCount >= stStgyMktLayout.Length)
                                    {
                                        break;
                                    }
                                    // The name is the last #-separated segment of the nth file:
                                    // X#Hedge gives Hedge.
                                    string stgyName = Path.GetFileNameWithoutExtension(stStgyMktLayout[stgyMktLayoutCount]);
                                    string[] stgyNameParts = stgyName.Split(new char[] { '#' });
                                    stgyName = stgyNameParts[stgyNameParts.Count() - 1];
                                    toolWindow.Name = Constants.StgyMWNamePrefix + StgyMarketWatchIndex.ToString();
                                    StgyMarketWatchIndex++;
                                    StrategyMarketWatchControl stgyControl = OpenStrategyMarketWatch(toolWindow.GetWindowKey(), stgyName, true, true);
                                    if (stStgyMktLayout != null && stStgyMktLayout.Length != 0 && stgyMktLayoutCount < stStgyMktLayout.Length)
                                    {
                                        stgyControl.LoadLayout(stStgyMktLayout[stgyMktLayoutCount], true, false);
                                        stgyMktLayoutCount++;
                                    }
                                    toolWindow.Title = stgyName;
                                    toolWindow.TabText = stgyName;
                                    break;
                                }

                            case Constants.CMN_TOOL_PORTFOLIOGREEKS:
                                {
                                    toolWindow.GotFocus += new RoutedEventHandler(ToolWndPortfoliowatch_GotFocus);
                                    // Title and name both come from the same running index. With
                                    // PortfwatchIndex at 0, the title is the prefix followed by 0,
                                    // and the index then becomes 1.
                                    string portfolioTitle = Constants.PortfolioWatchTitlePrefix + PortfwatchIndex.ToString();
                                    toolWindow.Name = Constants.PortfolioWatchNamePrefix + PortfwatchIndex.ToString();
                                    PortfwatchIndex++;
                                    OpenPortfolioGreeksWatch(toolWindow.GetWindowKey(), portfolioTitle, true, true);
                                    toolWindow.Title = portfolioTitle;
                                    toolWindow.TabText = portfolioTitle;
                                    break;
                                }

                            case Constants.CMN_TOOL_STGY_MONITOR:
                                toolWindow.GotFocus += new RoutedEventHandler(ToolWndStgyMonitor_GotFocus);
                                OpenStrategyMonitor(Constants.CMN_TOOL_STGY_MONITOR);
                                break;

                            case Constants.CMN_TOOL_Stockboard:
                                // Without access, the window is removed directly from the live
                                // collection, but only while a window with this key is still
                                // docked.
                                if (ControlManager.Instance.HasStockBoardAccess)
                                {
                                    OpenStockBoard(Constants.CMN_TOOL_Stockboard, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_Stockboard))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_STOCKVIEW:
                                {
                                    if (ControlManager.Instance.HasStockBoardAccess)
                                    {
                                        // A missing stock view folder leaves the window docked and
                                        // unopened.
                                        if (!Directory.Exists(sReportName + Constants.sStockViewLstScrips))
                                        {
                                            break;
                                        }
                                        // A null result from the deserializer falls back to an
                                        // empty layout, whose ScripCode fails the check below.
                                        SaveStockViewLayout stockViewLayout = Serializer.Deserialize<SaveStockViewLayout>(Path.Combine(sReportName + Constants.sStockViewFolder, Constants.StockViewLayoutFile)) ?? new SaveStockViewLayout();
                                        // Opens only for a positive scrip code that ScripMaster
                                        // still knows. Any other value removes the window and
                                        // shows the failure message.
                                        if (stockViewLayout != null && stockViewLayout.ScripCode > 0 && ScripMaster.Instance.GetScrip(stockViewLayout.ScripCode) != null)
                                        {
                                            OpenStockView(stockViewLayout.ScripCode, stockViewLayout.Exchange, stockViewLayout.Segment, Constants.CMN_TOOL_STOCKVIEW, true, layoutName);
                                            break;
                                        }
                                        if (dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_STOCKVIEW))
                                        {
                                            dockSiteMain.ToolWindows.Remove(toolWindow);
                                        }
                                        string stockViewMessage = Constants.StockViewLoadFailedMsg;
                                        WriteToLogFile.GetInstance().LogInfo(stockViewMessage);
                                        // The failure is written to the log and also shown on the
                                        // message board.
                                        MessageBoard.ShowMessage(stockViewMessage);
                                        break;
                                    }
                                    if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_STOCKVIEW))
                                    {
                                        break;
                                    }
                                    dockSiteMain.ToolWindows.Remove(toolWindow);
                                    break;
                                }

                            case Constants.CMN_TOOL_OPTIONCHAIN:
                                // Only the new option chain layout mode is reloaded; in any other
                                // mode the window is queued for closing.
                                if (UserPreferences.Instance.IsNewOptionChainLayout == true)
                                {
                                    // The saved info is read from a sub-folder named after the
                                    // option chain key.
                                    OptionChainInfo optionChainInfo = Serializer.Deserialize<OptionChainInfo>(Path.Combine(sReportName, Constants.CMN_TOOL_OPTIONCHAIN, Constants.OptionChainLayoutFile));
                                    if (optionChainInfo != null)
                                    {
                                        OpenOptionChain(toolWindow.GetWindowKey(), optionChainInfo, null);
                                    }
                                    // The option sheet's layout is loaded only if the sheet exists
                                    // once OpenOptionChain has run.
                                    if (ControlManager.Instance.UcOptionSheet == null)
                                    {
                                        break;
                                    }
                                    ControlManager.Instance.UcOptionSheet.LoadLayout(sReportName);
                                    break;
                                }
                                windowsToRemove.Add(toolWindow);
                                break;

                            case Constants.CMN_TOOL_INTL_WATCH:
                                // Access-gated modules follow one pattern: open with access,
                                // otherwise remove from the live collection if still docked.
                                if (ControlManager.Instance.HasInternationalAccess)
                                {
                                    OpenModuleWindow(Constants.CMN_TOOL_INTL_WATCH, Constants.eAccessModule.International, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_INTL_WATCH))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_INTL:
                                if (ControlManager.Instance.HasInternationalAccess)
                                {
                                    OpenModuleReport(Constants.CMN_TOOL_INTL, Constants.eAccessModule.International, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_INTL))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_MF_SIP:
                                // Needs the MF feature enabled and the MutualFund module present
                                // and true; ContainsKey is checked first, so a missing entry
                                // counts as no access.
                                if (ControlManager.Instance.IsMutualFundEnabled)
                                {
                                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MutualFund))
                                    {
                                        if (UserInfo.DicModule[Constants.eAccessModule.MutualFund])
                                        {
                                            OpenMFSip(Constants.CMN_TOOL_MF_SIP, layoutName);
                                            break;
                                        }
                                    }
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_MF_SIP))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_MF_PORTFOLIO:
                                if (ControlManager.Instance.IsMutualFundEnabled)
                                {
                                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MutualFund))
                                    {
                                        if (UserInfo.DicModule[Constants.eAccessModule.MutualFund])
                                        {
                                            OpenMFPortfolio(Constants.CMN_TOOL_MF_PORTFOLIO, layoutName);
                                            break;
                                        }
                                    }
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_MF_PORTFOLIO))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_MFPLACE_ORDER:
                                if (ControlManager.Instance.IsMutualFundEnabled)
                                {
                                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MFOrder))
                                    {
                                        if (UserInfo.DicModule[Constants.eAccessModule.MFOrder])
                                        {
                                            // The order window is opened with the MFOrderReport
                                            // module, even though access was checked on MFOrder.
                                            OpenMFOrder(Constants.CMN_TOOL_MFPLACE_ORDER, Constants.eAccessModule.MFOrderReport, layoutName);
                                            break;
                                        }
                                    }
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_MFPLACE_ORDER))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_STRATEGY_SETTING:
                                if (UserInfo.HasModuleAccess(Constants.eAccessModule.StrategySetting))
                                {
                                    OpenStrategySetting(Constants.CMN_TOOL_STRATEGY_SETTING, Constants.eAccessModule.StrategySetting, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_STRATEGY_SETTING))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_ADD_STGY_SCRIP:
                                if (UserInfo.HasModuleAccess(Constants.eAccessModule.AddStrategyScrip))
                                {
                                    OpenStrategyScrip(Constants.CMN_TOOL_ADD_STGY_SCRIP, Constants.eAccessModule.AddStrategyScrip, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_ADD_STGY_SCRIP))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_BMO_LIST:
                                // These kinds are both queued for a later Close and removed from
                                // the collection right away while still docked.
                                windowsToRemove.Add(toolWindow);
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_BMO_LIST))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_AMO:
                                windowsToRemove.Add(toolWindow);
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_AMO))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_ADVOPTION_ANALYZER:
                                if (ControlManager.Instance.HasOptionToolsAccess)
                                {
                                    OpenAdvanceOptionAnalyzer(Constants.CMN_TOOL_ADVOPTION_ANALYZER, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_ADVOPTION_ANALYZER))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_OPTION_STRATEGY:
                                if (ControlManager.Instance.HasOptionToolsAccess)
                                {
                                    OpenOptionStrategy(Constants.CMN_TOOL_OPTION_STRATEGY, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_OPTION_STRATEGY))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_OLD_CHART:
                                windowsToRemove.Add(toolWindow);
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_OLD_CHART))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.CMN_TOOL_OPTION_GREEKS:
                                if (ControlManager.Instance.HasOptionToolsAccess)
                                {
                                    OpenOptionGreeks(Constants.CMN_TOOL_OPTION_GREEKS, layoutName);
                                    break;
                                }
                                if (!dockSiteMain.ToolWindows.Any(window => window.GetWindowKey() == Constants.CMN_TOOL_OPTION_GREEKS))
                                {
                                    break;
                                }
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                                break;

                            case Constants.IgnitStockScanner:
                                try
                                {
                                    // As with heat maps, every window of this kind loads every
                                    // scanner file, and each scanner opens under the key stored in
                                    // its template.
                                    foreach (string path in lstStockScannerLayout)
                                    {
                                        RohitScannerTemplate scannerTemplate = new RohitScannerTemplate();
                                        scannerTemplate = scannerTemplate.Load(path);
                                        OpenStockScanner(scannerTemplate.windowKey, scannerTemplate, scannerTemplate.GenerateLayout());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    WriteToLogFile.GetInstance().Log(Constants.StockScannerLoadError + ex.ToString());
                                }
                                break;

                            case Constants.CMN_TOOL_SCANNER_SETTINGS:
                                OpenScannerSettings(Constants.CMN_TOOL_SCANNER_SETTINGS);
                                break;

                            default:
                                // Any key not handled above is queued for closing, so kinds
                                // missing from this switch disappear when a layout loads.
                                windowsToRemove.Add(toolWindow);
                                break;
                        }

                        // Applied after the switch, so a window reopened above is still closed if
                        // its key ends with the BSX identifier or contains the BML one.
                        if (toolWindow.GetWindowKey().EndsWith(Constants.MWIDENTIFIERBSX))
                        {
                            windowsToRemove.Add(toolWindow);
                        }
                        else if (toolWindow.GetWindowKey().Contains(Constants.MWIDENTIFIERBML))
                        {
                            windowsToRemove.Add(toolWindow);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one window is logged and the walk continues with the next.
                        WriteToLogFile.GetInstance().Log(ex.ToString());
                    }
                }

                // The dynamic report opens automatically only if no window was bound to it during
                // the walk, the loading panel is collapsed, the user is an advisor, the advisor
                // feature is enabled and the preference is on.
                if (toolWndDynamicRepRun == null)
                {
                    if (reportLoadingPanel.Visibility == Visibility.Collapsed)
                    {
                        if (UserInfo.GetRamAccessLevel() == Constants.User.Advisor)
                        {
                            if (UpdateLayoutChange.IsEnableAdvisor())
                            {
                                if (UserPreferences.Instance.DynamicRep)
                                {
                                    ShowDynamicReport(false);
                                }
                            }
                        }
                    }
                }

                // Closing only now keeps the windows present while the switch runs its Any checks.
                // A window queued twice, for example by the default case and the BSX check, gets
                // Close called twice.
                windowsToRemove.ForEach(window => window.Close());
                lstForPlaceOrderToRemove.ForEach(window => window.Close());
                lstFrmCstDntScnrToRemove.ForEach(window => window.Close());

                // Shows the merged or separate reports message once per raised flag, chosen by the
                // separate-window preference.
                if (bShowLayoutMessage)
                {
                    bShowLayoutMessage = false;
                    if (!UserPreferences.Instance.ShowSeparateReportsWnd)
                    {
                        MessageBox.Show(Constants.ReportsMergedLayoutMsg, Constants.owner, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information, MessageBox.SetButtonFocus.OK);
                    }
                    else
                    {
                        MessageBox.Show(Constants.ReportsSeparateLayoutMsg, Constants.owner, MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information, MessageBox.SetButtonFocus.OK);
                    }
                }
            }
            catch (InvalidOperationException invalidOperationException)
            {
                // Both catches only log. An error outside the per-window try, such as in the
                // closes or the message box, ends the load without rethrowing.
                WriteToLogFile.GetInstance().Log(invalidOperationException.ToString());
            }
            catch (Exception ex)
            {
                WriteToLogFile.GetInstance().Log(ex.ToString());
            }
            finally
            {
                // Clears the flag even when an exception escaped, so an error cannot leave the
                // message pending for the next load.
                bShowLayoutMessage = false;
            }
        }
    }
}
