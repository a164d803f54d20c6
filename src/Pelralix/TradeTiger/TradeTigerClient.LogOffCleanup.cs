using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
  public sealed partial class TradeTigerClient
  {
    /// <summary>
    /// Runs every logoff step in a fixed order inside one try. Any exception that is not caught by
    /// an inner try skips all remaining steps and is only logged. The finally block always runs, so
    /// the workspace reset, the cache cleanup and the SessionID of -1 are applied even after a
    /// failure part way through.
    /// </summary>
    public void LoggedOff()
    {
      try
      {
        if (this.TSHandler != null)
          this.TSHandler.CleanUpTsController(new bool?());
        ThreadSafeDictionary.EmptyTheDictionary(lib.dicMclxComCurrScrip);
        this.cn = false;
        Constants.IsATCDataDownloaded = false;
        Constants.IsStockViewDeltaDownloaded = false;
        Constants.IsProcessStockViewRequest = false;
        Constants.IgniteReq = false;
        Constants.IsAlertReqSent = false;
        Constants.IsCAReqSent = false;
        Constants.IsControlledTradesRights = false;
        this.IsStayLoggedOff = false;
        this.cl = false;
        this.cm = false;
        GraphContainer.lstIntervalData = null;
        MainWindow.Reference.DataLogCleaningProcess();
        MainWindow.Reference.ProcessStockViewModule();
        UserInfo.OnExitProcessUserInfo(TradeTigerClient.Reference);
        GeneralEvents.Reference.LogInfo("MainWindow.Reference.ProcessStockViewRequest(this, false) logoff");
        MainWindow.Reference.ProcessStockViewRequest(false);
        ParentPanelOrder.OnExitProcessOrder(this);
        EquityTabViewModel.OnExitProcessTS();
        if (MainWindow.Reference.TradeConfirmationWindow != null)
          CommonUtility.SetVisibility(MainWindow.Reference.TradeConfirmationWindow, Visibility.Collapsed, null, null, null, null);
        MainWindow.Reference.ProcessMarketWatchModule();
        Constants.IsTopbarReqSent = false;
        FeedHandler.OnExitProcessMarketWatch(this, TopBarData.lstMarketIndex, false, true);
        RP.OnExitMenuBar(null);
        WM.OnLoggOff(this);
        // Only portfolio-manager sessions hold these share quantity, execution and scanner
        // resources.
        if (UserInfo.LoginUser == Constants.User.PortfolioManager)
        {
          Sharequantity.CleanUp(Sharequantity.Instance);
          ExecutorView.CleanUpSciExecution(Sharequantity.Instance);
          ScannerView.CleanUp();
        }
        // Saves the workspace, alerts and chart state while the windows are still open. The alert
        // controls and market watch windows are closed only after this.
        this.SaveOnLogoff();
        this.OnLogoutTsCleanup();
        VanillaOptSummary.OnExitProcessMarketWatch(null);
        this.CloseAlertControls();
        CommonUtility.ClearTabCtrlBinding(this, false);
        // Admin users only.
        if (UserInfo.UserType == Constants.UserType.Admin)
          MainWindow.Reference.ForciblyDisconnect(false);
        Constants.IsTerminalLocked = false;
        this.isSaveOnLoggoff = true;
        CommonUtility.UpdateMarginFloaterDelegate(MainWindow.Reference, false);
        WM.UpdateMarketWatchOnExitProcess(MainWindow.Reference, false);
        MainWindow.Reference.CheckToDisplayORHideSBMsgInWorkspace(false);
        if (MainWindow.Reference.BSOrderBookWindow != null)
          MainWindow.Reference.BSOrderBookWindow.Close();
        if (MainWindow.Reference.ChangeMyFeedWindow != null)
          MainWindow.Reference.ChangeMyFeedWindow.Close();
        if (MainWindow.Reference.NewsWindow != null)
          CommonUtility.CleanUpWindow(MainWindow.Reference.NewsWindow);
        if (MainWindow.Reference.PriceAlertWindow != null)
          MainWindow.Reference.PriceAlertWindow.Close();
        if (this.FOTurnOverSummaryWindow != null)
          this.FOTurnOverSummaryWindow.Close();
        // Cleared whether or not the window existed, so the next session never reuses a closed
        // window.
        this.FOTurnOverSummaryWindow = null;
        MainWindow.Reference.RemoveOrderAlertWindows();
        MainWindow.Reference.CleanupClientListButton();
        // Admin users only: the user data file is deleted, on top of the save done earlier.
        if (UserInfo.UserType == Constants.UserType.Admin)
          CommonUtility.DeleteFile(Constants.UserDataPath + "");
        // Market watch tool windows may be closed asynchronously, after the rest of LoggedOff has
        // carried on.
        this.CloseMarketWatchWindows();
        if (TradeTigerClient.Reference.UcOptionSheet != null)
          TradeTigerClient.Reference.UcOptionSheet.ClearControllerView();
        MainWindow.Reference.imageIndex = 329;
        MainWindow.Reference.imageIndexMF = 422;
        // The dispatcher's thread owns the WPF controls. Off that thread the change is marshalled
        // with the synchronous Invoke, so it has finished before logoff moves on. On that thread
        // it is applied directly.
        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
        {
          MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => MainWindow.Reference.TradeConfirmationWindow.tbdpAlert.Visibility = Visibility.Collapsed));
        }
        else
        {
          MainWindow.Reference.TradeConfirmationWindow.tbdpAlert.Visibility = Visibility.Collapsed;
        }
        this.StopUnlockTimer();
        CommonUtility.CloseWindow(MainWindow.Reference.ResearchMessage, true);
        // Off the UI thread, CloseAddScripWindow does the close. On the UI thread the window is
        // closed and the field is cleared here, so the next session creates a new one.
        if (this.AddScripWindow != null)
        {
          if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
          {
            MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.CloseAddScripWindow));
          }
          else
          {
            this.AddScripWindow.Close();
            this.AddScripWindow = null;
          }
        }
        // Uses the synchronous Invoke, so the lock layout is restored before the order window is
        // hidden and the feeds are torn down.
        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
        {
          MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(TradeTigerClient.ResetLockLayout));
        }
        else
        {
          TradeTigerClient.ResetLockLayout();
        }
        if (this.oNormalOrderWindow != null)
        {
          // Invoke is called without a thread check. On the dispatcher thread, Invoke runs the
          // delegate inline, so both paths work.
          MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.HideNormalOrderWindow));
        }
        IndicesView.ResetStaticVariables();
        Constants.IsDynaReq = false;
        if (this.BulkOrderControl != null)
          this.BulkOrderControl.CleanUp();
        if (this.AdvanceBulkOrderWindow != null)
          this.AdvanceBulkOrderWindow.CleanUp();
        Constants.NCMktStatus = string.Empty;
        Constants.NFMktStatus = string.Empty;
        Constants.BCMktStatus = string.Empty;
        Constants.BFMktStatus = string.Empty;
        Constants.MXMktStatus = string.Empty;
        Constants.NXMktStatus = string.Empty;
        Constants.RNMktStatus = string.Empty;
        CommonUtility.CAClientCleanUpEvt(CorporateActionHolder.lstCADerived);
        // Has its own try so a failed disconnect is logged and the remaining feed, trade and
        // Ignite cleanup still runs.
        try
        {
          if (this.TTServer != null)
          {
            GeneralEvents.Reference.LogInfo("TradeTigerServer Disconnected - Connection Closed");
            this.TTServer.DisconnectToTTServer();
          }
        }
        catch (Exception ex)
        {
          GeneralEvents.Reference.LogError("TradeTigerServer Disconnection Fail :: Exception_Msg :: " + ex.Message);
        }
        this.dt = DateTime.MinValue;
        // Has its own try so a subscription cleanup failure does not skip the feed and trade
        // disconnects below.
        try
        {
          PurticularMarketData.CleanUp(SubscriptionManager.Reference);
        }
        catch (Exception ex)
        {
          GeneralEvents.Reference.LogError(ex.Message + ex.StackTrace);
        }
        NVASystemDetails.CleanUp(SystemConfigInfo.Reference);
        IgniteFns.onLogOff(new IgniteCallUpdate(this.OnIgniteLogOff));
        MainWindow.Reference.tabIgnite.Visibility = Visibility.Collapsed;
        IgniteFns.CleanUpLogoff(MainWindow.Reference.tabIgnite.DataContext);
        IgniteFns.CleanUpLogoff(MainWindow.Reference.UC_IgnCashIndices1.DataContext);
        IgniteFns.CleanUpLogoff(MainWindow.Reference.UC_ExchnageIndices1.DataContext);
        IgniteFns.CleanUpLogoff(MainWindow.Reference.UC_IgnVolatility.DataContext);
        IgniteFns.CleanUpLogoff(MainWindow.Reference.IgnAddIndices.DataContext);
        IgniteFns.CleanUpLogoff(MainWindow.Reference.UC_MktMovers.DataContext);
        IgniteFns.CleanUpLogoff(MainWindow.Reference.IgnFnoScanner.DataContext);
        // Within each group, the primary and secondary connections are closed first, then the
        // subscriber for each exchange is cleaned. Every item is null-checked because only the
        // exchanges in use were created.
        if (this.FeedServer != null)
        {
          if (this.FeedServer.PrimClient != null)
            this.FeedServer.PrimClient.Disconnect(false);
          if (this.FeedServer.SecClient != null)
            this.FeedServer.SecClient.Disconnect(false);
          if (this.FeedServerExchanges.NCExchange != null)
            this.FeedServerExchanges.NCExchange.CleanUp();
          if (this.FeedServerExchanges.BCExchange != null)
            this.FeedServerExchanges.BCExchange.CleanUp();
          if (this.FeedServerExchanges.NFExchange != null)
            this.FeedServerExchanges.NFExchange.CleanUp();
          if (this.FeedServerExchanges.BFExchange != null)
            this.FeedServerExchanges.BFExchange.CleanUp();
          if (this.FeedServerExchanges.MXExchange != null)
            this.FeedServerExchanges.MXExchange.CleanUp();
          if (this.FeedServerExchanges.NXExchange != null)
            this.FeedServerExchanges.NXExchange.CleanUp();
          if (this.FeedServerExchanges.MFExchange != null)
            this.FeedServerExchanges.MFExchange.CleanUp();
          if (this.FeedServerExchanges.RMExchange != null)
            this.FeedServerExchanges.RMExchange.CleanUp();
          if (this.FeedServerExchanges.RNExchange != null)
            this.FeedServerExchanges.RNExchange.CleanUp();
          if (this.FeedServerExchanges.GEExchange != null)
            this.FeedServerExchanges.GEExchange.CleanUp();
        }
        if (this.TradingServer != null)
        {
          if (this.TradingServer.PrimSClient != null)
            this.TradingServer.PrimSClient.Disconnect();
          if (this.TradingServer.SecSClient != null)
            this.TradingServer.SecSClient.Disconnect();
          if (this.TradingServerExchanges.NCTradeExchange != null)
            this.TradingServerExchanges.NCTradeExchange.CleanUp();
          if (this.TradingServerExchanges.BCTradeExchange != null)
            this.TradingServerExchanges.BCTradeExchange.CleanUp();
          if (this.TradingServerExchanges.NFTradeExchange != null)
            this.TradingServerExchanges.NFTradeExchange.CleanUp();
          if (this.TradingServerExchanges.BFTradeExchange != null)
            this.TradingServerExchanges.BFTradeExchange.CleanUp();
          if (this.TradingServerExchanges.MCXTradeExchange != null)
            this.TradingServerExchanges.MCXTradeExchange.CleanUp();
          if (this.TradingServerExchanges.NCDEXTradeExchange != null)
            this.TradingServerExchanges.NCDEXTradeExchange.CleanUp();
          if (this.TradingServerExchanges.MFTExchange != null)
            this.TradingServerExchanges.MFTExchange.CleanUp();
          if (this.TradingServerExchanges.MXCurrTExchange != null)
            this.TradingServerExchanges.MXCurrTExchange.CleanUp();
          if (this.TradingServerExchanges.NCCurrTExchange != null)
            this.TradingServerExchanges.NCCurrTExchange.CleanUp();
          if (this.TradingServerExchanges.GenTradeExchange != null)
            this.TradingServerExchanges.GenTradeExchange.CleanUp();
          // The trade status panel is hidden only when a trade client existed.
          MainWindow.Reference.spTradeStatus.Visibility = Visibility.Collapsed;
        }
        MainWindow.Reference.DiscConnectionProcess(false, false);
        // Has its own try so a failure here does not stop the data log sizes from being saved.
        try
        {
          DataLog.ClearDataLogCommonBag();
        }
        catch (Exception ex)
        {
          GeneralEvents.Reference.LogError(ex.Message + ex.StackTrace);
        }
        // Runs after the common bag is cleared, and records DataLog.dicSize into the UAT data log
        // file. Failures are logged and logoff continues.
        try
        {
          UATDataLog uatDataLog = UATManagement.GetDataLog();
          uatDataLog.dicData = DataLog.dicSize;
          UATManagement.SaveDataFilePath(uatDataLog);
        }
        catch (Exception ex)
        {
          GeneralEvents.Reference.LogError(ex.Message + ex.StackTrace);
        }
        // Invoke is synchronous, so the client list has been cleared before the finally block
        // resets the workspace.
        if (this.oClientList != null)
        {
          MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.ClearClientList));
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogError(ex.Message + ex.StackTrace);
      }
      finally
      {
        CommonUtility.BindControlWithonfig(this);
        UserInfo.PrevLoginID = string.Empty;
        CommonUtility.UpdateDokingPaneFlag();
        CommonUtility.UnbindcontrolGlob();
        WorkspaceHelper.ResetWorkspace(WorkspaceHelper.DefaultWorkspace);
        TradeTigerClient.XMLCacheSetter();
        // -1 is set last, after everything else in the finally block, to mark that no session is
        // active.
        Constants.SessionID = -1;
      }
    }

    /// <summary>
    /// Touches WPF controls directly, so it must run on the dispatcher thread. LoggedOff only calls
    /// it there or through Invoke. Focus returns to the trade confirmation tab once the lock panel
    /// is disabled and the main content is restored.
    /// </summary>
    private static void ResetLockLayout()
    {
      MainWindow.Reference.btnLockUnLock.ToolTip = "";
      MainWindow.Reference.btnLockUnLock.Content = MainWindow.Reference.TryFindResource("");
      WM.UpdateMarketWatchOnExitProcess(MainWindow.Reference, false);
      if (MainWindow.Reference.pnlLockScreen.IsEnabled)
        MainWindow.Reference.pnlLockScreen.IsEnabled = false;
      CommonUtility.RestoreContent(MainWindow.Reference.mainContent, MainWindow.Reference.workspaceContent);
      MainWindow.Reference.TradeConfirmationWindow.Activate();
      MainWindow.Reference.TradeConfirmationWindow.tabOrderTradeConfirmation.Focus();
    }

    /// <summary>
    /// Called from LoggedOff's finally block, so tagging caches are cleared even when the logoff
    /// cleanup failed part way.
    /// </summary>
    private static void XMLCacheSetter()
    {
      CommonUtility.UpdateFlagDictionary(TradeTigerClient.Reference, false);
      if (TradeTigerClient.Reference.TradeTaggingControl != null)
      {
        TradeTigerClient.Reference.TradeTaggingControl.OnLoggoffclearcached();
        TradeTigerClient.Reference.TradeTaggingControl.OnLoggOff();
      }
      // With no dynamic tagging control there is nothing more to close.
      if (TradeTigerClient.Reference.TradeTaggingDynamicControl == null)
        return;
      if (TradeTigerClient.Reference.TradeTaggingDynamicControl.IsEnabled)
        TradeTigerClient.Reference.TradeTaggingDynamicControl.Close();
    }

    /// <summary>
    /// Every failure is caught and logged, so logoff carries on even if saving fails. A failure
    /// partway skips the saves that follow it.
    /// </summary>
    private void SaveOnLogoff()
    {
      try
      {
        CommonUtility.SaveWorkspace(this);
        this.CloseAlertWindows();
        AlertHelper.SaveAlerts(Global.AlertList.SerializedAlerts);
        ChartHelper.SaveATRData(frmStudy.ATRDailyDAta);
        // With no ChartSettings instance only the last-viewed charts and time frames go unsaved.
        // The workspace, alerts and ATR data are already written.
        if (ChartSettings.Instance == null)
          return;
        if (ChartSettings.Instance.lstLastViewd10Charts != null)
          ChartSettings.SaveLastViewedCharts(ChartSettings.Instance.lstLastViewd10Charts);
        if (ChartSettings.Instance.ocLastViewed4TimeFrames != null)
          ChartSettings.SaveLastViewedTimeFrames(ChartSettings.Instance.ocLastViewed4TimeFrames);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogError(ex.Message + ex.StackTrace);
      }
    }

    /// <summary>
    /// Each report window is null-checked because only the windows the user opened exist. An
    /// exception stops the remaining windows from being cleaned and is only logged.
    /// </summary>
    public void ClearCashRptsOnLoggOff()
    {
      try
      {
        ReportData.ClearReports(this);
        ReportData.ClearCache(ReportsClient.Instance);
        ReportData.ClearFilters(ReportData.Instance);
        ReportData.ResetReportFlags();
        ReportData.LastCustomerSelectionClient = string.Empty;
        if (this.AllCashRptWindow != null)
          this.AllCashRptWindow.OnExitProcess();
        if (this.CashOrderRptWindow != null)
          this.CashOrderRptWindow.OnExitProcess();
        if (this.CashNetPosRptWindow != null)
          this.CashNetPosRptWindow.OnExitProcess();
        if (this.CashDPSRRptWindow != null)
          this.CashDPSRRptWindow.OnExitProcess();
        if (this.cashLimitstmtRptWindow != null)
          this.cashLimitstmtRptWindow.OnExitProcess();
        if (this.cashUnsettledRptwindow != null)
          this.cashUnsettledRptwindow.OnExitProcess();
        if (this.cashShareObligationRptWindow != null)
          this.cashShareObligationRptWindow.OnExitProcess();
        if (this.cashCaObligationRptWindow != null)
          this.cashCaObligationRptWindow.OnExitProcess();
        if (this.CashDPDetailsRptWindow != null)
          this.CashDPDetailsRptWindow.OnExitProcess();
        if (this.CashSRDetailsRptWindow != null)
          this.CashSRDetailsRptWindow.OnExitProcess();
        if (this.CashIntradayLmtRptWindow != null)
          this.CashIntradayLmtRptWindow.OnExitProcess();
        if (this.AdminReportWindow != null)
          this.AdminReportWindow.OnExitProcess();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
      }
    }

    public void ClearNewReports()
    {
      try
      {
        Constants.IsDynaReq = false;
        ReportData.ClearNewReports(ReportsClient.Instance);
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogError("" + ex.Message + "" + ex.StackTrace);
      }
    }

    /// <summary>
    /// The list is cleared only after every window in it has been closed, so the next session
    /// starts with no alert windows.
    /// </summary>
    private void CloseAlertWindows()
    {
      try
      {
        foreach (AlertWindow alertWindow in MainWindow.Reference.lstAlertWindows)
        {
          if (alertWindow != null)
            alertWindow.Close();
        }
        MainWindow.Reference.lstAlertWindows.Clear();
        if (MainWindow.Reference.wndTriggerWindow != null)
          MainWindow.Reference.wndTriggerWindow.Close();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogError("" + ex.Message);
      }
    }

    private void CloseAlertControls()
    {
      try
      {
        if (this.AlertList != null)
          this.AlertList.CleanUp();
        if (this.oPriceAlertControl != null)
          this.oPriceAlertControl.OnExitProcess();
        if (this.AlertTriggerWindow != null)
          this.AlertTriggerWindow.Close();
        this.CloseOwnedWindows();
        if (this.TriggeredAlerts != null)
          this.TriggeredAlerts.Clear();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogException(ex);
      }
    }

    /// <summary>
    /// Window names are computed on the calling thread before anything is queued. The queued
    /// closure closes only the names captured at that point.
    /// </summary>
    private void CloseMarketWatchWindows()
    {
      try
      {
        List<string> windowNames = this.FeedServerExchanges.DicMarketWatchCollection.Keys.Where(TradeTigerClient.IsMarketWatchToClose).Select(TradeTigerClient.GetMarketWatchWindowName).ToList();
        // When no market watch window qualifies, nothing is queued to the dispatcher.
        if (windowNames.Count == 0 || windowNames == null)
          return;
        // BeginInvoke does not wait, so off the UI thread the windows close some time after this
        // method returns.
        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
        {
          MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
          {
            foreach (string windowName in windowNames)
            {
              ToolWindow toolWindow = CommonUtility.FindToolWindow(MainWindow.Reference.dockSiteMain.ToolWindows, windowName);
              if (toolWindow != null)
                CommonUtility.CloseToolWindow(toolWindow);
            }
          }));
        }
        else
        {
          foreach (string windowName in windowNames)
          {
            ToolWindow toolWindow = CommonUtility.FindToolWindow(MainWindow.Reference.dockSiteMain.ToolWindows, windowName);
            if (toolWindow != null)
              CommonUtility.CloseToolWindow(toolWindow);
          }
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogError("" + ex.Message);
      }
    }

    /// <summary>
    /// Disables the lock button and the unlock timer so that no unlock tick fires after logoff. Off
    /// the UI thread this is queued and is not waited for.
    /// </summary>
    private void StopUnlockTimer()
    {
      try
      {
        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
        {
          MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
          {
            MainWindow.Reference.btnLockUnLock.IsEnabled = false;
            MainWindow.Reference.UnlockTimerTick.IsEnabled = false;
          }));
        }
        else
        {
          MainWindow.Reference.btnLockUnLock.IsEnabled = false;
          MainWindow.Reference.UnlockTimerTick.IsEnabled = false;
        }
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogException(ex);
      }
    }

    public void ClearDisplayVauesProcess()
    {
      try
      {
        CommonUtility.ClearDisplayValues(this);
        SubscriptionEngine.ClearSubscriptions();
        // The per-exchange scrip subscription lists are cleared only on a valid disconnection.
        // Subscription modules and the market watch list are always cleared.
        if (Constants.IsValidDisconnection)
        {
          this.FeedServerExchanges.NCExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.NFExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.BCExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.MXExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.RMExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.NXExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.RNExchange.ScripSubscriptionList.Clear();
          this.FeedServerExchanges.BFExchange.ScripSubscriptionList.Clear();
        }
        this.MarketWatchScripSubscriptionList.Clear();
        this.FeedServerExchanges.NCExchange.SubscriptionModules.Clear();
        this.FeedServerExchanges.NFExchange.SubscriptionModules.Clear();
        this.FeedServerExchanges.BCExchange.SubscriptionModules.Clear();
        this.FeedServerExchanges.MXExchange.SubscriptionModules.Clear();
        this.FeedServerExchanges.RMExchange.SubscriptionModules.Clear();
        this.FeedServerExchanges.NXExchange.SubscriptionModules.Clear();
        if (this.MarketDepthControl != null)
          this.MarketDepthControl.CleanUp();
        MainWindow.Reference.CustId = string.Empty;
        UserInfo.RMList.Clear();
        SubscriptionEngine.ResetSubscriptionFlags(true);
        FeedHandler.ClearFeeds(this);
        OrderHandler.ClearOrders(this);
        TradeHandler.ClearTrades(this);
        PositionHandler.ClearPositions(this);
        this.ClearMarketWatchData();
        Constants.IsShowStockViewDashBoard = false;
        if (this.ScripInfoCache != null)
          this.ScripInfoCache.Clear();
        // Queues are reset after the handlers' data is cleared, so no queued order or trade
        // refills the cleared collections.
        OrderHandler.ResetOrderQueues();
        TradeHandler.ResetTradeQueues();
        MainWindow.Reference.ResetDisplayPanels();
        this.ClearOrderData();
        this.ClearTradeData();
        // Off the UI thread the controls are cleared later by a queued call, which can run after
        // the workspace data and display state below have been reset.
        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
        {
          MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.ClearDisplayControlsOnDispatcher));
        }
        else
        {
          this.ClearDisplayControls();
        }
        WorkspaceHelper.ClearWorkspaceData(WorkspaceHelper.DefaultWorkspace);
        this.ResetDisplayState();
        SubscriptionEngine.ResetExchangeStatus();
      }
      catch (Exception ex)
      {
        GeneralEvents.Reference.LogException(ex);
      }
    }

  }
}
