using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.StrategySetting;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The strategy watch's and strategy monitor's hook-ups to the strategy setting screen: the strategy block of
    /// MainWindow.InitializeContextMenuEvents (the context menu's items, then InitializeContextMenuEventsForStrategyMarketWatch),
    /// the watch's handlers that NewStrategyMarketWatch hooks (the names they read are the ribbon's: execute_F4_2 the menu's
    /// CreateStrategySettingForm, execute_F7 the
    /// strategy monitor's DisplayStgyMonitor, execute_ctl_F4_1 the load's CreateAndAddToolWindow_LoadStrategyMarketWatchScrip,
    /// execute_CTRL_F3 the save's OpenBestRateBuySell, AddCombitionation the menu's CreateStrategyCombinationForm, the
    /// session's FillMode/RemoveScrips the feed's AddRemoveScripsInStgyMarketWatch/SubscribeUnsubscribeScrip, GetFileTitle
    /// Path.GetFileNameWithoutExtension, the dynamic message the window's resource of that key) and the edit
    /// of a monitored strategy (its tool window the settings one, its form filled by EditStrategy).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The strategy watch's context menu items, hooked once when the window is made.</summary>
        private void InitializeContextMenuEventsForStrategyMarketWatch()
        {
            //Start For Strategy
            stgycontextMenu.mnuItemAddComb.Click += new System.Windows.RoutedEventHandler(mnuItemAddComb_Click);
            stgycontextMenu.mnuItemRemoveComb.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveComb_Click);
            stgycontextMenu.mnuItemRemoveCombs.Click += new System.Windows.RoutedEventHandler(mnuItemRemoveCombs_Click);
            stgycontextMenu.mnuItemSaveStgyScripList.Click += new System.Windows.RoutedEventHandler(mnuItemSaveStgyScripList_Click);
            stgycontextMenu.mnuItemLoadStgyScripList.Click += new System.Windows.RoutedEventHandler(mnuItemLoadStgyScripList_Click);
            stgycontextMenu.mnuItemSaveToFileStgy.Click += new System.Windows.RoutedEventHandler(mnuItemSaveToFileStgy_Click);
            stgycontextMenu.mnuItemViewMarketDepthStgy.Click += new System.Windows.RoutedEventHandler(mnuItemViewMarketDepthStgy_Click);
            stgycontextMenu.mnuItemStrategySetting.Click += new System.Windows.RoutedEventHandler(mnuItemStrategySetting_Click);
            stgycontextMenu.mnuItemstgyMonitor.Click += new System.Windows.RoutedEventHandler(mnuItemstgyMonitor_Click);
            //End
        }

        private void stgymktWatchControl_OnStgySettingShortcuthancler(object shortcutkey)
        {
            CreateStrategySettingForm();
        }

        private void stgymktWatchControl_OnStgyMonitorShortcut(object shortcutkey)
        {
            DisplayStgyMonitor();
        }
        private void stgymktWatchControl_OnLoadScripShortCut(object shortcutkey)
        {
            CreateAndAddToolWindow_LoadStrategyMarketWatchScrip();
        }
        private void stgymktWatchControl_OnAddCombinatioons(object shortcutkey)
        {
            CreateStrategyCombinationForm();
        }
        private void stgymktWatchControl_OnSaveScripListShortCut(object shortcutkey)
        {
            OpenBestRateBuySell();
        }
        public void stgymktWatchControl_OnAddInMarketWatch(StrategyMarketWatchControl sender, AddStgyScripControl.CScripCombination comb, string caption)
        {
            try
            {
                // The mode is filled before the UI update, and on any thread.
                TradeTigerClient.Reference.FeedServerExchanges.AddRemoveScripsInStgyMarketWatch(sender, comb, true);

                // Title, caption and the Delete state are updated only on the UI thread; off that
                // thread, the queued delegate is empty, so none of them change.
                if (Thread.CurrentThread == this.Dispatcher.Thread)
                {
                    // The indexer is expected to give null for an unknown key, which skips the
                    // caption update.
                    if (dockSiteMain.ToolWindows[sender.ToolWindowKey] != null)
                    {
                        dockSiteMain.ToolWindows[sender.ToolWindowKey].Title = caption;
                        dockSiteMain.ToolWindows[sender.ToolWindowKey].Caption = caption;
                    }
                    if (sender.gridControl.VisibleRowCount > 0)
                    {
                        IsDeleteActiveControlSetEnable(true);
                    }
                    else
                    {
                        IsDeleteActiveControlSetEnable(false);
                    }
                }
                else
                {
                    System.Windows.Threading.DispatcherOperation op = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                    {

                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        public void stgymktWatchControl_OnScripListSaved(string MktName, string fileName)
        {
            try
            {
                string saveFileName = string.Empty;
                string fileNameTitle = Path.GetFileNameWithoutExtension(fileName);
                // Keeps only the text after the last '#'. For example, a title of grp#Banks
                // becomes Banks.
                if (fileNameTitle.Contains('#'))
                {
                    string[] split = fileNameTitle.Split(new Char[] { '#' });
                    int len = split.Count();
                    fileNameTitle = split[len - 1];
                }
                saveFileName = fileNameTitle;
                // The title is computed before this check, so GetFileNameWithoutExtension receives fileName even
                // when it is null or empty.
                if (!string.IsNullOrEmpty(fileName))
                {
                    // Renames the first MarketWatch-kind tool window, which need not be the panel
                    // that saved the list.
                    var toolWindow = dockSiteMain.ToolWindows.FirstOrDefault(t => t.ToolWindowKind == ToolWindowKind.MarketWatch);
                    if (toolWindow != null)
                    {
                        toolWindow.Title = (saveFileName);
                        toolWindow.Caption = saveFileName;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Removes the given scrips from the session graph collection unless the list is the
        /// all-market-watch list, whose name causes nothing to be removed.
        /// </summary>
        public void stgymktWatchControl_OnMultipleScripRemoved(object sender, String mktName, List<MarketWatchItem> marketWatchItems)
        {

            List<MarketWatchItem> delSrips = new List<MarketWatchItem>();
            try
            {
                // marketWatchItems must not be null; a null list throws and is logged.
                marketWatchItems.ForEach(mwItem =>
                {

                    if (mktName != TryFindResource("ALLMARKETWATCH") as string)
                        delSrips.Add(mwItem);
                });
                if (delSrips.Count > 0)
                {
                    List<MarketWatchItem> removedScrips = TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(delSrips, false, Constants.TTModules.StrategyMarketWatch);
                }

            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Enables or disables the strategy tab's Remove button (the strategy watch's add and its rows: a watch with no
        /// rows has nothing to remove).
        /// </summary>
        private void IsDeleteActiveControlSetEnable(bool isEnabled)
        {
            sbtnRemoveStgyScrip.IsEnabled = isEnabled;
        }

        void stgyMonitor_OnEditStgy(CStrategyMaster oStgyMaster)
        {
            try
            {
                // The edit window is opened before it is filled, so StgySettingWindow exists when
                // EditStrategy runs; iseditStgySetting marks the later save as
                // an edit.
                CreateStgySettingToolWindow(Constants.kSettings);

                TradeTigerClient.Reference.StgySettingWindow.EditStrategy(oStgyMaster);
                TradeTigerClient.Reference.iseditStgySetting = true;
                GlobalMethods.ManageWindowState(this, Constants.kSettings, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GetType().Name, Logger.Logger.GetCurrentMethod(), ex);
            }
        }
    }
}
