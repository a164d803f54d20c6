using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Windows = System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
  
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Windows.Window
    {
        public void MWLoadStgyScripList()
        {
            try
            {
                string strStrategyWatchFolder = FoldersPath.Reference.StrategyWatchFolder;

                // Creates the strategy-watch folder first so the dialog can open in it even on a
                // first run.
                if (!Directory.Exists(strStrategyWatchFolder))
                {
                    DirectoryInfo diDirectoryInfo = Directory.CreateDirectory(strStrategyWatchFolder);
                }

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.InitialDirectory = strStrategyWatchFolder;
                openFileDialog.Filter = Languages.GetResourceString(Localization.StringResources.Strategy_Market_Watch_File);

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string strFileExt = Path.GetExtension(openFileDialog.FileName).ToString();
                    string strFileName;
                    // When the chosen path does not exist, the typed text becomes the watch name
                    // and the path is rebuilt inside the strategy-watch folder with the resource's
                    // bin extension.
                    if (File.Exists(openFileDialog.FileName))
                    {
                        strFileName = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                    }
                    else
                    {
                        strFileName = openFileDialog.FileName;
                        openFileDialog.FileName = string.Concat(FoldersPath.Reference.StrategyWatchFolder, openFileDialog.FileName, Languages.GetResourceString(Localization.StringResources.dotBin));
                    }

                    // Creating the control makes it the last focused watch, so the caption is
                    // copied to the tool window registered under that key.
                    Pelralix.TradeTiger.StrategyMarketWatch.StrategyMarketWatchControl optionChainWindow = CreateStrategyMarketWatchControl(strFileName, true);
                    dockSiteMain.ToolWindows[Constants.LastFocusedStgyMarketWatch].Caption = optionChainWindow.Caption;

                    // Files with the old extension go through the legacy reader; otherwise the
                    // second flag is true only when a sibling file with the current extension and
                    // the same base name exists.
                    if (strFileExt == FileExtension.strgyWatchOld)
                    {
                        StrategyMarketWatchControl.FillOldStrategyScripsFromFile(optionChainWindow, openFileDialog.FileName, false, false);
                    }
                    else if (File.Exists(string.Concat(Path.GetDirectoryName(openFileDialog.FileName), @"\", strFileName, FileExtension.strgyWatch)))
                    {
                        StrategyMarketWatchControl.FillStrategyScripsFromFile(optionChainWindow, openFileDialog.FileName, true, false);
                    }
                    else
                    {
                        StrategyMarketWatchControl.FillStrategyScripsFromFile(optionChainWindow, openFileDialog.FileName, false, false);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        private void CreateSheruAmiStgySettingForm()
        {
            try
            {
                this.ShowWindow_SheruAmiStrategySetting(Languages.GetResourceString(Localization.StringResources.SHERUAMI_SETTINGS));
                TradeTigerClient.Reference.SheruAmiSettingWindow.LoadScripMaster(Languages.GetResourceString(Localization.StringResources.SHERUAMI), TradeTigerClient.Reference.FeedServerExchanges.NFExchange.DicScripMaster);
                JiffyCam.CreateSheruAmiSettingWindow(ToolwindowKeys.STRATEGY_SETTING_WINDOW);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }
        public void CreateSheruAmiStgySettingToolWindow(string toolWndKey)
        {
            try
            {
                ToolWindow tw = null;
                // The settings control is created once and kept on JiffyCam; later calls reuse it
                // and its loaded state.
                if (TradeTigerClient.Reference.SheruAmiSettingWindow == null)
                {
                    TradeTigerClient.Reference.SheruAmiSettingWindow = new SheruAmiSettingControl();
                    TradeTigerClient.Reference.SheruAmiSettingWindow.KeyUp += ToolWindow_KeyUp;
                }
                // The tool window is also built only once per key; afterwards the existing window
                // gets the control again and reloads settings.
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    tw = new ToolWindow();
                    tw.KeyDown += ToolWindow_KeyUp;
                    // Starts collapsed and is floated below, so it never shows docked first.
                    tw.Visibility = Visibility.Collapsed;
                    tw.Content = TradeTigerClient.Reference.SheruAmiSettingWindow;
                    // CanDrag is set twice; the later false is the value that applies.
                    tw.CanDrag = true;
                    tw.CanBecomeDocument = false;
                    tw.CanClose = false;
                    tw.CanDockRight = false;
                    tw.CanDockLeft = false;
                    tw.CanDockBottom = false;
                    tw.CanAutoHide = false;
                    tw.CanDrag = false;
                    tw.CanAttach = false;
                    tw.CanDockTop = true;
                    tw.Name = toolWndKey;
                    tw.Tag = toolWndKey;
                    tw.MdiTabIndex = 0;
                    tw.Caption = Languages.GetResourceString(Localization.StringResources.SheruAmi_Strategy_Settings);
                    // The window must be in the collection before Float is called, since it floats
                    // within the docking site.
                    dockSiteMain.ToolWindows.Add(tw);
                    // Centres a 730 by 500 window using fixed offsets of 140 and 160 from screen
                    // centre, e.g. on a 1920 by 1080 screen the top-left lands at 820, 380.
                    tw.Float(new Point(SystemParameters.PrimaryScreenWidth / 2 - 140, SystemParameters.PrimaryScreenHeight / 2 - 160), new Size(730, 500));
                    bool blnActive = tw.IsSelectedTab;
                    TradeTigerClient.Reference.SheruAmiSettingWindow.LoadSettings();
                }
                else
                {
                    tw = dockSiteMain.ToolWindows[toolWndKey];
                    tw.Content = TradeTigerClient.Reference.SheruAmiSettingWindow;
                    bool blnActive = tw.IsSelectedTab;
                    TradeTigerClient.Reference.SheruAmiSettingWindow.LoadSettings();
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        public void ShowSheruAmiMonitor(List<MarketWatchItem> lstmkt)
        {
            try
            {
                // The passed list is not used; the monitor always opens with no strategy, so
                // positions are requested for all clients.
                ToolWindow tWndRef = CreateSheruAmiMonitorToolWindow(ToolwindowKeys.SHERUAMI_MONITOR_WINDOW, null);
                tWndRef.Caption = Languages.GetResourceString(Localization.StringResources.Strategy_Monitor);
                tWndRef.Title = Languages.GetResourceString(Localization.StringResources.Strategy_Monitor);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        public ToolWindow CreateSheruAmiMonitorToolWindow(string toolWndKey, CAmiStrategyMaster stgy = null)
        {
            try
            {
                // The monitor and its event wiring are created together on first use, so handlers
                // are attached only once.
                if (sheruAmiMonitor == null)
                {
                    RegisterAmiControlEvents();
                }
                ToolWindow tw;
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    tw = new ToolWindow();                    
                    tw.Content = sheruAmiMonitor;
                    tw.Name = toolWndKey;
                    tw.Tag = toolWndKey;
                    tw.MdiTabIndex = 0; 
                    tw.Caption = toolWndKey;
                    tw.Title = toolWndKey;
                    tw.MouseMove += ToolSheruAmiMonitorr_MouseMove;
                    tw.KeyDown += ToolSheruAmiMonitorr_KeyDown;
                    tw.GotFocus += ToolSheruAmiMonitorr_GotFocus;
                    dockSiteMain.ToolWindows.Add(tw);
                    // Docks into the content area so the monitor opens as a document tab rather
                    // than a side panel.
                    tw.Dock(tabbedMdiContainer, Direction.Content);
                    tw.Show();
                    // A null strategy requests positions for all clients; otherwise only that
                    // strategy's positions are requested.
                    if (stgy == null)
                    {
                        sheruAmiMonitor.SendAmiRequestForClientPositions();
                    }
                    else
                    {
                        sheruAmiMonitor.SendAmiRequestForClientPositions(stgy);
                    }
                    
                }
                else
                {
                    // Reusing an existing window docks it again and refreshes positions, so
                    // reopening always reloads data.
                    tw = dockSiteMain.ToolWindows[toolWndKey];
                    tw.Dock(tabbedMdiContainer, Direction.Content);
                    tw.Content = sheruAmiMonitor;
                    tw.Show();
                    bool blnActive = tw.IsSelectedTab;
                    if (stgy == null)
                    {
                        sheruAmiMonitor.SendAmiRequestForClientPositions();
                    }
                    else
                    {
                        sheruAmiMonitor.SendAmiRequestForClientPositions(stgy);
                    }
                }
                return tw;
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
                // Returns null on error, which callers that set Caption at once must allow for.
                return null;
            }
        }

        internal void RegisterAmiControlEvents()
        {
            // Replaces the monitor instance; calling this again would create a second monitor and
            // leave the old one's handlers attached.
            sheruAmiMonitor = new SheruAmiMonitor();

            // Event Handler Implimentation
            sheruAmiMonitor.OnStartAllStgy += sheruAmiMonitor_OnStartAllStgy;
            sheruAmiMonitor.OnStartStgy += sheruAmiMonitor_OnStartStgy;
            sheruAmiMonitor.OnStopAllStgy += sheruAmiMonitor_OnStopAllStgy;
            sheruAmiMonitor.OnStopStgy += sheruAmiMonitor_OnStopStgy;
            sheruAmiMonitor.OnEditStgy += sheruAmiMonitor_OnEditStgy;
            sheruAmiMonitor.OnDeleteStgy += sheruAmiMonitor_OnDeleteStgy;
            sheruAmiMonitor.OnModifyCancelOrder += sheruAmiMonitor_OnModifyCancelOrder;
            sheruAmiMonitor.OnOpenReports += sheruAmiMonitor_OnOpenReports;
        }

        void sheruAmiMonitor_OnOpenReports(string rptType)
        {
            try
            {
                // Report names arrive as text from the monitor; short and display forms are both
                // accepted, and unknown names do nothing.
                if ((rptType == "Log") || (rptType == "Client Profile"))
                {
                    this.ShowUserLogin(false);
                }
                else if ((rptType == "Order") || (rptType == "Order"))
                {
                    // Report kinds are passed as strings: 1 for orders, 2 for positions and trade
                    // book, 3 for pending orders.
                    this.LoadPlaneOrderReportToolWindow(Convert.ToString(1), false);
                }
                else if ((rptType == "QtyPos") || (rptType == "Client Positions") || (rptType == "Client TradeBook"))
                {
                    this.LoadPlaneOrderReportToolWindow(Convert.ToString(2), false);
                }
                else if ((rptType == "PendingOrder") || (rptType == "Pending Orders"))
                {
                    this.LoadPlaneOrderReportToolWindow(Convert.ToString(3), false);
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        void sheruAmiMonitor_OnModifyCancelOrder(IOrder iOrder, OrderInvoke cmd = OrderInvoke.NONE)
        {
            try
            {
                // Modify and cancel share one send path; cmd chooses the action, and NONE is the
                // default when the monitor gives none.
                JiffyCam.SendOrderToExchange(iOrder, null, cmd, 0);
            } 
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        void sheruAmiMonitor_OnDeleteStgy(CAmiStrategyMaster stgy)
        {
            try
            {
                SheruAmiManager.GetInstance().DeleteStrategy(stgy);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        void sheruAmiMonitor_OnEditStgy(CAmiStrategyMaster stgy)
        {            
            try
            {
                this.ShowWindow_SheruAmiStrategySetting(Languages.GetResourceString(Localization.StringResources.SHERUAMI_SETTINGS));
                TradeTigerClient.Reference.SheruAmiSettingWindow.EditStrategySetting(stgy);
                // The edit flag is set before the window is created so the setting window opens in
                // edit mode rather than as a new strategy.
                JiffyCam.iseditAmiStgySetting = true;
                JiffyCam.CreateSheruAmiSettingWindow(ToolwindowKeys.SHERUAMI_MONITOR_WINDOW);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        void sheruAmiMonitor_OnStopStgy(CAmiStrategyMaster stgy)
        {
            try
            {
                // A strategy already cached by id has its entry replaced and is restarted with the
                // monitor's copy before the manager stops it.
                if (JFGlobalVariables.Instance.kStgyidvStrategyMaster.ContainsKey(stgy.StgyMasterId))
                {
                    JFGlobalVariables.Instance.kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
                    JFGlobalVariables.Instance.AmiRestartStrategy(stgy);
                }
                // Stop runs before UpdateStrategy, so the update saves the stopped state.
                SheruAmiManager.GetInstance().StopStrategy(stgy.StgyMasterId);
                SheruAmiManager.GetInstance().UpdateStrategy(stgy);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        void sheruAmiMonitor_OnStopAllStgy(List<CAmiStrategyMaster> stgyList)
        {
            foreach (CAmiStrategyMaster stgy in stgyList)
            {
                // The try is per item so one failing strategy does not stop the rest of the list
                // from being processed.
                try
                {
                    if (JFGlobalVariables.Instance.kStgyidvStrategyMaster.ContainsKey(stgy.StgyMasterId))
                    {
                        JFGlobalVariables.Instance.kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
                        JFGlobalVariables.Instance.AmiRestartStrategy(stgy);
                    }
                    SheruAmiManager.GetInstance().StopStrategy(stgy.StgyMasterId);
                    SheruAmiManager.GetInstance().UpdateStrategy(stgy);
                }
                catch (Exception ex)
                {
                    _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
                }
            }
        }

        void sheruAmiMonitor_OnStartStgy(CAmiStrategyMaster stgy)
        {
            try
            {
                // Same refresh of the cached entry as in stop, so a start always uses the
                // monitor's latest settings.
                if (JFGlobalVariables.Instance.kStgyidvStrategyMaster.ContainsKey(stgy.StgyMasterId))
                {
                    JFGlobalVariables.Instance.kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
                    JFGlobalVariables.Instance.AmiRestartStrategy(stgy);
                } 
                // Start runs before UpdateStrategy, so the update saves the running state.
                SheruAmiManager.GetInstance().StartStrategy(stgy.StgyMasterId);
                SheruAmiManager.GetInstance().UpdateStrategy(stgy);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        void sheruAmiMonitor_OnStartAllStgy(List<CAmiStrategyMaster> stgyList)
        {
            foreach (CAmiStrategyMaster stgy in stgyList)
            {
                try
                {
                    if (JFGlobalVariables.Instance.kStgyidvStrategyMaster.ContainsKey(stgy.StgyMasterId))
                    {
                        JFGlobalVariables.Instance.kStgyidvStrategyMaster[stgy.StgyMasterId] = stgy;
                        JFGlobalVariables.Instance.AmiRestartStrategy(stgy);
                    }
                    SheruAmiManager.GetInstance().StartStrategy(stgy.StgyMasterId);
                    SheruAmiManager.GetInstance().UpdateStrategy(stgy);
                }
                catch (Exception ex)
                {
                    _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
                }
            }
        }

        public void SheruAmibroker_OnSendRequestScript(List<MarketWatchItem> lstMkt)
        {
            // An empty list sends no depth request; the generated list is not used further here.
            if (lstMkt.Count > 0)
            {
                List<MarketWatchItem> lstMarketWatch = JiffyCam.GlobalData.MarketDepthGenerator(lstMkt, true, Constants.TTModules.NF_SHERUAMBROKER_CONTROL);
            }
        }

        public void ToolSheruAmiMonitorr_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Called on every mouse move over the monitor window with an argument of 0.
            Win32ErrorCodes.FTVersion32(0);
        }
    }
}
