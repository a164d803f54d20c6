/*
 * Sends modify or cancel requests for one order and its same-exchange group, and moves order and
 * position report windows to a report or to the row that matches a key. SetModifyOrderControl asks
 * once for confirmation above the freeze quantity, expands the order into a list of orders, and
 * sends one request per order with optional pacing delays. Orders in a segment that is not allowed
 * are collected into a caller-supplied set, which NotifyCallSquareOffAlert then shows.
 * SetReportsWindow and SetReportData share one branching rule: when the workspace shows combined
 * report windows, both the combined cash and derivatives windows are updated; otherwise only the
 * window for the given report is updated. Each target window is touched only if its object exists
 * and its tool window exists and is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.IO.Ports;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.AdminReport;
using System.Security.Cryptography;
using Pelralix.TradeTiger.MarketDepth;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Controls;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Handles one order in a modify or cancel run. The caller's fields isCancelOrder,
        /// isSingleOrderCancel, orderInvoke and modifyOrderType choose the message and the pacing.
        /// SelectedSegment is shared across calls and gathers every exchange segment whose orders
        /// were skipped because the segment is not allowed for the product type. All exceptions are
        /// logged and swallowed, so a failure for one order does not stop the caller from moving on
        /// to the next.
        /// </summary>
        private void SetModifyOrderControl(IOrder order, HashSet<Exchange> SelectedSegment)
        {
            try
            {
                int FreezeQty;
                Tuple<List<IOrder>, List<string>, string> SelectedOrders;
                // The counter is raised before any check, so it also counts orders later dropped
                // by a declined freeze prompt or by a disallowed segment.
                ModifiedOrderCount++;
                // A freeze quantity of zero turns off the freeze check below. GTT and four-leg
                // strategy orders always keep zero, so they are never prompted and are grouped
                // with a freeze quantity of zero.
                FreezeQty = 0;
                if (order.OrderType != OrderType.GTTOrder)
                {
                    if (order.OrderType != OrderType.FourLeggStrategy)
                    {
                        FreezeQty = Util.GetFreezeQuantity(order.ExchangeSeg.ToString(), order.Token);
                    }
                }
                // The prompt appears only when a positive freeze quantity exists and the order
                // quantity is strictly above it. For example, with a freeze of 1800, a quantity of
                // 2000 prompts and a quantity of 1800 does not. Once the user accepts,
                // IsFreezeQtyConfirmed suppresses the prompt for later calls until something else
                // clears that field.
                if (order.Qty > FreezeQty && FreezeQty > 0 && !IsFreezeQtyConfirmed)
                {
                    // The result is preset to No so that anything other than an explicit Yes from
                    // the dialog counts as a refusal.
                    FreezeQtyConfirmResult = CustomMessageBox.CustomMessageBox.MessageBoxResult.No;
                    // Dispatcher.Invoke runs ConfirmFreezeQtyModify on the UI thread and blocks
                    // until it returns. This lets FreezeQtyConfirmResult be read on the next line,
                    // even though this method may run on a worker thread.
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ConfirmFreezeQtyModify));
                    if (FreezeQtyConfirmResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        IsFreezeQtyConfirmed = true;
                    }
                    else
                    {
                        // A refusal drops this order entirely: no grouping, no request, and no
                        // entry in SelectedSegment.
                        return;
                    }
                }
                // The order is expanded into the list of orders to send, which is Item1 of the
                // tuple. The freeze quantity and invoke source are passed in so that grouping can
                // take them into account. Only Item1 is used in this method.
                SelectedOrders = OrderReportFactory.GetSameExchangeOrders(order, FreezeQty, orderInvoke, true);
                // The segment check is made after grouping, so grouping also runs for orders that
                // end up only recorded in SelectedSegment.
                if (Util.IsOrderSegmentAllowed(order.ProductType, order.ExchangeSeg.ToString()))
                {
                    // With scrip-wise delay on, the pause happens once per call, before sending,
                    // and only when the scrip changes from the previous call. For example, the
                    // scrip sequence A, A, B waits only before B. LastScripCode is updated even
                    // when no wait occurs.
                    if (Util.IsScripWiseDelayEnabled())
                    {
                        if (LastScripCode != order.ScripCode)
                        {
                            Util.DelayUsingThread(Constants.BulkOrderTimeDelay);
                        }
                        LastScripCode = order.ScripCode;
                    }
                    string ReadMessage = null;
                    // When the new order control is off, nothing is sent for an allowed segment.
                    // The delay and the LastScripCode update above still take place.
                    if (Constants.IsNewOrderControl)
                    {
                        // One request is built and sent per grouped order, in list order. An empty
                        // list sends nothing.
                        for (int OrderCounter = 0; OrderCounter < SelectedOrders.Item1.Count; OrderCounter++)
                        {
                            // The message key depends on two things: whether the group has one
                            // order or many, and whether this is a group cancel (cancel mode
                            // without single-order cancel) or a modify or single cancel. That
                            // gives four possible keys.
                            if (SelectedOrders.Item1.Count == 1)
                            {
                                if (isCancelOrder && !isSingleOrderCancel)
                                {
                                    ReadMessage = Messages.MSG_3643;
                                }
                                else
                                {
                                    ReadMessage = Messages.MSG_3165;
                                }
                            }
                            else
                            {
                                if (isCancelOrder && !isSingleOrderCancel)
                                {
                                    ReadMessage = Messages.MSG_3167;
                                }
                                else
                                {
                                    ReadMessage = Messages.MSG_3174;
                                }
                            }
                            // The loop index is appended to the message key, so the requests in
                            // one group carry distinct suffixes 0, 1, 2 and so on. An empty or
                            // null result means no request is sent for that order.
                            string MktProIndicator = Util.ConstructMktProtectionOrdrMessage(SelectedOrders.Item1[OrderCounter], orderInvoke, ReadMessage + OrderCounter.ToString(), false);
                            if (!Util.IsNullOrEmpty(MktProIndicator))
                            {
                                // Requests are pipe-delimited. The fourth field (index 3), when it
                                // contains '=', supplies a value for SetOrderReport.
                                string[] MsgFields = MktProIndicator.Split('|');
                                // The length and '=' checks stop a short or differently shaped
                                // message from throwing an IndexOutOfRangeException at the Split
                                // calls below.
                                if (MsgFields.Length > 3 && MsgFields[3].IndexOf('=') >= 0)
                                {
                                    // Split('=')[1] takes the text between the first and second
                                    // '=' of that field. For a field "k=v", the value is "v". The
                                    // report is updated before the request goes out.
                                    SetOrderReport(MsgFields[3].Split('=')[1], SelectedOrders.Item1[OrderCounter], orderInvoke);
                                }
                                // The request goes through the current transaction of the
                                // logged-in session. The false argument is passed as is.
                                LoginResult.TradeTigerTrans.CurrentTransaction.SendRequest(MktProIndicator, false);
                            }
                            // Per-order pacing applies only when scrip-wise delay is off. This
                            // keeps the two delay schemes mutually exclusive within one call.
                            if (!Util.IsScripWiseDelayEnabled())
                            {
                                // Orders are paced only for GTT modifications, or for regular
                                // modifications started from the pending report or from a scrip.
                                // For example, a regular modify from another source sends the
                                // whole group without pauses. The wait follows each send,
                                // including the last one.
                                if ((modifyOrderType == OrderType.Regular && (orderInvoke == OrderInvoke.ModifyOrderFromPendingRpt || orderInvoke == OrderInvoke.ModifyOrderFromScrip)) || modifyOrderType == OrderType.GTTOrder)
                                {
                                    if (Constants.BulkOrderTimeDelay > 0)
                                    {
                                        Util.DelayUsingThread(Constants.BulkOrderTimeDelay);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The Contains check makes the add conditional. A segment therefore appears
                    // once in the set no matter how many of its orders are rejected.
                    if (!SelectedSegment.Contains(order.ExchangeSeg))
                    {
                        bool bAddItem = SelectedSegment.Add(order.ExchangeSeg);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller sees a normal return
                // even when sending failed partway through a group.
                ExceptionLogger.GetWriter().Log(ex);
            }
        }

        /// <summary>
        /// Shows an information box naming the first segment that SelectedSegment enumerates,
        /// between two fixed message parts. Only that one segment is named, even if several were
        /// collected. The set must not be empty: ElementAt(0) throws ArgumentOutOfRangeException on
        /// an empty set, and this method does not catch it.
        /// </summary>
        private void NotifyCallSquareOffAlert(HashSet<Exchange> SelectedSegment)
        {
            var result = CustomMessageBox.CustomMessageBox.Show(Messages.MSG_4026 + SelectedSegment.ElementAt(0).ToString() + Messages.MSG_3517, Messages.MSG_3513, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }

        /// <summary>
        /// Tells the matching report window or windows to switch to eReportName. repNam is
        /// consulted only for the currency and commodity cases, where it chooses between the
        /// currency limit window and the commodity limit window. Every branch needs three things
        /// before calling a window: the report window object is set, its tool window is set, and
        /// the tool window is visible. Hidden or closed windows are therefore skipped without
        /// error.
        /// </summary>
        private void SetReportsWindow(ReportsName eReportName, object repNam)
        {
            try
            {
                // Combined mode ignores the switch below. Both the all-cash and the
                // all-derivatives windows receive the same report name, and each window decides
                // what applies to it.
                if (!LoginResult.WorkSpaceSettings.ShowSeparateReportsWnd)
                {
                    // The cash and derivatives windows are checked independently, so both, either
                    // or neither may be updated by one call.
                    if (AllCashRptWindow != null)
                    {
                        if (MainWindow.Reference.ToolWndAllCashReport != null)
                        {
                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndAllCashReport))
                            {
                                AllCashRptWindow.SetReportsWindow(eReportName);
                            }
                        }
                    }
                    if (AllDerivativesRptWindow != null)
                    {
                        if (MainWindow.Reference.ToolWndAllDerivativesReport != null)
                        {
                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndAllDerivativesReport))
                            {
                                AllDerivativesRptWindow.SetReportsWindow(eReportName);
                            }
                        }
                    }
                    // For net position and turnover reports, the NSE order instance reloads its
                    // data when its matching report is open. This reload does not depend on
                    // whether either combined window is visible.
                    if (eReportName == ReportsName.CashNetPosReport || eReportName == ReportsName.TurnOverReport)
                    {
                        if (NSEOrder.GetNSEOrderInstance().IsFOSegmentRptOpen(eReportName))
                        {
                            NSEOrder.GetNSEOrderInstance().SetTurnOverReportData(eReportName, false);
                        }
                    }
                }
                else
                {
                    // Separate-window mode: each report name maps to its own window field and tool
                    // window. Names not listed fall to the default case and do nothing.
                    switch (eReportName)
                    {
                        case ReportsName.CashDPSRReport:
                            if (CashDPSRRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCashDPSRReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashDPSRReport))
                                    {
                                        CashDPSRRptWindow.SetReportsWindow(ReportsName.CashDPSRReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.IntradayLmtReport:
                            if (CashIntradayLmtRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndIntradayLmtReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndIntradayLmtReport))
                                    {
                                        CashIntradayLmtRptWindow.SetReportsWindow(ReportsName.IntradayLmtReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.CashLimitSmtReport:
                            if (cashLimitstmtRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndLimitSmtReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndLimitSmtReport))
                                    {
                                        cashLimitstmtRptWindow.SetReportsWindow(ReportsName.CashLimitSmtReport);
                                    }
                                }
                            }
                            break;
                        // Net position, like turnover below, does two separate things: it updates
                        // its own window when visible, and then it triggers the NSE data reload
                        // when that report is open.
                        case ReportsName.CashNetPosReport:
                            if (CashNetPosRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCashNetPosReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashNetPosReport))
                                    {
                                        CashNetPosRptWindow.SetReportsWindow(ReportsName.CashNetPosReport);
                                    }
                                }
                            }
                            // This reload runs even when the net position window is missing or
                            // hidden, because it is outside the visibility checks.
                            if (NSEOrder.GetNSEOrderInstance().IsFOSegmentRptOpen(ReportsName.CashNetPosReport))
                            {
                                NSEOrder.GetNSEOrderInstance().SetTurnOverReportData(ReportsName.CashNetPosReport, false);
                            }
                            break;
                        case ReportsName.CashOrderReport:
                            if (CashOrderRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCashOrderReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashOrderReport))
                                    {
                                        CashOrderRptWindow.SetReportsWindow(ReportsName.CashOrderReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.CashObligationReport:
                            if (cashCaObligationRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCashObligationReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashObligationReport))
                                    {
                                        cashCaObligationRptWindow.SetReportsWindow(ReportsName.CashObligationReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.CashShareObligationReport:
                            if (cashShareObligationRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndShareObligationReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndShareObligationReport))
                                    {
                                        cashShareObligationRptWindow.SetReportsWindow(ReportsName.CashShareObligationReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.SRDetailsReport:
                            if (CashSRDetailsRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndSRDetailsReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndSRDetailsReport))
                                    {
                                        CashSRDetailsRptWindow.SetReportsWindow(ReportsName.SRDetailsReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.DPDetailsReport:
                            if (CashDPDetailsRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndDPDetailsRepoert != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndDPDetailsRepoert))
                                    {
                                        CashDPDetailsRptWindow.SetReportsWindow(ReportsName.DPDetailsReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.EMFDetailsReport:
                            if (CashEMFDetailsRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndEMFDetailsReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndEMFDetailsReport))
                                    {
                                        CashEMFDetailsRptWindow.SetReportsWindow(ReportsName.EMFDetailsReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.EMFToDPTransferReport:
                            if (CashEMFToDPDetailsRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndEMFToDPDetailsReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndEMFToDPDetailsReport))
                                    {
                                        CashEMFToDPDetailsRptWindow.SetReportsWindow(ReportsName.EMFToDPTransferReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.InSettlReport:
                            if (cashUnsettledRptwindow != null)
                            {
                                if (MainWindow.Reference.ToolWndUnsettledPosReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndUnsettledPosReport))
                                    {
                                        cashUnsettledRptwindow.SetReportsWindow(ReportsName.InSettlReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.DeriOrderReport:
                            if (FOOrderRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndDeriOrderReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndDeriOrderReport))
                                    {
                                        FOOrderRptWindow.SetReportsWindow(ReportsName.DeriOrderReport);

                                    }
                                }
                            }
                            break;
                        case ReportsName.TurnOverReport:
                            if (TurnOverRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndTurnOverReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndTurnOverReport))
                                    {
                                        TurnOverRptWindow.SetReportsWindow(ReportsName.TurnOverReport);
                                    }
                                }
                            }
                            // The turnover data reload runs independently of the turnover window
                            // state, as in the net position case.
                            if (NSEOrder.GetNSEOrderInstance().IsFOSegmentRptOpen(ReportsName.TurnOverReport))
                            {
                                NSEOrder.GetNSEOrderInstance().SetTurnOverReportData(ReportsName.TurnOverReport, false);
                            }
                            break;
                        case ReportsName.ULWiseReport:
                            if (ULWiseRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndULWiseReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndULWiseReport))
                                    {
                                        ULWiseRptWindow.SetReportsWindow(ReportsName.ULWiseReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.PostionAnalysisReport:
                            if (PositionAnalysisRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndPositionAnalysisReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndPositionAnalysisReport))
                                    {
                                        PositionAnalysisRptWindow.SetReportsWindow(ReportsName.PostionAnalysisReport);
                                    }
                                }
                            }
                            break;
                        case ReportsName.ExcerciseAssignReport:
                            if (ExcerciseAssignRptwindow != null)
                            {
                                if (MainWindow.Reference.ToolWndExcerciseAssignReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndExcerciseAssignReport))
                                    {
                                        ExcerciseAssignRptwindow.SetReportsWindow(ReportsName.ExcerciseAssignReport);
                                    }
                                }
                            }
                            break;
                        // Currency limit and currency trade share a branch. Either name can go to
                        // the currency limit window, or, through repNam, to the commodity limit
                        // window. The window always receives eReportName, not the name parsed from
                        // repNam.
                        case ReportsName.currencyLimitSmtReport:
                        case ReportsName.currencyTradeReport:
                            // With no repNam, the currency limit window is used, whichever of the
                            // two currency names was passed.
                            if (repNam == null)
                            {
                                if (currencyLimitstmtRptWindow != null)
                                {
                                    if (MainWindow.Reference.ToolWndcurrencyLimitstmtReport != null)
                                    {
                                        if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndcurrencyLimitstmtReport))
                                        {
                                            currencyLimitstmtRptWindow.SetReportsWindow(eReportName);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Defaults to the currency limit report, so a repNam that fails to
                                // parse still routes to the currency limit window.
                                ReportsName reportsName = ReportsName.currencyLimitSmtReport;
                                try
                                {
                                    // Enum.Parse needs a ReportsName member name or number. An
                                    // empty or unknown string throws ArgumentException, which is
                                    // logged locally and leaves the default in place. For example,
                                    // repNam "CommLimitReport" yields CommLimitReport, while "xyz"
                                    // stays as currencyLimitSmtReport.
                                    reportsName = (ReportsName)Enum.Parse(typeof(ReportsName), Convert.ToString(repNam));
                                }
                                catch (Exception ex)
                                {
                                    ExceptionLogger.GetWriter().Log(Messages.MSG_4020 + Convert.ToString(ex));
                                }
                                if (reportsName == ReportsName.currencyLimitSmtReport)
                                {
                                    if (currencyLimitstmtRptWindow != null)
                                    {
                                        if (MainWindow.Reference.ToolWndcurrencyLimitstmtReport != null)
                                        {
                                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndcurrencyLimitstmtReport))
                                            {
                                                currencyLimitstmtRptWindow.SetReportsWindow(eReportName);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Any parsed name other than currencyLimitSmtReport routes
                                    // here, not only CommLimitReport.
                                    if (CommLimitRptWindow != null)
                                    {
                                        if (MainWindow.Reference.ToolWndCommLimitReport != null)
                                        {
                                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCommLimitReport))
                                            {
                                                CommLimitRptWindow.SetReportsWindow(eReportName);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case ReportsName.CommLimitReport:
                            if (CommLimitRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCommLimitReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCommLimitReport))
                                    {
                                        CommLimitRptWindow.SetReportsWindow(ReportsName.CommLimitReport);
                                    }
                                }
                            }
                            break;
                        // Report names without a case are ignored in separate-window mode.
                        default:
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // The log entry includes the report name, so a failure can be traced to the report
                // that caused it. The exception is not rethrown.
                ExceptionLogger.GetWriter().Log(MessageConstants.SETREPORTWINDOW + eReportName.ToString() + Messages.STR_CommaSeparate + Convert.ToString(exception));
            }
        }

        /// <summary>
        /// Positions report windows on the row that matches ReportData. The order tables are looked
        /// up first by the segment column, and for cash orders then by the contract descriptor
        /// column. The order group read from the matched row picks the tab. In combined mode, the
        /// target comes from each combined window's own active report, and eReportName is used only
        /// in the log message. In separate mode, eReportName chooses the window.
        /// </summary>
        private void SetReportData(string ReportData, ReportsName eReportName)
        {
            try
            {
                // tempOrderRows stays null when a table is missing or empty, and the length checks
                // below treat that the same as no match.
                DataRow[] tempOrderRows = null;
                OrderGroup OrderGroup;
                ReportsName ActiveReport;
                // Combined mode handles the cash window first and then the derivatives window. An
                // exception in the cash part skips the derivatives part, because both share the
                // one outer catch.
                if (!LoginResult.WorkSpaceSettings.ShowSeparateReportsWnd)
                {
                    if (AllCashRptWindow != null)
                    {
                        if (MainWindow.Reference.ToolWndAllCashReport != null)
                        {
                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndAllCashReport))
                            {
                                ActiveReport = AllCashRptWindow.ActiveReport;
                                // Each combined window acts on its currently active report, not on
                                // eReportName.
                                if (ActiveReport == ReportsName.CashOrderReport)
                                {
                                    OrderGroup = OrderGroup.ALL;
                                    if (NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport != null)
                                    {
                                        if (NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Rows.Count > 0)
                                        {
                                            // ReportData is placed between single quotes in a
                                            // DataTable.Select filter, so it is compared as a
                                            // string to the segment column. Only the first
                                            // matching row is used below.
                                            tempOrderRows = NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Select(Colors.QDSegment + "= '" + ReportData + "'");
                                        }
                                    }
                                    if (tempOrderRows != null && tempOrderRows.Length > 0)
                                    {
                                        OrderGroup OrderGrp = OrderGroup.ALL;
                                        // This TryParse ignores case, so a group value "all" maps
                                        // to ALL. When parsing fails, the code falls back to
                                        // OrderGroup, which was set to ALL above.
                                        bool bOrdGrp = Enum.TryParse(Convert.ToString(tempOrderRows[0][Colors.QDGrpType]), true, out OrderGrp);
                                        AllCashRptWindow.SetReportsTab(bOrdGrp ? OrderGrp : OrderGroup);
                                        AllCashRptWindow.SetReportsData(tempOrderRows[0], ReportData, bOrdGrp ? OrderGrp : OrderGroup);
                                    }
                                    else
                                    {
                                        // The second lookup uses the contract descriptor column
                                        // and runs only when the segment lookup found nothing.
                                        if (NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport != null && NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Rows.Count > 0)
                                        {
                                            tempOrderRows = NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Select(Colors.QDContractDescriptor + "= '" + ReportData + "'");
                                        }
                                        else
                                        {
                                            tempOrderRows = null;
                                        }
                                        if (tempOrderRows != null && tempOrderRows.Length > 0)
                                        {
                                            // Unlike the first lookup, this uses Enum.Parse. A
                                            // group value that is not a member name throws, and
                                            // the outer catch then logs it and skips the
                                            // derivatives window. This path updates the data but
                                            // does not call SetReportsTab.
                                            OrderGroup = (OrderGroup)Enum.Parse(typeof(OrderGroup), Convert.ToString(tempOrderRows[0][Colors.QDGrpType]));
                                            AllCashRptWindow.SetReportsData(tempOrderRows[0], ReportData, OrderGroup);
                                        }
                                    }
                                }
                                else if (ActiveReport == ReportsName.CashNetPosReport || ActiveReport == ReportsName.CashDPSRReport)
                                {
                                    // Net position and DP/SR reports only reset the tab to ALL.
                                    // ReportData is not used for them.
                                    AllCashRptWindow.SetReportsTab(OrderGroup.ALL);
                                }
                            }
                        }
                    }
                    // The derivatives window is handled on its own, whatever happened in the cash
                    // window above.
                    if (AllDerivativesRptWindow != null)
                    {
                        if (MainWindow.Reference.ToolWndAllDerivativesReport != null)
                        {
                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndAllDerivativesReport))
                            {
                                ActiveReport = AllDerivativesRptWindow.ActiveReport;
                                if (ActiveReport == ReportsName.DeriOrderReport)
                                {
                                    // The variable is reset so that rows matched in the cash table
                                    // cannot be reused for the derivatives window.
                                    tempOrderRows = null;
                                    if (NSEOrder.GetNSEOrderInstance().oNFOrders.dtNFOrderReport != null)
                                    {
                                        if (NSEOrder.GetNSEOrderInstance().oNFOrders.dtNFOrderReport.Rows.Count > 0)
                                        {
                                            // Only the segment column is searched in the
                                            // derivatives table. There is no fallback lookup by
                                            // contract descriptor here.
                                            tempOrderRows = NSEOrder.GetNSEOrderInstance().oNFOrders.dtNFOrderReport.Select(Colors.QDSegment + "= '" + ReportData + "'");
                                        }
                                    }
                                    if (tempOrderRows != null && tempOrderRows.Length > 0)
                                    {
                                        AllDerivativesRptWindow.SetReportsTab(OrderGroup.ALL);
                                        // The matched row goes to both the window and
                                        // SetFOReportRowData, and the tab is set to ALL first.
                                        AllDerivativesRptWindow.SetFOOrderReport(tempOrderRows[0], ReportData);
                                        SetFOReportRowData(tempOrderRows[0]);
                                    }
                                }
                                else if (ActiveReport == ReportsName.TurnOverReport || ActiveReport == ReportsName.ULWiseReport)
                                {
                                    AllDerivativesRptWindow.SetReportsTab(OrderGroup.ALL);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In separate-window mode, eReportName picks exactly one case. Names without a
                    // case do nothing.
                    switch (eReportName)
                    {
                        // The row lookup runs before the window checks, so the table is searched
                        // even when the cash order window is hidden.
                        case ReportsName.CashOrderReport:
                            OrderGroup OrdGrp = OrderGroup.ALL;
                            if (NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport != null)
                            {
                                if (NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Rows.Count > 0)
                                {
                                    tempOrderRows = NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Select(Colors.QDSegment + "= '" + ReportData + "'");
                                }
                            }
                            if (tempOrderRows != null && tempOrderRows.Length > 0)
                            {
                                // This TryParse is case-sensitive, unlike the combined-mode one,
                                // and a failed parse falls back to Equity rather than ALL. For
                                // example, a group cell "all" gives Equity here but ALL in
                                // combined mode. A DBNull cell converts to an empty string, which
                                // fails to parse and so also gives Equity.
                                bool bOrdType = Enum.TryParse(tempOrderRows[0][Colors.QDGrpType] == null ? "" : Convert.ToString(tempOrderRows[0][Colors.QDGrpType]), out OrdGrp);
                                if (CashOrderRptWindow != null)
                                {
                                    if (MainWindow.Reference.ToolWndCashOrderReport != null)
                                    {
                                        if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashOrderReport))
                                        {
                                            CashOrderRptWindow.SetReportsTab(bOrdType ? OrdGrp : OrderGroup.Equity);
                                            CashOrderRptWindow.SetReportsData(tempOrderRows[0], ReportData, bOrdType ? OrdGrp : OrderGroup.Equity);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The fallback lookup by contract descriptor mirrors combined
                                // mode. It updates the data without changing the tab, but it uses
                                // TryParse with the Equity default, so an unknown group does not
                                // throw here.
                                if (NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport != null && NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Rows.Count > 0)
                                {
                                    tempOrderRows = NSEOrder.GetNSEOrderInstance().oNCOrder.dtOrderReport.Select(Colors.QDContractDescriptor + "= '" + ReportData + "'");
                                }
                                else
                                {
                                    tempOrderRows = null;
                                }
                                if (tempOrderRows != null && tempOrderRows.Length > 0)
                                {
                                    bool bOrdType = Enum.TryParse(tempOrderRows[0][Colors.QDGrpType] == null ? "" : Convert.ToString(tempOrderRows[0][Colors.QDGrpType]), out OrdGrp);
                                    if (CashOrderRptWindow != null)
                                    {
                                        if (MainWindow.Reference.ToolWndCashOrderReport != null)
                                        {
                                            if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashOrderReport))
                                            {
                                                CashOrderRptWindow.SetReportsData(tempOrderRows[0], ReportData, bOrdType ? OrdGrp : OrderGroup.Equity);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case ReportsName.CashNetPosReport:
                            if (CashNetPosRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCashNetPosReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashNetPosReport))
                                    {
                                        CashNetPosRptWindow.SetReportsTab(OrderGroup.ALL);
                                    }
                                }
                            }
                            break;
                        case ReportsName.CashDPSRReport:
                            if (CashDPSRRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndCashDPSRReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndCashDPSRReport))
                                    {
                                        CashDPSRRptWindow.SetReportsTab(OrderGroup.ALL);
                                    }
                                }
                            }
                            break;
                        // For derivative orders, the table is searched only after the window is
                        // confirmed visible.
                        case ReportsName.DeriOrderReport:
                            if (FOOrderRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndDeriOrderReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndDeriOrderReport))
                                    {
                                        if (NSEOrder.GetNSEOrderInstance().oNFOrders.dtNFOrderReport != null)
                                        {
                                            if (NSEOrder.GetNSEOrderInstance().oNFOrders.dtNFOrderReport.Rows.Count > 0)
                                            {
                                                tempOrderRows = NSEOrder.GetNSEOrderInstance().oNFOrders.dtNFOrderReport.Select(Colors.QDSegment + "= '" + ReportData + "'");
                                            }
                                        }
                                        // Without a segment match, the derivative order window is
                                        // left unchanged. There is no second lookup.
                                        if (tempOrderRows != null && tempOrderRows.Length > 0)
                                        {
                                            FOOrderRptWindow.SetReportsTab(OrderGroup.ALL);
                                            FOOrderRptWindow.SetFOOrderReport(tempOrderRows[0], ReportData);
                                            SetFOReportRowData(tempOrderRows[0]);
                                        }
                                    }
                                }
                            }
                            break;
                        case ReportsName.TurnOverReport:
                            if (TurnOverRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndTurnOverReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndTurnOverReport))
                                    {
                                        TurnOverRptWindow.SetReportsTab(OrderGroup.ALL);
                                    }
                                }
                            }
                            break;
                        case ReportsName.ULWiseReport:
                            if (ULWiseRptWindow != null)
                            {
                                if (MainWindow.Reference.ToolWndULWiseReport != null)
                                {
                                    if (Util.IsToolWindowVisible(MainWindow.Reference.ToolWndULWiseReport))
                                    {
                                        ULWiseRptWindow.SetReportsTab(OrderGroup.ALL);
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Both report methods use the same log prefix, so the report name in the message
                // is what tells their failures apart.
                ExceptionLogger.GetWriter().Log(MessageConstants.SETREPORTWINDOW + eReportName.ToString() + Messages.STR_CommaSeparate + Convert.ToString(exception));
            }
        }
    }
}
