using ActiproSoftware.Windows.Controls.Docking;
using NSpring.Logging;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Media;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.GraphSettings;
using System.Collections.Generic;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TickQuery;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.StrategySetting;
using System.ServiceModel;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {

    /// <summary>
    /// Any report not listed here opens the cash orders report. Most cases go through the click
    /// handlers, so they open with no customer id and not from a layout.
    /// </summary>
    public void OpenCashReports(ReportsName report)
    {
      switch (report)
      {
        case ReportsName.CashOrders:
          ROrders_Click(this, null);
          break;
        case ReportsName.CashPosition:
          RNetPosition_Click(this, null);
          break;
        case ReportsName.CashLimitStatement:
          RLimitStatement_Click(this, null);
          break;
        case ReportsName.SheruFunds:
          RDSPR_Click(this, null);
          break;
        case ReportsName.CashObligation:
          RCashObligation_Click(this, null);
          break;
        case ReportsName.ShareObligation:
          RShareObligation_Click(this, null);
          break;
        case ReportsName.DpDetails:
          RDPDetails_Click(this, null);
          break;
        case ReportsName.SRDetailsReport:
          RSRDetails_Click(this, null);
          break;
        case ReportsName.IntraDayLimit:
          RIntradayLimit_Click(this, null);
          break;
        case ReportsName.UnsettledPos:
          RUnsettledPosition_Click(this, null);
          break;
        case ReportsName.EMFDPTransaction:
          RDPtoMargin_Click(this, null);
          break;
        case ReportsName.EMFToDPDetails:
          // There is no click handler for this report, so the method is called directly with no
          // customer id.
          OpenEMFToDPDetailsReport(null);
          break;
        default:
          ROrders_Click(this, null);
          break;
      }
    }

    public void ROrders_Click(object sender, RoutedEventArgs e)
    {
      OpenCashOrderReport(false);
    }

    private void RNetPosition_Click(object sender, RoutedEventArgs e)
    {
      OpenCashNetPositionReport(null, false);
    }

    private void RLimitStatement_Click(object sender, RoutedEventArgs e)
    {
      OpenCashLimitStatementRpt(null);
    }

    private void RDSPR_Click(object sender, RoutedEventArgs e)
    {
      OpenCashDpsrReport(null, false);
    }

    private void RCashObligation_Click(object sender, RoutedEventArgs e)
    {
      OpenCashObligationReport();
    }

    private void RShareObligation_Click(object sender, RoutedEventArgs e)
    {
      OpenShareObligationReport();
    }

    private void RDPDetails_Click(object sender, RoutedEventArgs e)
    {
      OpenDpDetailsReport(null);
    }

    private void RSRDetails_Click(object sender, RoutedEventArgs e)
    {
      OpenSRDetailsReport(null);
    }

    private void RIntradayLimit_Click(object sender, RoutedEventArgs e)
    {
      OpenIntraDayLimitReport(null);
    }

    private void RUnsettledPosition_Click(object sender, RoutedEventArgs e)
    {
      OpenUnsetledPosReport(null);
    }

    private void RDPtoMargin_Click(object sender, RoutedEventArgs e)
    {
      OpenEMFDetailsReport(null);
    }

    /// <summary>
    /// Opens the cash limit statement. Unlocked: runs the risk check, then opens for custID. Locked
    /// and restoring a layout: opens without an unlock prompt and without the customer, then
    /// restores the saved state. Locked otherwise: opens only if the unlock succeeds.
    /// </summary>
    public void OpenCashLimitStatementRpt(string custID, bool isFromLayout = false)
    {
      try
      {
        if (!Constants.IsTerminalLocked)
        {
          // The switch has only a true case, so when IsNewReport is false nothing opens and
          // nothing is logged.
          switch (Constants.IsNewReport)
          {
            case true:
              // The risk check must come before TraceInfo and the window. A false result stops the
              // report without tracing it.
              if (!RmsChecking(this))
                return;

              TraceInfo(Constants.WndSheruMain, ReportsName.CashLimitStatement);

              OpenNewReportWindow(ReportsName.CashLimitStatement, true, custID);
              break;
          }
        }
        else if (isFromLayout)
        {
          // A layout restore on a locked terminal skips the unlock prompt so saved windows can
          // come back at startup.
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.CashLimitStatement);

            // It is opened with false and no customer id; RestoreReport below then applies the
            // saved layout state to this window.
            OpenNewReportWindow(ReportsName.CashLimitStatement, false, null);

            // This must follow OpenNewReportWindow, because the window has to exist before its
            // layout can be restored.
            DockExtension.ActivateReport(ReportCollection, ReportsName.CashLimitStatement);
          }
        }
        else
        {
          // IsUnlockSucces is read right after the prompt, so whatever the prompt leaves in that
          // flag decides whether the report opens.
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.CashLimitStatement);
            OpenNewReportWindow(ReportsName.CashLimitStatement, true, custID);
          }
        }

      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->RLimitStatement_Click..." + ex.Message);
      }
    }

    /// <summary>
    /// Same lock, layout and risk-check flow as the cash limit statement, but this report never
    /// takes a customer id.
    /// </summary>
    public void OpenCashObligationReport(bool isFromLayout = false)
    {
      try
      {
        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.IsNewReport)
          {
            case true:
              if (!RmsChecking(this))
                return;
              TraceInfo(Constants.WndSheruMain, ReportsName.CashObligation);
              OpenNewReportWindow(ReportsName.CashObligation, true, null);
              break;
          }
        }
        else if (isFromLayout)
        {
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.CashObligation);

            OpenNewReportWindow(ReportsName.CashObligation, false, null);

            DockExtension.ActivateReport(ReportCollection, ReportsName.CashObligation);
          }
        }
        else
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.CashObligation);
            OpenNewReportWindow(ReportsName.CashObligation, true, null);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);
      }
    }

    /// <summary>
    /// Same flow as the cash obligation report, for share obligations; no customer id is passed.
    /// </summary>
    public void OpenShareObligationReport(bool isFromLayout = false)
    {
      try
      {
        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.IsNewReport)
          {
            case true:
              if (!RmsChecking(this))
                return;
              TraceInfo(Constants.WndSheruMain, ReportsName.ShareObligation);
              OpenNewReportWindow(ReportsName.ShareObligation, true, null);
              break;
          }
        }
        else if (isFromLayout)
        {
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.ShareObligation);
            OpenNewReportWindow(ReportsName.ShareObligation, false, null);

            DockExtension.ActivateReport(ReportCollection, ReportsName.ShareObligation);
          }
        }
        else
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.ShareObligation);
            OpenNewReportWindow(ReportsName.ShareObligation, true, null);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);
      }
    }

    /// <summary>
    /// Same flow as the cash limit statement. custID is passed only when the terminal is unlocked
    /// or after a successful unlock, never on a layout restore.
    /// </summary>
    public void OpenDpDetailsReport(string custID, bool isFromLayout = false)
    {
      try
      {
        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.IsNewReport)
          {
            case true:
              if (!RmsChecking(this))
                return;
              TraceInfo(Constants.WndSheruMain, ReportsName.DpDetails);
              OpenNewReportWindow(ReportsName.DpDetails, true, custID);
              break;
          }
        }
        else if (isFromLayout)
        {
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.DpDetails);
            OpenNewReportWindow(ReportsName.DpDetails, false, null);

            DockExtension.ActivateReport(ReportCollection, ReportsName.DpDetails);
          }
        }
        else
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.DpDetails);
            OpenNewReportWindow(ReportsName.DpDetails, true, custID);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->RDPDetails_Click..." + ex.Message);
      }
    }

    /// <summary>
    /// Same lock, layout and risk-check flow as the cash limit statement, for SR details.
    /// </summary>
    public void OpenSRDetailsReport(string custID, bool isFromLayout = false)
    {
      try
      {
        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.IsNewReport)
          {
            case true:
              if (!RmsChecking(this))
                return;
              TraceInfo(Constants.WndSheruMain, ReportsName.SRDetailsReport);

              OpenNewReportWindow(ReportsName.SRDetailsReport, true, custID);
              break;
          }
        }
        else if (isFromLayout)
        {
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.SRDetailsReport);
            OpenNewReportWindow(ReportsName.SRDetailsReport, false, null);

            DockExtension.ActivateReport(ReportCollection, ReportsName.SRDetailsReport);
          }
        }
        else
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.SRDetailsReport);
            OpenNewReportWindow(ReportsName.SRDetailsReport, true, custID);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->RSRDetails_Click..." + ex.Message);
      }
    }

    /// <summary>
    /// Same flow as the cash limit statement, for the intraday limit report.
    /// </summary>
    public void OpenIntraDayLimitReport(string custID, bool isFromLayout = false)
    {
      try
      {

        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.IsNewReport)
          {
            case true:
              if (!RmsChecking(this))
                return;
              TraceInfo(Constants.WndSheruMain, ReportsName.IntraDayLimit);

              OpenNewReportWindow(ReportsName.IntraDayLimit, true, custID);
              break;
          }
        }
        else if (isFromLayout)
        {
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.IntraDayLimit);

            OpenNewReportWindow(ReportsName.IntraDayLimit, false, null);

            DockExtension.ActivateReport(ReportCollection, ReportsName.IntraDayLimit);
          }
        }
        else
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.IntraDayLimit);
            OpenNewReportWindow(ReportsName.IntraDayLimit, true, custID);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->RIntradayLimit_Click..." + ex.Message);
      }
    }

    /// <summary>
    /// Unlike the reports above, a locked terminal always prompts here, even when called from a
    /// layout. The success flag is read from App, not from this window.
    /// </summary>
    public void OpenEMFToDPDetailsReport(string custID, bool isFromLayout = false)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);

          // A failed unlock ends the call before any role or report logic runs.
          if (!IsUnlockSucces)
            return;
        }

        if (Constants.IsNewReport)
        {
          // RMS users get the DP-to-pledge browser page instead of the report when IsNewDpToPledge
          // is set. That path skips the risk check and the trace.
          if (Constants.CurrentUserType == Constants.UserType.RMS && Constants.IsNewDpToPledge)
          {
            // An existing "DPPledge" document is activated rather than opened a second time,
            // because the key names a single docked window.
            if (HelperMethods.CheckAndOpenHomePage(this.dockSiteMain.DocumentWindows, "DPPledge"))
            {
              var result = HelperMethods.ActivateLayoutDocument(this, "DPPledge", true);
            }
            else
            {
              BrowserOptions options = HelperMethods.GetDefaultBrowserOptions();
              options.Url = WebLinks.DPPledge;
              options.LayoutKey = "DPPledge";
              options.LayoutTitle = "DP to pledge";
              // Opened without taking focus here; OpenDPtoPledgeLink opens the same page with
              // focus.
              options.OnFocus = false;
              // The SSO message is set on the options before the window opens so the page can
              // receive it once it loads.
              options.SetMessage("{'action':'sso', 'deviceType' : 'dr'}", "*");
              HelperMethods.ShowBrowserWindow(this, WebLinks.OpenSecure, options, null, false);
            }
          }
          else
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.EMFToDPDetails);
            OpenNewReportWindow(ReportsName.EMFToDPDetails, true, custID);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->REMFToDPDetails_Click..." + ex.Message);
      }
    }

    /// <summary>
    /// Same lock handling as OpenEMFToDPDetailsReport. RMS users with IsNewDpToPledge get the
    /// e-sign flow instead of the report, with no risk check.
    /// </summary>
    public void OpenEMFDetailsReport(string custID, bool isFromLayout = false)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);

          if (!IsUnlockSucces)
            return;
        }

        if (Constants.IsNewReport)
        {
          if (Constants.CurrentUserType == Constants.UserType.RMS && Constants.IsNewDpToPledge)
          {
            HelperMethods.OpenDigioEsign(this);
          }
          else
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.EMFDPTransaction);
            OpenNewReportWindow(ReportsName.EMFDPTransaction, true, custID);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->REMFDetails_Click..." + ex.Message);
      }
    }

    /// <summary>
    /// Same flow as the cash limit statement, for unsettled positions.
    /// </summary>
    public void OpenUnsetledPosReport(string custID, bool isFromLayout = false)
    {
      try
      {
        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.IsNewReport)
          {
            case true:
              if (!RmsChecking(this))
                return;
              TraceInfo(Constants.WndSheruMain, ReportsName.UnsettledPos);
              OpenNewReportWindow(ReportsName.UnsettledPos, true, custID);
              break;
          }
        }
        else if (isFromLayout)
        {
          if (Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.UnsettledPos);
            OpenNewReportWindow(ReportsName.UnsettledPos, false, null);

            DockExtension.ActivateReport(ReportCollection, ReportsName.UnsettledPos);
          }
        }
        else
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces && Constants.IsNewReport)
          {
            if (!RmsChecking(this))
              return;
            TraceInfo(Constants.WndSheruMain, ReportsName.UnsettledPos);
            OpenNewReportWindow(ReportsName.UnsettledPos, true, custID);
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->RUnsettledPosition_Click..." + ex.Message);
      }
    }

        /// <summary>
        /// Opens the requested derivatives report
        /// </summary>
        public void OpenDeriReports(ReportsName report, string exchange)
        {
            // Any report not listed here falls back to the all orders derivative view.
            switch (report)
            {
                case ReportsName.AllOrders:
                    OpenDerivativeReports(exchange, false);
                    break;
                case ReportsName.TurnOverDetail:
                    OpenTurnOverDetRpt(exchange, null, false);
                    break;
                case ReportsName.UtilizeDetail:
                    OpenUtilizeDetRpt(exchange, null, false);
                    break;
                case ReportsName.LimitStatement:
                    // The limit statement and obligation reports take no exchange, so the exchange
                    // argument is dropped.
                    OpenLimitStatementRpt(null, false);
                    break;
                case ReportsName.Obligation:
                    OpenObligationRpt(null, false);
                    break;
                case ReportsName.PositionAnalysis:
                    OpenPositionAnalysisReport(exchange, null, false);
                    break;
                case ReportsName.CallOptionturnover:
                    OpenCallReports(exchange, null, false);
                    break;
                default:
                    OpenDerivativeReports(exchange, false);
                    break;
            }
        }

        /// <summary>
        /// To open the cash orders report
        /// </summary>
        /// <param name="isFromLayout"></param>
        public void OpenCashOrderReport( bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked) //when Terminal is unlocked
                {
                    if (Constants.IsNewReport)
                    {
                        if (!RmsChecking(this)) return;

                        LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.CashOrders);
                        OpenNewReportWindow(ReportsName.CashOrders, true);
                    }
                }
                else
                {
                    // When locked, only a layout restore opens without unlock. It then activates
                    // the docked report itself, because the toggle update is false.
                    if (isFromLayout) 
                    {
                        if (Constants.IsNewReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.CashOrders);
                            OpenNewReportWindow(ReportsName.CashOrders, false);
                            DockExtension.ActivateReport(ReportCollection, ReportsName.CashOrders);
                        }
                    }
                    else
                    { 
                        // The report opens only if the unlock succeeded and the new report mode is
                        // on.
                        TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                        if (IsUnlockSucces && Constants.IsNewReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.CashOrders);
                            OpenNewReportWindow(ReportsName.CashOrders, true);
                        }
                    }
                    
                }
            }
            catch (Exception ex) { _log.Fatal(Constants.DNLDevoloperMsg + ex.Message + " Error Location : " + ex.Source); }
        }

        public void OpenCashNetPositionReport(string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked) //when Terminal is unlocked
                {
                    if (Constants.IsNewReport)
                    {
                        if (!RmsChecking(this)) return;

                        LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.CashNetPositions);
                        OpenNewReportWindow(ReportsName.CashNetPositions, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout) 
                    {
                        if (Constants.IsNewReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.CashNetPositions);
                            // The layout restore path drops custID, so the restored net position
                            // report opens without a customer filter.
                            OpenNewReportWindow(ReportsName.CashNetPositions, false);
                            DockExtension.ActivateReport(ReportCollection, ReportsName.CashNetPositions);
                        }
                    }
                    else
                    { 
                        TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                        if (IsUnlockSucces && Constants.IsNewReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.CashNetPositions);
                            OpenNewReportWindow(ReportsName.CashNetPositions, true, custID);
                        }
                    }
                    
                }
            }
            catch (Exception ex) { _log.Fatal(Constants.DNLDevoloperMsg + ex.ToString()); }
        }

        /// <summary>
        /// Opens the derivative position analysis report. It does nothing unless the new F&amp;O
        /// report mode is on, and it stops early when OpenReportCheckDependency returns false.
        /// </summary>
        public void OpenPositionAnalysisReport(string exchange, string custID, bool isFromLayout = false)
        {
            try
            {
                if (!Constants.IsTerminalLocked) //when Terminal is unlocked
                {
                    if (Constants.IsNewFOReport)
                    {
                        // The dependency check runs before the layout mapping, so a failed check
                        // records nothing in the layout.
                        if (!RmsChecking(this)) return;

                        LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.PositionAnalysis, null);
                        OpenNewReportWindow(ReportsName.PositionAnalysis, true, custID);
                    }
                }
                else
                {
                    // When the terminal is locked, only a layout restore may open the report
                    // without an unlock prompt. It passes no customer ID and no toggle update, and
                    // it records the exchange in the layout mapping.
                    if (isFromLayout) 
                    {
                        if (Constants.IsNewFOReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.PositionAnalysis, exchange);
                            OpenNewReportWindow(ReportsName.PositionAnalysis, false, null);
                            // A layout restore skips the toggle button update, so the docked
                            // report is brought forward here instead.
                            DockExtension.ActivateReport(ReportCollection, ReportsName.PositionAnalysis);
                        }
                    }
                    else
                    { 
                        // Unlock is called first and its result is read from IsUnlockSucces, so
                        // the report opens only after a successful unlock. Unlike the admin
                        // report, this path leaves the flag set.
                        TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                        if (IsUnlockSucces && Constants.IsNewFOReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.PositionAnalysis, null);
                            OpenNewReportWindow(ReportsName.PositionAnalysis, true, custID);
                        }
                    }                    
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        public void OpenCashDpsrReport(string custID, bool isFromLayout = false)
        {
            // Uses the same lock and unlock rules as the cash net position report, but for the
            // DPSR share transfer report.
            try
            {
                if (!Constants.IsTerminalLocked) //when Terminal is unlocked
                {
                    if (Constants.IsNewReport)
                    {
                        if (!RmsChecking(this)) return;

                        LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.DPSR_ShareTrf_Report);
                        OpenNewReportWindow(ReportsName.DPSR_ShareTrf_Report, true, custID);
                    }
                }
                else
                {
                    if (isFromLayout) 
                    {
                        if (Constants.IsNewReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.DPSR_ShareTrf_Report);
                            // The layout restore path opens the DPSR report without a customer ID.
                            OpenNewReportWindow(ReportsName.DPSR_ShareTrf_Report, false);
                            DockExtension.ActivateReport(ReportCollection, ReportsName.DPSR_ShareTrf_Report);
                        }
                    }
                    else
                    { 
                        TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                        if (IsUnlockSucces && Constants.IsNewReport)
                        {
                            if (!RmsChecking(this)) return;

                            LayoutMapping.AddtoLayoutMapping(Application.Current, ReportsName.DPSR_ShareTrf_Report);
                            OpenNewReportWindow(ReportsName.DPSR_ShareTrf_Report, true, custID);
                        }
                    }
                }
            }
            catch (Exception ex) { _log.Fatal(Constants.DNLDevoloperMsg + ex.ToString()); }
        }
}
}
