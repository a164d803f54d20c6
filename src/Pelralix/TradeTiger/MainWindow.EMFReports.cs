/*
 * Handles the main window's report menu items in two ways. Some open web pages (DP to pledge,
 * transaction status, the EMF dashboard) through WebLinks or HelperMethods. Others show the EMF
 * holdings and collateral reports as modal WndEMFReport dialogs for a chosen customer id. Handlers
 * that respect the terminal lock call TradeTigerClient.Reference.UnlockProcess and then read the
 * IsUnlockSucces field. That field is shared state the unlock flow must have set before
 * UnlockProcess returns. Most handlers run an internet check or unlock first, then branch on
 * UserInfo.UserId to pick the URL or customer id.
 */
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
    /// Reuses an existing tab where possible. When CheckAndOpenHomePage returns true for the dock
    /// site's document windows and the key "DPPledge", the layout document with that key is
    /// activated. Otherwise a new browser window is built from default options. This path never
    /// checks the terminal lock or internet availability.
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
          // This key must equal the "DPPledge" string checked above, so that the next call finds
          // this window and activates it instead of opening a second one.
          options.LayoutKey = "DPPledge";
          options.LayoutTitle = "DP to pledge";
          options.OnFocus = true;
          // The message is stored on the options before ShowBrowserWindow is called, so it goes
          // with the window being created.
          options.SetMessage("{'action':'sso', 'deviceType' : 'dr'}", "*");
          HelperMethods.ShowBrowserWindow(this, WebLinks.OpenSecure, options, null, false);
        }
      }
      catch (Exception ex)
      {
        // Failures are only logged with the method name as prefix, and the caller sees no error.
        _log.Error("MainWindow-->OpenDPtoPledgeLink..." + ex.Message);
      }
    }

    /// <summary>
    /// Returns early with a message when there is no internet. On an unlocked terminal the URL
    /// depends on UserInfo.UserId: Admin and Operations get the ITI URL and RMS gets the dealer
    /// URL. Any other id matches no case, so nothing opens.
    /// </summary>
    private void RTransaction_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!Utilities.Utilities.IsInternetConnectionAvailable())
        {
          var dr = CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Global.MessageInfo.NoInternet, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
          return;
        }

        if (!Constants.IsTerminalLocked)
        {
          switch (UserInfo.UserId)
          {
            case Constants.User.Admin:
              WebLinks.OpenLinkInNewWindow(this, WebLinks.GetTransactionUrl(WebLinks.GetITIUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
              break;
            case Constants.User.RMS:
              WebLinks.OpenLinkInNewWindow(this, WebLinks.GetTransactionUrl(WebLinks.GetITIDealerUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
              break;
            case Constants.User.Operations:
              // For Operations, if the advance-order view is open and enabled, its
              // transaction-status tab is shown. The inner break then skips the web link;
              // otherwise control falls through to the web link below.
              if (StaticMethods.IsAdvanceOrderOpened())
              {
                if (Constants.UserPreferences.IsAdvanceOrderEnabled)
                {
                  HelperMethods.ShowAdvOrderTab(Constants.WndSheruMain, Constants.TrasanctionStatus);
                  break;
                }
              }
              WebLinks.OpenLinkInNewWindow(this, WebLinks.GetTransactionUrl(WebLinks.GetITIUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
              break;
          }
        }
        else
        {
          // UnlockProcess prompts for the PIN, and success is read back from IsUnlockSucces rather
          // than from a return value.
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
          if (IsUnlockSucces)
          {
            // After unlocking, the branch uses Constants.CurrentUserType instead of
            // UserInfo.UserId. RMS gets the dealer URL and every other type gets the ITI URL, with
            // no advance-order tab check.
            if (Constants.CurrentUserType == Constants.UserType.RMS)
              WebLinks.OpenLinkInNewWindow(this, WebLinks.GetTransactionUrl(WebLinks.GetITIDealerUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
            else
              WebLinks.OpenLinkInNewWindow(this, WebLinks.GetTransactionUrl(WebLinks.GetITIUrl()), Constants.TrasanctionStatus, WebLinks.OpenSecure);
            // Clears the flag so a later handler does not act on this unlock.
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
    /// Five report names map to page constants. Every other value falls back to its enum name, for
    /// example ReportsName.EMFDetails gives "EMFDetails". The String.Empty start value is returned
    /// only if an exception occurs before assignment.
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

    /// <summary>
    /// Opens the EMF holdings report as a modal dialog. On a locked terminal it returns unless the
    /// unlock succeeded, and here IsUnlockSucces is left as set.
    /// </summary>
    private void REMFHoldings_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);

          if (!this.IsUnlockSucces)
            return;
        }

        // Operations users with advance order enabled get the NotRightSegment message and no
        // report.
        if (UserInfo.UserId == Constants.User.Operations)
        {
          if (Constants.UserPreferences.IsAdvanceOrderEnabled)
          {
            var result = CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Global.MessageInfo.NotRightSegment, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
            return;
          }
        }

        // RMS uses the customer id from AdminClientInfo, while Admin and Operations use
        // UserInfo.CustomerID. Any other id leaves custId null, and null is passed to the window.
        String custId = null;
        if (UserInfo.UserId == Constants.User.RMS)
        {
          custId = UserInfo.AdminClientInfo.CustomerID;
        }
        else if (UserInfo.UserId == Constants.User.Admin || UserInfo.UserId == Constants.User.Operations)
        {
          custId = UserInfo.CustomerID;
        }
        WndEMFReport wndEmfHoldings = new WndEMFReport(ReportsName.EMFDetails, custId);
        HelperMethods.OpenWindowModuleReload(wndEmfHoldings, this);
        // OnSell is set after OpenWindowModuleReload and before ShowDialog, which blocks until the
        // dialog closes. The empty lambda means a sell callback from this report has no effect
        // here.
        wndEmfHoldings.OnSell = (i) => { };
        bool? dialogResult = wndEmfHoldings.ShowDialog();
      }
      catch (Exception ex)
      {
        _log.Error(ex.Message);

      }
    }

    /// <summary>
    /// Same flow as REMFHoldings_Click, including the lock, Operations and customer-id rules, but
    /// it opens the EMFCollateral report.
    /// </summary>
    private void REMFCollateral_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (Constants.IsTerminalLocked)
        {
          TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);

          if (!this.IsUnlockSucces)
            return;
        }

        if (UserInfo.UserId == Constants.User.Operations)
        {
          if (Constants.UserPreferences.IsAdvanceOrderEnabled)
          {
            var result = CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Global.MessageInfo.NotRightSegment, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
            return;
          }
        }

        String custId = null;
        if (UserInfo.UserId == Constants.User.RMS)
        {
          custId = UserInfo.AdminClientInfo.CustomerID;
        }
        else if (UserInfo.UserId == Constants.User.Admin || UserInfo.UserId == Constants.User.Operations)
        {
          custId = UserInfo.CustomerID;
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
    /// Unlike the handlers above, this has no try block, so an exception propagates to the caller.
    /// The unlock prompt uses LockFundTransferInfo, and IsUnlockSucces is not reset afterwards.
    /// </summary>
    private void REMFDashBoard_Click(object sender, RoutedEventArgs e)
    {
      if (!Utilities.Utilities.IsInternetConnectionAvailable())
      {
        var dr = CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Global.MessageInfo.NoInternet, Pelralix.TradeTiger.Global.Constants.TradersWindowCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
        return;
      }

      if (Constants.IsTerminalLocked)
      {
        TradeTigerClient.Reference.UnlockProcess(MessageInfo.LockFundTransferInfo);

        if (!IsUnlockSucces)
          return;
      }

      // Admin and Operations get the ITI dashboard URL and RMS gets the dealer one. These open
      // with OpenNewWindow rather than OpenSecure, and any other id opens nothing.
      switch (UserInfo.UserId)
      {
        case Constants.User.Admin:
          WebLinks.OpenLinkInNewWindow(this, WebLinks.GetEMFDashboardUrl(WebLinks.GetITIUrl()), Constants.EmfStatus, WebLinks.OpenNewWindow);
          break;
        case Constants.User.RMS:
          WebLinks.OpenLinkInNewWindow(this, WebLinks.GetEMFDashboardUrl(WebLinks.GetITIDealerUrl()), Constants.EmfStatus, WebLinks.OpenNewWindow);
          break;
        case Constants.User.Operations:
          if (StaticMethods.IsAdvanceOrderOpened())
          {
            if (Constants.UserPreferences.IsAdvanceOrderEnabled)
            {
              // The Operations advance-order case shows the TrasanctionStatus tab, the same key
              // the transaction handler uses, and skips the dashboard link.
              HelperMethods.ShowAdvOrderTab(Constants.WndSheruMain, Constants.TrasanctionStatus);
              break;
            }
          }
          WebLinks.OpenLinkInNewWindow(this, WebLinks.GetEMFDashboardUrl(WebLinks.GetITIUrl()), Constants.EmfStatus, WebLinks.OpenNewWindow);
          break;
      }
    }

    /// <summary>
    /// This and the handlers below have empty bodies, so clicking their menu items has no effect.
    /// </summary>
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
