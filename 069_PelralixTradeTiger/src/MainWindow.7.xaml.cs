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

namespace Pelralix.TradeTiger
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    #region Net Top Header Events

    #region Report EVents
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
            LayoutManager.GetInstance().RestoreReport(ReportsName.CashLimitStatement);
          }
        }
        else
        {
          // IsUnlockSucces is read right after the prompt, so whatever the prompt leaves in that
          // flag decides whether the report opens.
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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

            LayoutManager.GetInstance().RestoreReport(ReportsName.CashObligation);
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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

            LayoutManager.GetInstance().RestoreReport(ReportsName.ShareObligation);
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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

            LayoutManager.GetInstance().RestoreReport(ReportsName.DpDetails);
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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
    /// Unlike the reports above, a locked terminal always prompts here, even when called from a
    /// layout. The success flag is read from App, not from this window.
    /// </summary>
    public void OpenEMFToDPDetailsReport(string custID, bool isFromLayout = false)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);

          // A failed unlock ends the call before any role or report logic runs.
          if (!App.GetInstance().IsUnlockSucces)
            return;
        }

        if (Constants.IsNewReport)
        {
          // RMS users get the DP-to-pledge browser page instead of the report when IsNewDpToPledge
          // is set. That path skips the risk check and the trace.
          if (Global.Constants.CurrentUser == Constants.User.RMS && Constants.IsNewDpToPledge)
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
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);

          if (!App.GetInstance().IsUnlockSucces)
            return;
        }

        if (Constants.IsNewReport)
        {
          if (Global.Constants.CurrentUser == Constants.User.RMS && Constants.IsNewDpToPledge)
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
    /// Opens the DP-to-pledge page with no lock, role or risk check. It reuses the docked document
    /// when one exists and otherwise opens it focused.
    /// </summary>
    public void OpenDPtoPledgeLink()
    {
      try
      {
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
          options.OnFocus = true;
          options.SetMessage("{'action':'sso', 'deviceType' : 'dr'}", "*");
          HelperMethods.ShowBrowserWindow(this, WebLinks.OpenSecure, options, null, false);
        }
      }
      catch (Exception ex)
      {
        _log.Error("MainWindow-->OpenDPtoPledgeLink..." + ex.Message);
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

            LayoutManager.GetInstance().RestoreReport(ReportsName.SRDetailsReport);
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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

            LayoutManager.GetInstance().RestoreReport(ReportsName.IntraDayLimit);
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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

            LayoutManager.GetInstance().RestoreReport(ReportsName.UnsettledPos);
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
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
      OpenSheruFundsReport(null, false);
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

    /// <summary>
    /// Opens the transaction status page. The URL depends on the user role, and the connection
    /// check runs before any lock prompt.
    /// </summary>
    private void RTransaction_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!HelperMethods.CheckNetConnection())
        {
          var dr = HelperMethods.ShowMessage(Pelralix.TradeTiger.Global.MessageInfo.NoInternet, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
          return;
        }

        if (!Constants.IsTerminalLocked)
        {
          switch (Constants.CurrentUser)
          {
            case Constants.User.Admin:
              HelperMethods.OpenWindow(this, Commons.HelperMethods.GetTransactionUrl(Commons.HelperMethods.GetITIUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
              break;
            case Constants.User.RMS:
              HelperMethods.OpenWindow(this, Commons.HelperMethods.GetTransactionUrl(Commons.HelperMethods.GetITIDealerUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
              break;
            case Constants.User.Operations:
              // Operations users with both market orders and advanced orders enabled get the
              // advanced order tab. The break inside the if leaves the switch, so the web page
              // does not open.
              if (CommonFunctions.IsMarketOrderEnabled())
              {
                if (CustomerInfo.IsAdvanceOrderEnabled)
                {
                  HelperMethods.ShowAdvOrderTab(Constants.WndSheruMain, Constants.TrasanctionStatus);
                  break;
                }
              }
              HelperMethods.OpenWindow(this, Commons.HelperMethods.GetTransactionUrl(Commons.HelperMethods.GetITIUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
              break;
          }
        }
        else
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);
          if (IsUnlockSucces)
          {
            // After an unlock the URL is chosen by CurrentUserType, not CurrentUser. Operations
            // users therefore never reach the advanced order tab on this path.
            if (Constants.CurrentUserType == Constants.UserType.RMS)
              HelperMethods.OpenWindow(this, Commons.HelperMethods.GetTransactionUrl(Commons.HelperMethods.GetITIDealerUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
            else
              HelperMethods.OpenWindow(this, Commons.HelperMethods.GetTransactionUrl(Commons.HelperMethods.GetITIUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
            // The flag is cleared so the next locked action has to unlock again instead of reusing
            // this success.
            IsUnlockSucces = false;
          }
        }
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);

      }
    }

    /// <summary>
    /// Maps a report to the page name used elsewhere. Reports not listed fall back to the enum
    /// member's name, so the result is never empty for a defined member.
    /// </summary>
    private String PageNameByReportName(ReportsName e)
    {
      String pageName = String.Empty;
      try
      {
        switch (e)
        {
          case ReportsName.CashLimitStatement:
            pageName = Constants.CashLimitStatement;
            break;
          case ReportsName.CashPosition:
            pageName = Constants.WndPositions;
            break;
          case ReportsName.UnsettledPos:
            pageName = Constants.UnsettledPosition;
            break;
          case ReportsName.CashObligation:
            pageName = Constants.CashObligationReport;
            break;
          case ReportsName.ShareObligation:
            pageName = Constants.ShareObligation;
            break;
          default:
            pageName = e.ToString();
            break;
        }
        return pageName;
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);
        return pageName;
      }
    }

    private void RDPtoMargin_Click(object sender, RoutedEventArgs e)
    {
      OpenEMFDetailsReport(null);
    }

    /// <summary>
    /// Opens the EMF holdings dialog for the current customer after any needed unlock.
    /// </summary>
    private void REMFHoldings_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);

          if (!this.IsUnlockSucces)
            return;
        }

        // Operations users with advanced orders enabled only get a message and the dialog never
        // opens.
        if (Global.Constants.CurrentUser == Constants.User.Operations)
        {
          if (CustomerInfo.IsAdvanceOrderEnabled)
          {
            var result = HelperMethods.ShowMessage(Pelralix.TradeTiger.Global.MessageInfo.NotRightSegment, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
            return;
          }
        }

        // The customer id comes from the trading session for RMS users and from the shared trading
        // id for Admin and Operations. Any other role opens the report with null.
        String custId = null;
        if (Global.Constants.CurrentUser == Constants.User.RMS)
        {
          custId = RefreshTrading.CustomerId;
        }
        else if (Global.Constants.CurrentUser == Constants.User.Admin || Global.Constants.CurrentUser == Constants.User.Operations)
        {
          custId = SharedMethods.GetCustomerTradingId();
        }
        WndEMFReport wndEmfHoldings = new WndEMFReport(ReportsName.EMFDetails, custId);
        HelperMethods.OpenWindowModuleReload(wndEmfHoldings, this);
        // The handler is set before ShowDialog, which blocks until the dialog closes. A sell
        // raised from this dialog does nothing here.
        wndEmfHoldings.OnSell = (i) => { };
        bool? dialogResult = wndEmfHoldings.ShowDialog();
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);

      }
    }

    /// <summary>
    /// Same flow as REMFHoldings_Click, but opens the EMF collateral report.
    /// </summary>
    private void REMFCollateral_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          HelperMethods.ShowMessage(Constants.WndSheruMain, Constants.MessageToUnlockPin);

          if (!this.IsUnlockSucces)
            return;
        }

        if (Global.Constants.CurrentUser == Constants.User.Operations)
        {
          if (CustomerInfo.IsAdvanceOrderEnabled)
          {
            var result = HelperMethods.ShowMessage(Pelralix.TradeTiger.Global.MessageInfo.NotRightSegment, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
            return;
          }
        }

        String custId = null;
        if (Global.Constants.CurrentUser == Constants.User.RMS)
        {
          custId = RefreshTrading.CustomerId;
        }
        else if (Global.Constants.CurrentUser == Constants.User.Admin || Global.Constants.CurrentUser == Constants.User.Operations)
        {
          custId = SharedMethods.GetCustomerTradingId();
        }
        WndEMFReport wndEmfCollateral = new WndEMFReport(ReportsName.EMFCollateral, custId);
        HelperMethods.OpenWindowModuleReload(wndEmfCollateral, this);
        wndEmfCollateral.OnSell = (i) => { };
        bool? dialogResult = wndEmfCollateral.ShowDialog();
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);

      }
    }

    /// <summary>
    /// Opens the EMF dashboard. The connection check comes first, and a locked terminal shows the
    /// fund-transfer lock message instead of the usual unlock message.
    /// </summary>
    private void REMFDashBoard_Click(object sender, RoutedEventArgs e)
    {
      if (!HelperMethods.CheckNetConnection())
      {
        var dr = HelperMethods.ShowMessage(Pelralix.TradeTiger.Global.MessageInfo.NoInternet, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
        return;
      }

      if (Constants.IsTerminalLocked)
      {
        HelperMethods.ShowMessage(Constants.WndSheruMain, MessageInfo.LockFundTransferInfo);

        // The success flag is read from App, as in the EMF report methods.
        if (!App.GetInstance().IsUnlockSucces)
          return;
      }

      switch (Constants.CurrentUser)
      {
        case Constants.User.Admin:
          HelperMethods.OpenWindow(this, Commons.HelperMethods.GetEMFDashboardUrl(Commons.HelperMethods.GetITIUrl()), Constants.EmfStatus);
          break;
        case Constants.User.RMS:
          HelperMethods.OpenWindow(this, Commons.HelperMethods.GetEMFDashboardUrl(Commons.HelperMethods.GetITIDealerUrl()), Constants.EmfStatus);
          break;
        case Constants.User.Operations:
          // As in RTransaction_Click, Operations users with market and advanced orders get the
          // advanced order tab and no dashboard page opens.
          if (CommonFunctions.IsMarketOrderEnabled())
          {
            if (CustomerInfo.IsAdvanceOrderEnabled)
            {
              HelperMethods.ShowAdvOrderTab(Constants.WndSheruMain, Constants.TrasanctionStatus);
              break;
            }
          }
          HelperMethods.OpenWindow(this, Commons.HelperMethods.GetEMFDashboardUrl(Commons.HelperMethods.GetITIUrl()), Constants.EmfStatus);
          break;
      }
    }

    private void REMFReports_Click(object sender, RoutedEventArgs e)
    { }

    private void REMFPortfolio_Click(object sender, RoutedEventArgs e)
    { }


    private void RInterestReport_Click(object sender, RoutedEventArgs e)
    { }

    private void RLedgerReport_Click(object sender, RoutedEventArgs e)
    { }

    private void RSRDetailedCollReport_Click(object sender, RoutedEventArgs e)
    { }

    private void RDetailedHoldingReport_Click(object sender, RoutedEventArgs e)
    { }


    private void RDetailedCollReport_Click(object sender, RoutedEventArgs e)
    { }

    #endregion Report EVents

    #endregion Header Events
  }
}
