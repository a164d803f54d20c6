using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// DP users re-bind every report window to its tool window before the labels are refreshed,
        /// so the label updates below act on current references.
        /// </summary>
        public void UserSettingsWindow_OnDynamicRptEnable()
        {

            try
            {
                if (UserInfo.UserType == UserType.DP)
                {
                    SetReportToolWindowRef(CashOrderRptWindow, MainWindow.mainWindow.ToolWndCashOrderReport);
                    SetReportToolWindowRef(CashNetPosRptWindow, MainWindow.mainWindow.ToolWndCashNetPosReport);
                    SetReportToolWindowRef(CashDPSRRptWindow, MainWindow.mainWindow.ToolWndCashDPSRReport);
                    SetReportToolWindowRef(cashUnsettledRptwindow, MainWindow.mainWindow.ToolWndUnsettledPosReport);
                    SetReportToolWindowRef(cashLimitstmtRptWindow, MainWindow.mainWindow.ToolWndLimitSmtReport);
                    SetReportToolWindowRef(cashCaObligationRptWindow, MainWindow.mainWindow.ToolWndCashObligationReport);
                    SetReportToolWindowRef(cashShareObligationRptWindow, MainWindow.mainWindow.ToolWndShareObligationReport);
                    SetReportToolWindowRef(CashIntradayLmtRptWindow, MainWindow.mainWindow.ToolWndIntradayLmtReport);
                    SetReportToolWindowRef(CashSRDetailsRptWindow, MainWindow.mainWindow.ToolWndSRDetailsReport);
                    SetReportToolWindowRef(CashDPDetailsRptWindow, MainWindow.mainWindow.ToolWndDPDetailsRepoert);
                    SetReportToolWindowRef(AllCashRptWindow, MainWindow.mainWindow.ToolWndAllCashReport);
                    SetReportToolWindowRef(FOOrderRptWindow, MainWindow.mainWindow.ToolWndDeriOrderReport);
                    SetReportToolWindowRef(TurnOverRptWindow, MainWindow.mainWindow.ToolWndTurnOverReport);
                    SetReportToolWindowRef(ULWiseRptWindow, MainWindow.mainWindow.ToolWndULWiseReport);
                    SetReportToolWindowRef(AllDerivativesRptWindow, MainWindow.mainWindow.ToolWndAllCashReport);
                }
                UpdatedActiveLinkLabelText(ReportsName.CASH_ORDER_BOOK.ToString(), MainWindow.mainWindow.ToolWndCashOrderReport);
                UpdatedActiveLinkLabelText(ReportsName.CASH_NET_POSITION.ToString(), MainWindow.mainWindow.ToolWndCashNetPosReport);
                UpdatedActiveLinkLabelText(ReportsName.CASH_DPSR.ToString(), MainWindow.mainWindow.ToolWndCashDPSRReport);
                UpdatedActiveLinkLabelText(ReportsName.UNSETTLED_POSITION.ToString(), MainWindow.mainWindow.ToolWndUnsettledPosReport);
                UpdatedActiveLinkLabelText(ReportsName.LIMIT_STATEMENT.ToString(), MainWindow.mainWindow.ToolWndLimitSmtReport);
                UpdatedActiveLinkLabelText(ReportsName.CASH_OBLIGATION.ToString(), MainWindow.mainWindow.ToolWndCashObligationReport);
                UpdatedActiveLinkLabelText(ReportsName.SHARE_OBLIGATION.ToString(), MainWindow.mainWindow.ToolWndShareObligationReport);
                UpdatedActiveLinkLabelText(ReportsName.INTRADAY_SQUAREOFF_LIMIT.ToString(), MainWindow.mainWindow.ToolWndIntradayLmtReport);

                UpdatedActiveLinkLabelText(ReportsName.SR_DETAILS_REPORT.ToString(), MainWindow.mainWindow.ToolWndSRDetailsReport);
                UpdatedActiveLinkLabelText(ReportsName.DP_DETAILS_REPORT.ToString(), MainWindow.mainWindow.ToolWndDPDetailsRepoert);
                UpdatedActiveLinkLabelText(ReportsName.EMF_DETAILS_REPORT.ToString(), MainWindow.mainWindow.ToolWndEMFDetailsReport);
                UpdatedActiveLinkLabelText(ReportsName.EMF_TO_DP_DETAILS_REPORT.ToString(), MainWindow.mainWindow.ToolWndEMFToDPDetailsReport);

                if (AllCashRptWindow != null)
                {
                    // The combined cash window uses a fixed constant for the obligation label and
                    // the enum name for every other report type.
                    UpdatedActiveLinkLabelText(GetAllCashReportType(AllCashRptWindow) == ReportsName.CASH_OBLIGATION ? Constants.CASH_ITEM_OBLIGATION : GetAllCashReportType(AllCashRptWindow).ToString(), MainWindow.mainWindow.ToolWndAllCashReport);
                }

                UpdatedActiveLinkLabelText(ReportsName.DERIVATIVES_ORDER.ToString(), MainWindow.mainWindow.ToolWndDeriOrderReport);
                UpdatedActiveLinkLabelText(ReportsName.TURNOVER_REPORT.ToString(), MainWindow.mainWindow.ToolWndTurnOverReport);
                UpdatedActiveLinkLabelText(ReportsName.UL_WISE_QTY_REPORT.ToString(), MainWindow.mainWindow.ToolWndULWiseReport);
                UpdatedActiveLinkLabelText(ReportsName.LIMIT_STATEMENT.ToString(), MainWindow.mainWindow.ToolWndcurrencyLimitstmtReport);
                UpdatedActiveLinkLabelText(ReportsName.LIMIT_STATEMENT.ToString(), MainWindow.mainWindow.ToolWndCommLimitReport);
                if (AllDerivativesRptWindow != null)
                {
                    // Currency and commodity limit statements share one localized label; other
                    // derivatives report types use their enum description.
                    UpdatedActiveLinkLabelText(
                        (GetFNOReportType(AllDerivativesRptWindow) == ReportsName.CURRENCY_LIMIT_STATEMENT) || (GetFNOReportType(AllDerivativesRptWindow) == ReportsName.COMMODITY_LIMIT_STATEMENT) ? ReportsName.LIMIT_STATEMENT.ToString() :
                        GetFNOReportType(AllDerivativesRptWindow).GetDescription(), MainWindow.mainWindow.ToolWndAllDerivativesReport);
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(nameof(UserSettingsWindow_OnDynamicRptEnable) + "-" + generalException.Message + "-" + generalException.StackTrace);
            }
        }
    }
}
