/*
 * Routes ribbon menu clicks in the main window to order and trade report screens. Each handler
 * passes a fixed status label, such as "Pending" or "Rejected", and for some groups a segment
 * value. Cash status clicks go through OpenReportBy, which acts only when Constants.IsNewReport is
 * set. It then opens the cash order report and chooses the target window and navigation method
 * from user settings and user type. Derivative, commodity and currency status clicks go to their
 * own report openers, and the trade detail and utility clicks open their screens directly.
 */
namespace Pelralix.TradeTiger
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Windows;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using System.Windows.Threading;

    using Microsoft.Win32;


    using Microsoft.Windows.Controls.Ribbon;


    using System.Management;
    using System.Windows.Forms;


    #region NameSpace Pelralix
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.Indices;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.UserSettings;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.MFOrderReport;
    using Pelralix.TradeTiger.TS.Equity;
    #endregion

    using System.Net.Http;
    using Microsoft.Web.WebView2.WinForms;
    using Microsoft.Web.WebView2.Core;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.MarketWatch;
    using Newtonsoft.Json.Linq;
    using Pelralix.TradeTiger.MarketDepth;
    using System.IO.Packaging;
    using Pelralix.TradeTiger.Links;



    #region MainWindow Class

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        

        #region Report by Status Nav - Normal and new one 
        /// <summary>
        /// The orderStatus text is passed through unchanged to the navigation call, so it must
        /// match the label the report window filters on. When Constants.IsNewReport is false, no
        /// report opens, but the event is still marked handled at the end.
        /// </summary>
        private void OpenReportBy(string orderStatus, RoutedEventArgs e)
        {
            #region Check New Orders and New Reports Setting
            if (Constants.IsNewReport)
            {
                // This runs before either navigation call in both branches, so the status is
                // applied only after the cash order report has been opened with false as its
                // argument.
                OpenCashOrderReport(false);
                // With separate report windows turned on, the status goes to the cash order report
                // window. Otherwise it goes to the combined all-cash report window held in the
                // same TradeTigerClient.Reference object.
                if (Constants.UserSettings.ShowSeparateReportsWnd)
                {
                    // RM users are routed through NavigateReport and all other users through
                    // NavigateOrderReport. The same split is repeated for the all-cash window in
                    // the else branch.
                    if (Constants.MyUser == Constants.User.RM)
                        NavigateReport(TradeTigerClient.Reference.CashOrderRptWindow, orderStatus);
                    else
                        NavigateOrderReport(TradeTigerClient.Reference.CashOrderRptWindow, orderStatus);


                }
                else
                {
                    if (Constants.MyUser == Constants.User.RM)
                        NavigateReport(TradeTigerClient.Reference.AllCashRptWindow, orderStatus);
                    else
                        NavigateOrderReport(TradeTigerClient.Reference.AllCashRptWindow, orderStatus);
                }
            }
            #endregion

            // The null check lets code call OpenReportBy without an event. Setting Handled stops
            // the routed click from reaching further WPF handlers up the element tree.
            if (e != null)
                e.Handled = true;
        }

        /// <summary>
        /// The cash status handlers differ only in the label they send, and the label does not
        /// always match the handler name. For example, RCPartlyExecuted_Click sends "Partially
        /// Executed". This group also includes Expired and After-Hour, which the other segments
        /// lack.
        /// </summary>
        private void RCPending_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Pending", e);
        }

        private void RCFullyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Fully Executed", e);
        }

        private void RCPartlyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Partially Executed", e);
        }

        private void RCInProcess_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("In-Process", e);
        }

        private void RCCancelled_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Cancelled", e);
        }

        private void RCFreezed_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Freezed", e);
        }

        private void RCExpired_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Expired", e);
        }

        private void RCRejected_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Rejected", e);
        }

        private void RCTriggered_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("Triggered", e);
        }

        private void RCAfterHour_Click(object sender, RoutedEventArgs e)
        {
            OpenReportBy("After-Hour", e);
        }

        #endregion

        #region Normal Report

        /// <summary>
        /// Derivative status clicks call OpenReport directly with Constants.Derivative, so the
        /// Constants.IsNewReport check in OpenReportBy does not apply to them. They cover the same
        /// eight statuses as the commodity and currency groups.
        /// </summary>
        private void RDPending_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Pending", e, Constants.Derivative);
        }

        private void RDFullyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Fully Executed", e, Constants.Derivative);
        }

        private void RDPartlyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Partially Executed", e, Constants.Derivative);
        }

        private void RDInProcess_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("In-Process", e, Constants.Derivative);
        }

        private void RDCancelled_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Cancelled", e, Constants.Derivative);
        }

        private void RDFreezed_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Freezed", e, Constants.Derivative);
        }

        private void RDRejected_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Rejected", e, Constants.Derivative);
        }

        private void RDTriggered_Click(object sender, RoutedEventArgs e)
        {
            OpenReport("Triggered", e, Constants.Derivative);
        }
        #endregion

        #region Derivative Report
        /// <summary>
        /// Commodity status clicks pass the segment code "COMM" to OpenCommDetailsReport, together
        /// with the same status labels the cash handlers use.
        /// </summary>
        private void RComPending_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Pending", e, "COMM");
        }

        private void RComFullyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Fully Executed", e, "COMM");
        }

        private void RComPartlyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Partially Executed", e, "COMM");
        }

        private void RComInProcess_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("In-Process", e, "COMM");
        }

        private void RComCancelled_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Cancelled", e, "COMM");
        }

        private void RComFreezed_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Freezed", e, "COMM");
        }

        private void RComRejected_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Rejected", e, "COMM");
        }

        private void RComTriggered_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Triggered", e, "COMM");
        }

        /// <summary>
        /// Currency status clicks share OpenCommDetailsReport with the commodity handlers and
        /// differ only by passing "CURR" as the segment code.
        /// </summary>
        private void RCurPending_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Pending", e, "CURR");
        }

        private void RCurFullyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Fully Executed", e, "CURR");
        }

        private void RCurPartlyExecuted_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Partially Executed", e, "CURR");
        }

        private void RCurInProcess_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("In-Process", e, "CURR");
        }

        private void RCurCancelled_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Cancelled", e, "CURR");
        }

        private void RCurFreezed_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Freezed", e, "CURR");
        }

        private void RCurRejected_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Rejected", e, "CURR");
        }

        private void RCurTriggered_Click(object sender, RoutedEventArgs e)
        {
            OpenCommDetailsReport("Triggered", e, "CURR");
        }

        #endregion

        #region  Trade Details
        /// <summary>
        /// The currency orders click reuses the derivative report opener, with Constants.Currency
        /// as the segment and false as the second argument.
        /// </summary>
        private void RCuOrders_Click(object sender, RoutedEventArgs e)
        {
            OpenDerivativeReports(Constants.Currency, false);
        }


        private void RCurTurnOver_Click(object sender, RoutedEventArgs e)
        {
            // The second argument is null, and the click's event args are not passed on, so this
            // handler leaves the routed event unmarked.
            OpenTurnOverDetRpt(Constants.Currency, null);

        }

        private void RCurUtiliseMargin_Click(object sender, RoutedEventArgs e)
        {
            // Like the turnover click, this opens the utilised margin detail report for
            // Constants.Currency with a null second argument.
            OpenUtilizeDetRpt(Constants.Currency, null);
        }

       

        private void RCurLimitStatement_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the other currency trade detail handlers, the limit statement call receives
            // no segment value, only null and false.
            OpenLimitStatementRpt(null, false);

        }
        #endregion
         
        #region Utilities
        private void ToolsRelativeStrength_Click(object sender, RoutedEventArgs e)
        {
            #region Relative Strength
            try
            {
                // The window position for RelativeStrength is set before CheckChildWindow is
                // called with true for the same window type on this main window.
                AppWindowPosition(ExchangeWindows.RelativeStrength, "");
                bool isCreate = CheckChildWindow(this, ExchangeWindows.RelativeStrength, true);
            }
            catch (System.Exception ex)
            {
                // Any exception from positioning or opening the window is logged and not rethrown,
                // so a failure here does not reach the ribbon click.
                Logger.Logger.LogException(ex);
            }
            #endregion
        }

        #endregion

        #region Reconnect to Feed Server

        #endregion
    }
}
#endregion
