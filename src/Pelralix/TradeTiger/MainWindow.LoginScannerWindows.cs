using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Input;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using ButtonBase = System.Windows.Controls.Primitives.ButtonBase;
using Pelralix.TradeTiger.Tools;
using System.IO;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.TradeTigerLayer;
using System.Diagnostics;
using System.Linq;
using Pelralix.TradeTiger.MarketWatch;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Opens the login panel as a fixed floating window, or reuses the existing panel with the
        /// same key. The shared login control is created once and then reused. Any open scanner
        /// panel is closed. Exceptions are logged and swallowed, so a failure leaves whatever state
        /// had already been set.
        /// </summary>
        public void CreateLoginToolWindow(string toolWndKey, bool activate)
        {
            try
            {

                if (ucLogin == null)
                    LoadLoginControl();

                // Tool windows are looked up by key in the main dock site's collection. A key
                // already present means the existing window is reused, not duplicated.
                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    toolwndLoginNew = Docking.CreateToolWindow();
                    toolwndLoginNew.KeyUp += ToolWindow_KeyUp;
                    toolwndLoginNew.Key = toolWndKey;
                    toolwndLoginNew.Name = toolwndLoginNew.Key;
                    toolwndLoginNew.Content = ucLogin;
                    toolwndLoginNew.AllowClose = false;
                    // This location preference is set, but the call to InitializeFloatingWindow
                    // below supplies its own position.
                    toolwndLoginNew.FloatingWindowLocationPreference = new Point(350, 300);
                    toolwndLoginNew.MaxWidth = 950;
                    toolwndLoginNew.MaxHeight = 850;
                    toolwndLoginNew.MinHeight = 500;
                    toolwndLoginNew.MinWidth = 500;
                    toolwndLoginNew.Caption = "#LoginDetail";
                    toolwndLoginNew.DisplayPreviewWhenDragging = true;
                    toolwndLoginNew.CanClose = false;
                    toolwndLoginNew.CanAutoHide = false;
                    toolwndLoginNew.CanFloat = false;
                    toolwndLoginNew.CanDocumentHost = true;
                    toolwndLoginNew.CanDockAsDocument = false;
                    toolwndLoginNew.CanHide = false;
                    toolwndLoginNew.CanPin = false;
                    toolwndLoginNew.EnableShowContextMenu = false;
                    toolwndLoginNew.AutoHideEnabled = false;
                    dockSiteMain.ToolWindows.Add(toolwndLoginNew);
                    // The window is centred on the main window: a 380 x 350 box offset by half its
                    // size. For example, a 1280 x 800 main window gives an origin of (450, 235).
                    // This must come after the window is added to the collection.
                    toolwndLoginNew.InitializeFloatingWindow(new Point(Width / 2 - 190, Height / 2 - 165), new Size(380, 350));
                }
                else
                {
                    toolwndLoginNew = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    toolwndLoginNew.AutoHideEnabled = false;
                    toolwndLoginNew.Content = ucLogin;
                    toolwndLoginNew.Caption = "#LoginDetail";
                }

                // The scanner panel is closed whenever login is shown, so it cannot stay open
                // alongside the login screen.
                if (dockSiteMain.ToolWindows.ToolWindowExists(Constants.IGNITE_SCANNER_WINDOW))
                {
                    var isScanClose = Docking.CloseToolWindow(dockSiteMain.ToolWindows, dockSiteMain.ToolWindows.GetToolWindow(Constants.IGNITE_SCANNER_WINDOW));
                }
                // These steps run on both the create and reuse paths, so the control is
                // re-initialised every time login is shown.
                ScreenUtils.SetTradetigerTime(ucLogin);
                GlobalFn.SetLogInType(ucLogin, LoginType.ClassicOrNormalLogin);
                toolwndLoginNew.Activate(activate);
                // The flag is set after activation and before the screen is initialised, so code
                // that checks it during initialisation sees login as open.
                MainWindow.Reference.IsLoginWindowOpen = true;
                ScreenUtils.InitializeLoginScreen(ucLogin);
                
                // When IsLDAvailable is set, automatic server selection is forced on before the
                // dashboard configuration loads.
                if (Constants.IsLDAvailable)
                {
                    Constants.IsAutoServerSelection = true;
                }
                ScreenUtils.LoadDashBoardConfigration(this);
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the triggered-alert confirmation control in a floating-only panel, creating the
        /// control on first use.
        /// </summary>
        public void CreateATViewConfirmation(string toolWndKey)
        {
            try
            {
                // The control is held on the client instance, so every caller shares one
                // instance.
                if (TradeTigerClient.Reference.ucATViewConfirm == null)
                    TradeTigerClient.Reference.EnsureATViewConfirm();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                   
                    ToolAlertForScrip = Docking.CreateToolWindow();
                    ToolAlertForScrip.Content = TradeTigerClient.Reference.ucATViewConfirm;
                    ToolAlertForScrip.Key = toolWndKey;
                    ToolAlertForScrip.Name = toolWndKey;
                    // AnchorableDockModes.None keeps the panel floating. It cannot be docked into
                    // the layout.
                    ToolAlertForScrip.AllowDock = AnchorableDockModes.None;
                    ToolAlertForScrip.Caption = "#Triggered Alert";
                    dockSiteMain.ToolWindows.Add(ToolAlertForScrip);
                    ToolAlertForScrip.InitializeFloatingWindow(new Point(140, 150), new Size(950, 230));
                }
                else
                {
                    ToolAlertForScrip = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolAlertForScrip.Content = TradeTigerClient.Reference.ucATViewConfirm; 
                }
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the alert list panel. Both paths clear the current and archived alert collections
        /// before the content is attached, so the control starts from empty each time it opens.
        /// </summary>
        public void CreateAlertListWindow(string toolWndKey)
        {
            try
            {
                if (MainWindow.Reference.ucAlertList == null)
                    MainWindow.Reference.LoadAlertList();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolAlertList = Docking.CreateToolWindow();
                    AlertToTrade.OpenAlertList.colAlertList.Clear();
                    AlertToTrade.OpenAlertList.colAlertArchieve.Clear();
                    ToolAlertList.Content = MainWindow.Reference.ucAlertList;
                    ToolAlertList.Key = toolWndKey;
                    ToolAlertList.Name = toolWndKey;
                    ToolAlertList.AllowDock = AnchorableDockModes.None;
                    ToolAlertList.Caption = "#Alert List";
                    dockSiteMain.ToolWindows.Add(ToolAlertList);
                    // Roughly centred on the main window at 989 x 415. A 1280 x 800 window gives
                    // an origin of (190, 193). A main window narrower than 900 gives a negative X.
                    ToolAlertList.InitializeFloatingWindow(new Point((double)Width / 2 - 450, (double)Height / 2 - 207), new Size(989, 415));
                    AlertList.SetAlertBrushColor(MainWindow.Reference.ucAlertList);
                }
                else
                {
                    AlertToTrade.OpenAlertList.colAlertList.Clear();
                    AlertToTrade.OpenAlertList.colAlertArchieve.Clear();
                    ToolAlertList = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolAlertList.Content = MainWindow.Reference.ucAlertList;
                    AlertList.SetAlertBrushColor(MainWindow.Reference.ucAlertList);
                }
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the mentor report. Unlike most panels here it is docked as a tab in tabbedMdiContainer, not
        /// floated.
        /// </summary>
        public void CreateIgniteMentorWindow(string toolWndKey)
        {
            try
            {
                if ((MainWindow.Reference.ucIgniteMentor == null))
                    MainWindow.Reference.LoadIgniteMentorReport();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolIgniteMentorReport = Docking.CreateToolWindow();
                    ToolIgniteMentorReport.Content = MainWindow.Reference.ucIgniteMentor;
                    ToolIgniteMentorReport.Key = toolWndKey;
                    ToolIgniteMentorReport.Name = toolWndKey;
                    ToolIgniteMentorReport.AllowDock = AnchorableDockModes.None;
                    ToolIgniteMentorReport.Caption = "#Ignite Mentor Details";
                    dockSiteMain.ToolWindows.Add(ToolIgniteMentorReport);
                    Docking.DockToolWindow(ToolIgniteMentorReport, tabbedMdiContainer, Direction.Content);

                }
                else
                {
                    ToolIgniteMentorReport = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolIgniteMentorReport.Content = MainWindow.Reference.ucIgniteMentor;
                }
            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the alert group panel for the given alerts. The list is assigned before the window
        /// is created or reused, so the control always receives the latest grouping, including null
        /// if the caller passes null.
        /// </summary>
        public void CreateAlertGroupWindow(string toolWndKey, List<AlertList> objAlert)
        {
            try
            {
                if (MainWindow.Reference.ucAlertGroup == null)
                    MainWindow.Reference.LoadAlertGroup();
                MainWindow.Reference.ucAlertGroup.alertListGroupedByScrip = objAlert;

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolAlertGroup = Docking.CreateToolWindow();
                    ToolAlertGroup.Content = MainWindow.Reference.ucAlertGroup;
                    ToolAlertGroup.Key = toolWndKey;
                    ToolAlertGroup.Name = toolWndKey;
                    ToolAlertGroup.AllowDock = AnchorableDockModes.None;
                    ToolAlertGroup.Caption = "#Alert Group View";
                    ToolAlertGroup.AutoHideEnabled = false;
                    dockSiteMain.ToolWindows.Add(ToolAlertGroup);
                    ToolAlertGroup.InitializeFloatingWindow(new Point(140, 150), new Size(325, 225));
                }
                else
                {
                    ToolAlertGroup = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolAlertGroup.Content = MainWindow.Reference.ucAlertGroup;
                }
                // The brush colours are applied on both paths, after the content is attached.
                AlertList.SetAlertBrushColor(MainWindow.Reference.ucAlertGroup);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Shows the advanced market summary. It can optionally open on the IV scanner tab. A usage
        /// record is added every time, including when an existing panel is only reused. The
        /// isViaShortCut parameter is not read here.
        /// </summary>
        public void CreateAdvMarketSummaryToolWindow(string toolWndKey, string layoutName = null, bool isViaShortCut = false, bool isAdvIVScanner = false)
        {
            try
            {
                if (MainWindow.Reference.advMarketSummary == null)
                    MainWindow.Reference.LoadAdvancedMarketSummary();

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolWndAdvMarketSummary = Docking.CreateToolWindow();
                    ToolWndAdvMarketSummary.KeyUp += ToolWindow_KeyUp;
                    ToolWndAdvMarketSummary.Content = MainWindow.Reference.advMarketSummary;
                    ToolWndAdvMarketSummary.Key = toolWndKey;
                    ToolWndAdvMarketSummary.Name = toolWndKey;
                    ToolWndAdvMarketSummary.AllowDock = AnchorableDockModes.None;
                    ToolWndAdvMarketSummary.Caption = "#ADVANCED MARKET SUMMARY";
                    dockSiteMain.ToolWindows.Add(ToolWndAdvMarketSummary);
                    // X is fixed at 270. Y is half the main window height minus 207. The size is
                    // 55% x 51% of the main window, so an 1800 x 1000 window gives 990 x 510.
                    ToolWndAdvMarketSummary.InitializeFloatingWindow(new System.Windows.Point((double)270,
                        (double)Height / 2 - 207), new System.Windows.Size((double)Width * 0.55, (double)Height * 0.51));
                }
                else
                {
                    ToolWndAdvMarketSummary = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolWndAdvMarketSummary.Content = MainWindow.Reference.advMarketSummary;
                }
                // The tab is selected after the content is attached, so it works on both the
                // create and reuse paths.
                if (isAdvIVScanner)
                {
                    MainWindow.Reference.advMarketSummary.SelectIVScannerTab();
                }

                AddLearnIconInHeader(ToolWndAdvMarketSummary, LanguageConstant.ADV_MARKET_SUMMARY_ACTIVATION, LanguageConstant.ADV_MARKET_SUMMARY_DETAIL);

                UATMarketSummary uatData = UATUtils.CreateUATMarketSummary();
                uatData.LayoutName = layoutName;
                UATUtils.AddUATUsageData(uatData);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }
        }

        /// <summary>
        /// Opens a DOCF panel, loading it from one of three sources: DOCF data passed in from a
        /// layout, a file, or defaults. Opening is refused once the DOCF collection reaches
        /// Constants.DOCFMaxCount. Returns the last DOCF tool window held by this class, which can
        /// be null or belong to an earlier panel when the limit is hit or an exception occurs.
        /// </summary>
        public ToolWindow CreateDOCFToolWindow(string toolWndKey, string sourceName, string layoutName = null, bool isViaShortCut = false, string filename = null, string WindowName = "", DOCFData DOCFDataObj = null)
        {
            try
            {
                DOCFView docfView;
                // The count check runs before wndDOCF creates a new view, so the limit is enforced
                // against the views that already exist.
                if (Format.DataGrid_GetItemCount(MainWindow.Reference.DOCFManager.DOCFCollection) < Constants.DOCFMaxCount)
                {
                    docfView = MainWindow.Reference.wndDOCF(toolWndKey);
                    // A layout restore supplies both layoutName and DOCFDataObj. Its data is
                    // copied into the view model, and the ActionWatch checkboxes are synced from
                    // the selected settings.
                    if (layoutName != null && DOCFDataObj != null)
                    {

                        docfView.WindowName = WindowName;
                        DOCFUtils.CopyDOCFData(((DOCFViewModel)docfView.DataContext).DOCFDataObj, DOCFDataObj);
                        _log.Info("ActionWatch_" + Path.GetFileNameWithoutExtension(filename) + "_Started");

                        foreach (var setting in DOCFUtils.UpdateSelectedGXSettingDOCF(DOCFDataObj))
                        {
                            DOCFUtils.UpdateDOCFTableCheckBox(docfView, setting, docfView.ActionWatchGrid, DOCFConstants.ACTIONWATCH);
                        }
                        _log.Info("ActionWatch_" + Path.GetFileNameWithoutExtension(filename) + "_Completed");
                    }
                    else if (filename != null)
                    {
                        // The whole file is read just to check that it is non-empty. An empty file
                        // leaves the view at its defaults. A missing file throws, and the outer
                        // handler logs it.
                        if (File.ReadAllBytes(filename).Length > 0)
                        {
                            DOCFUtils.ByteToDOCFData(((DOCFViewModel)docfView.DataContext).DOCFDataObj, filename);
                            DOCFUtils.LoadDOCFLayout(((DOCFViewModel)docfView.DataContext).DOCFDataObj, filename);
                            DOCFUtils.DOCFDataToControls(docfView);
                            DOCFUtils.LoadExpressionTableData(docfView);
                            // A clone of the freshly loaded data is kept, to compare against later
                            // edits.
                            docfView.LastDeserializedDOCFDataObj = DOCFUtils.CloneDOCFData(((DOCFViewModel)docfView.DataContext).DOCFDataObj, filename);
                            Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 1);
                        }
                    }
                }
                else
                {
                    // The warning shows the current count, which equals the limit at this point.
                    // For example, with a limit of 5 the message reads prefix + "5" + suffix.
                    var StrMsg = LanguageConstant.MSG_DOCF_NO_MORE_TO_TILE;
                    var MaxNoOfItem = Format.DataGrid_GetItemCount(MainWindow.Reference.DOCFManager.DOCFCollection);
                    CustomMessageBox.CustomMessageBox.MessageBoxResult rsltMessageBoxResult = Format.CustomMessageBoxShow(StrMsg + MaxNoOfItem.ToString() + LanguageConstant.MSG_DOCF_MAX_COUNT_SUFFIX, MainWindow.Reference, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                    // Returns early without creating a panel or adding a usage record.
                    return ToolWndDOCF;
                }

                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    ToolWndDOCF = Docking.CreateToolWindow();
                    ToolWndDOCF.KeyUp += ToolWindow_KeyUp;
                    ToolWndDOCF.Content = MainWindow.Reference.DOCFManager.DOCFCollection.GetItemFromKey(toolWndKey);
                    ToolWndDOCF.Key = toolWndKey;
                    ToolWndDOCF.Name = toolWndKey;
                    ToolWndDOCF.AllowDock = AnchorableDockModes.None;
                    ToolWndDOCF.Caption = "#DOCF Control";
                    // The view and the window reference each other through Tag. This link is set
                    // on both paths so either one can find the other.
                    if (docfView != null)
                    {
                        docfView.Tag = ToolWndDOCF;
                    }
                    ToolWndDOCF.Tag = docfView;
                    ToolWndDOCF.Unloaded += ToolWndDOCF_Unloaded;
                    ToolWndDOCF.Loaded += ToolWndDOCF_Loaded;
                    dockSiteMain.ToolWindows.Add(ToolWndDOCF);
                    ToolWndDOCF.InitializeFloatingWindow(new System.Windows.Point((double)140, (double)150), new System.Windows.Size((double)580, (double)520));
                }
                else
                {
                    ToolWndDOCF = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    ToolWndDOCF.Content = MainWindow.Reference.DOCFManager.DOCFCollection.GetItemFromKey(toolWndKey);
                    ToolWndDOCF.Caption = "#DOCF Control";

                    if (docfView != null)
                    {
                        docfView.Tag = ToolWndDOCF;
                    }
                    ToolWndDOCF.Tag = docfView;
                }

                AddLearnIconInHeader(ToolWndDOCF, LanguageConstant.ADV_MARKET_SUMMARY_ACTIVATION, LanguageConstant.ADV_MARKET_SUMMARY_DETAIL);

                // This step is wrapped separately so that a failure syncing the checkboxes is
                // logged without stopping the panel from opening.
                try
                {
                    if (filename != null)
                    {
                        _log.Info("DOCFLayoutName_" + Path.GetFileNameWithoutExtension(filename) + "_Started");
                    }
                    // When no layout is given, the checkboxes are synced from the view's own view
                    // model, not from passed-in data.
                    if (layoutName == null)
                    {
                        foreach (var setting in DOCFUtils.UpdateSelectedGXSettingDOCF((DOCFViewModel)docfView.DataContext))
                        {
                            DOCFUtils.UpdateDOCFTableCheckBox(docfView, setting, docfView.ActionWatchGrid, DOCFConstants.ACTIONWATCH);
                        }
                        if (filename != null)
                        {
                            _log.Info("DOCFLayoutName_" + Path.GetFileNameWithoutExtension(filename) + "_Completed");
                        }
                        Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 1);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogWrite(Format.ExceptionFilter(ex));
                }



                // The source that opened the panel decides which expanders start open. Unknown
                // sources leave the expanders unchanged.
                if (sourceName != null)
                {
                    if (sourceName == LanguageConstant.ADV_MARKET_SUMMARY || sourceName == LanguageConstant.ADV_MARKET_SUMMARY_KEY)
                    {
                        docfView.ExpActionWatch.IsExpanded = true;
                        docfView.ExpTickQuery.IsExpanded = true;
                        docfView.ExpDOCF.IsExpanded = true;
                    }
                    else if (sourceName == LanguageConstant.MARKET_WATCH || sourceName == Constants.MARKET_WATCH_1)
                    {
                        docfView.ExpActionWatch.IsExpanded = false;
                        docfView.ExpTickQuery.IsExpanded = true;
                        docfView.ExpDOCF.IsExpanded = false;
                    }
                    else if (sourceName == LanguageConstant.IVSCANNER || sourceName == Constants.OPTION_CHAIN)
                    {
                        docfView.ExpActionWatch.IsExpanded = true;
                        docfView.ExpTickQuery.IsExpanded = false;
                        docfView.ExpDOCF.IsExpanded = false;
                    }
                }
                if (filename != null)
                {
                    ToolWndDOCF.Caption = LanguageConstant.DOCF_CONTROL + " " + Path.GetFileNameWithoutExtension(filename);
                    docfView.FileName = filename;
                }

                // Layout restores and the advanced summary open on tab 1, everything else on tab
                // 0. This overrides the tab chosen earlier in the method.
                if (layoutName != null || sourceName == LanguageConstant.ADV_MARKET_SUMMARY)
                {
                    Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 1);
                }
                else
                {
                    Format.SetSelectedIndexTabControl(docfView.DOCFTabControl, 0);
                }
                UATDyMarketSummary uatData = UATUtils.CreateUATDOCF();
                uatData.LayoutName = layoutName;
                UATUtils.AddUATUsageData(uatData);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCPTN_WHILE_LOADING, ex);
            }
            return ToolWndDOCF;
        }

        /// <summary>
        /// Opens the scanner. Mentor requests go to the scheduled-time view; otherwise the grid is
        /// set up for a scan. The scanner control is created lazily, but only on the create path;
        /// the reuse path assumes it already exists. The isViaShortCut parameter is not read here.
        /// </summary>
        public void CreateScannerToolWindow(string toolWndKey, bool isScan, bool isMentorScreen, string layoutName = null, bool isViaShortCut = false)
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    if (MainWindow.Reference.ucScanner == null)
                        MainWindow.Reference.LoadIgniteScanner();

                    ToolWindowScanner = Docking.CreateToolWindow();
                    if (isMentorScreen)
                    {
                        MainWindow.Reference.ucScanner.ClickScheduledTime();
                    }
                    else
                    {
                        MainWindow.Reference.ucScanner.GridSettings(isScan);
                    }
                    ToolWindowScanner.KeyUp += ToolWindow_KeyUp;
                    ToolWindowScanner.Content = MainWindow.Reference.ucScanner;
                    ToolWindowScanner.Key = toolWndKey;
                    ToolWindowScanner.Name = toolWndKey;
                    ToolWindowScanner.AllowDock = AnchorableDockModes.None;
                    // The caption depends on whether a scanner account is in use. It is set on
                    // both paths so it tracks the current account.
                    ToolWindowScanner.Caption = CheckIsUsingScannerAccount() ? LanguageConstant.OPTIONS_SCANNER_TILE : Constants.IgniteScannerTitle;

                    MainWindow.Reference.ucScanner.MakeUATData();

                    dockSiteMain.ToolWindows.Add(ToolWindowScanner);
                    ToolWindowScanner.InitializeFloatingWindow(new Point(140, 150), new Size(850, 500));
                }
                else
                {
                    ToolWindowScanner = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    if (isMentorScreen)
                    {
                        MainWindow.Reference.ucScanner.ClickScheduledTime();
                    }
                    else
                    {
                        MainWindow.Reference.ucScanner.GridSettings(isScan);
                    }
                    MainWindow.Reference.ucScanner.MakeUATData();
                    // The scaling factor is reapplied only when an existing panel is reused.
                    MainWindow.Reference.ucScanner.ChangeScalingFactor();
                    ToolWindowScanner.Content = MainWindow.Reference.ucScanner;
                    ToolWindowScanner.Caption = CheckIsUsingScannerAccount() ? LanguageConstant.OPTIONS_SCANNER_TILE : Constants.IgniteScannerTitle;
                }

                AddLearnIconInHeader(ToolWindowScanner, LanguageConstant.ADV_MARKET_SUMMARY_ACTIVATION, LanguageConstant.ADV_MARKET_SUMMARY_DETAIL);

                UATScanner uatData = UATUtils.CreateUATScanner();
                uatData.IsIgniteUser = CheckIsUsingScannerAccount();
                uatData.LayoutName = layoutName;
                UATUtils.AddUATUsageData(uatData);

            }
            catch (Exception ex)
            {
                _log.Error(LanguageConstant.MSG_EXCEPTION, ex);
            }

        }

        /// <summary>
        /// Searches the predefined scanner condition sets for the first condition whose name
        /// matches. If one is found, opens the scanner with it and stops searching. No match does
        /// nothing.
        /// </summary>
        public void OpenIgtScannerFromSmartSearch(string conditionName)
        {
            ConditionCollection resultCondition;

            foreach (ConditionSet objConditionSet in ScannerConditionDetWnd.igMain.PredefinedScannerCollections)
            {
                resultCondition = objConditionSet.ConditionCollectionDetail.Where(x => x.ConditionCollectionDetailName == conditionName).FirstOrDefault();

                if (resultCondition != null)
                {
                    CreateScannerToolWindow(Constants.IGNITE_SCANNER, true, false);
                    // Conditions are reset before the matched set is added, so earlier conditions
                    // are not kept. IsMentor is cleared before the add.
                    MainWindow.Reference.ucScanner.ResetScannerConditions();
                    bool isIgniteExpanded = IsExpandedIgniteCondition(Constants.IGNITE_SCANNER, true);
                    MainWindow.Reference.ucScanner.IsMentor = false;
                    MainWindow.Reference.ucScanner.AddConditionsFromPreDefinedConditions(resultCondition.ConditionSetName, resultCondition.IsFromMentor, resultCondition.ConditionTag);

                    break;
                }
            }
        }

        /// <summary>
        /// Opens or reuses a market watch tab docked in tabbedMdiContainer. If no control is given, a new one is
        /// created and stored on the main window. Returns null on any exception.
        /// </summary>
        public ToolWindow CreateMarketWatchToolWindow(MarketWatchControl marketWatchControl, string toolWndKey,
            string caption = null, IEnumerable<MarketWatchItem> scripList = null, 
            string layoutName = null, bool isViaShortCut = false, bool isPredefined = false, bool isImportScrip = false)
        {
            try
            {
                if (marketWatchControl == null)
                {
                    marketWatchControl = ScreenUtils.CreateMarketWatchUserControl(true);
                    MainWindow.Reference.wndMarketWatch = marketWatchControl;
                }
                ToolWindow toolWndMarketWatch;
                if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    toolWndMarketWatch = Docking.CreateToolWindow();
                    dockSiteMain.ToolWindows.Add(toolWndMarketWatch);
                    // With no caption, the key is used. The name is sanitised because a WPF
                    // element Name must be a valid identifier, while the key may contain spaces or
                    // symbols.
                    toolWndMarketWatch.Caption = caption ?? toolWndKey;
                    toolWndMarketWatch.Key = toolWndKey;
                    toolWndMarketWatch.Name = UTLGlobal.ReplaceSpecialCharacter(toolWndKey);
                    toolWndMarketWatch.AllowDock = AnchorableDockModes.None;
                    // The watch named "MarketWatch" cannot be closed.
                    if (marketWatchControl.DiffMWName == "MarketWatch")
                    {
                        toolWndMarketWatch.CanClose = false;
                    }
                    Logger.Logger.LogWrite("In CreateMarketWatchToolWindow toolwindow created" + toolWndKey);

                    toolWndMarketWatch.Language = XmlLanguageHelper.MainWindowLanguage.CurrentLanguage;
                    // When Ctrl is held, the content is set before docking and the tab is not
                    // selected, so the new watch opens in the background. Otherwise it is docked
                    // first, then filled and selected.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        toolWndMarketWatch.Content = marketWatchControl;
                        Docking.DockToolWindow(toolWndMarketWatch, tabbedMdiContainer, Direction.Content);
                    }
                    else
                    {
                        Docking.DockToolWindow(toolWndMarketWatch, tabbedMdiContainer, Direction.Content);
                        toolWndMarketWatch.Content = marketWatchControl;
                        toolWndMarketWatch.IsSelected = true;
                    }
                    toolWndMarketWatch.KeyUp += ToolWindow_KeyUp;
                    toolWndMarketWatch.GotFocus += this.ToolWndMarketWatch_GotFocus;
                }
                else
                {
                    toolWndMarketWatch = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);

                    Logger.Logger.LogWrite("In CreateMarketWatchToolWindow key matching Toolindow key"+toolWndKey+Environment.StackTrace);

                    toolWndMarketWatch.Content = marketWatchControl;

                    // The handlers are attached again on every reuse. Repeated calls therefore
                    // raise KeyUp and GotFocus once per attachment.
                    toolWndMarketWatch.KeyUp += ToolWindow_KeyUp;
                    toolWndMarketWatch.GotFocus += this.ToolWndMarketWatch_GotFocus;
                }



                UATMarketWatch uatData = UATUtils.CreateUATMarketWatch();
                uatData.LayoutName = layoutName;
                uatData.IsPredefined = isPredefined;
                uatData.ImportScripListUsed = isImportScrip;
                uatData.WatchName = caption;
                // Scrips are joined with ", " using each item's ToString. A null list records an
                // empty string.
                uatData.Scrips = scripList == null ? string.Empty : string.Join(", ", scripList);
                uatData.DiffMWname = marketWatchControl.DiffMWName;
                
                UATUtils.AddUATUsageData(uatData);
                return toolWndMarketWatch;

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(ex);
                return null;
            }
        }
    }
}
