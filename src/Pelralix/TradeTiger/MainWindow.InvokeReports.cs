using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TickQuery;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.StrategySetting;
using NSpring.Logging;
using System.ServiceModel;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {

        private void InvokePositionAnalysis(string toolName, RoutedEventArgs e, string exchange)
        {
            if (Constants.IsNewFOReport)
            {
                // Opens the derivative report and then toggles the separate F&O window or the
                // combined derivatives window, depending on the user setting.
                OpenDerivativeReports(exchange, false);
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                { ToolShowHide(TradeTigerClient.Reference.FOOrderRptWindow, toolName); }
                else { ToolShowHide(TradeTigerClient.Reference.AllDerivativesRptWindow, toolName); }
            }
            // The toggle button is updated only when called from a routed event. A null e skips
            // it.
            if (e != null) { SetToggleButtonUI(e, true); }
        }

        private void InvokeCallOption(string toolName, RoutedEventArgs e, string exchange)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDerivativeReports(exchange, false);
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                { ToolShowHide(TradeTigerClient.Reference.FOOrderRptWindow, toolName); }
                else { ToolShowHide(TradeTigerClient.Reference.AllDerivativesRptWindow, toolName); }
            }
            if (e != null) { SetToggleButtonUI(e, true); }
        }

        private void InvokeReports(string toolName, RoutedEventArgs e, string exchange)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDerivativeReports(exchange, false);
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                { ToolShowHide(TradeTigerClient.Reference.FOOrderRptWindow, toolName); }
                else { ToolShowHide(TradeTigerClient.Reference.AllDerivativesRptWindow, toolName); }
            }
            if (e != null) { SetToggleButtonUI(e, true); }
        }

        /// <summary>
        /// Opens the requested cash report
        /// </summary>
        private void OpenCashReportsInternal(ReportsName cashName, bool ToggleButtonUpdate, string CustomerID = null)
        {
            try
            {
                // With separate report windows, each cash report gets its own tool window.
                // Otherwise all of them share the combined cash report window.
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                {
                    switch (cashName)
                    {
                        case ReportsName.CashOrders:
                            Notify.Show(this, StringResources.cashOrders, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, cashName, ToolWndCashOrderReport);
                            // For CashOrders, the report window is shown only when a toggle update
                            // is requested and the user is not an admin. Other cases ignore
                            // ToggleButtonUpdate.
                            if (ToggleButtonUpdate && GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashOrderRptWindow, null);
                            }
                            break;

                        case ReportsName.CashNetPositions:
                            Notify.Show(this, StringResources.cashNetPos, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashNetPositions, ToolWndCashNetPosReport);

                            // Admin users get the tool registered but the report window is not
                            // shown.
                            if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashNetPosRptWindow, CustomerID);
                            }

                            break;

                        case ReportsName.DPSR_ShareTrf_Report:
                            Notify.Show(this, StringResources.DPSR, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.DPSR_ShareTrf_Report, ToolWndCashDPSRReport);

                            if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashDPSRRptWindow, CustomerID);
                            }

                            break;
                        case ReportsName.CashLimitStatement:
                            Notify.Show(this, StringResources.limitMsg, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashLimitStatement, ToolWndLimitSmtReport);
                            if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashLimitstmtRptWindow, CustomerID);
                            }
                            break;

                        case ReportsName.CashObligationReport:
                            Notify.Show(this, StringResources.cashObligation, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashObligationReport, ToolWndCashObligationReport);
                            // The obligation, DP, EMF, SR, intraday and unsettled reports are
                            // shown for every user type, including admins.
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashCaObligationRptWindow, null);
                            break;
                        case ReportsName.CashShareObligationReport:
                            Notify.Show(this, StringResources.cashShareObligation, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashShareObligationReport, ToolWndShareObligationReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashShareObligationRptWindow, null);
                            break;
                        case ReportsName.DP_InOut_Report:
                            Notify.Show(this, StringResources.cashDPInOut, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.DP_InOut_Report, ToolWndDPDetailsRepoert);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashDPDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.EMF_Settle_Report:
                            Notify.Show(this, StringResources.cashEMFSettle, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.EMF_Settle_Report, ToolWndEMFDetailsReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashEMFDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.EMFToDP_Report:
                            Notify.Show(this, StringResources.cashEMFToDPDetails, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.EMFToDP_Report, ToolWndEMFToDPDetailsReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashEMFToDPDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.SR_Details_Report:
                            Notify.Show(this, StringResources.cashSRDetails, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.SR_Details_Report, ToolWndSRDetailsReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashSRDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.IntradayLmt:
                            Notify.Show(this, StringResources.cashIntradayLimits, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.IntradayLmt, ToolWndIntradayLmtReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashIntradayLmtRptWindow, CustomerID);
                            break;
                        case ReportsName.UnsettledPos:
                            Notify.Show(this, StringResources.cashUnsettled, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.UnsettledPos, ToolWndUnsettledPosReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashUnsettledRptwindow, CustomerID);
                            break;
                        // An unknown report name falls back to the cash orders window and shows it
                        // for every user.
                        default:
                            Notify.Show(this, StringResources.cashOrders, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, cashName, ToolWndCashOrderReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashOrderRptWindow, null);
                            break;
                    }
                }
                else
                {
                    Notify.ShowToolLoadChanged(this, StringResources.cashReport, cashName, "");
                    PelralixWindow.AddIntegratedToolToStore(Application.Current, cashName, ToolWndAllCashReport);
                    // In the combined window the report is shown only for a toggle update by a
                    // non-admin user. A layout restore passes false and only registers the tool.
                    if (ToggleButtonUpdate)
                    {
                        if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                        {
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.AllCashRptWindow, null);
                        }
                    }
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }
    }
}
