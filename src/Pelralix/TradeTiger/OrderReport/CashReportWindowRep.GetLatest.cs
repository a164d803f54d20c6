/*
 * Handles the cash report panel's request for the latest report data, and cancelling pending
 * orders from the order report. btnGetLatest_Click first deals with a locked terminal and checks
 * the user type. It then asks before dropping any pending request held in
 * ReportData.LastCashRequestID. Finally it branches on hk.SelectedIndex: each branch empties the
 * shared RequestUtilityNew.ObjRequestUtilityNew tables for that report, gets a message id and
 * calls CashOrderDetailRequest. CancelOrder selects pending rows from the order table, matches
 * each one to its rows in dtReportChild, builds an OrderInfo for it and passes the list to fx.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Pelralix.TradeTiger.StrategyRepository;



namespace Pelralix.TradeTiger.OrderReport
{
    using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
    using OrderInfo = Pelralix.TradeTiger.Global.OrderInfo;

    public partial class CashReportWindowRep : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Any exception that escapes the inner try is logged here with the full exception text.
        /// Inner failures are logged with the message, the code "766" and the source.
        /// </summary>
        private void btnGetLatest_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // With the terminal locked, the window is unlocked first. If a "Cash" entry is
                // present in dicReportsFromLayout, it is removed and the handler returns without
                // fetching. fq("close") is called only when that removal leaves the dictionary
                // empty. If there was no "Cash" entry, the fetch goes on only when fq("close")
                // returns true.
                if (Constants.IsTerminalLocked)
                {
                    this.UnlockTerminalOrWindow();
                    if (Constants.dicReportsFromLayout.ContainsKey("Cash"))
                    {
                        Constants.dicReportsFromLayout.Remove("Cash");
                        if (Constants.dicReportsFromLayout.Count == 0)
                        {
                            fq("close");
                            return;
                        }
                        return;
                    }
                    if (!fq("close"))
                    {
                        return;
                    }
                }
                else
                {
                    // When unlocked, any leftover layout entries are cleared, so a later locked
                    // pass will not find an earlier "Cash" entry.
                    if (Constants.dicReportsFromLayout.Count > 0)
                    {
                        Constants.dicReportsFromLayout.Clear();
                    }
                }
                // These layout resets happen before the user checks below, so they stay in effect
                // even when a check returns early.
                jt.Visibility = Visibility.Collapsed;
                // For horizontal gridsplitter
                jc.Height = new GridLength(0.0001, GridUnitType.Star);
                jd.Height = new GridLength(0, GridUnitType.Pixel);

                //For Search In Report Grid
                ju.Visibility = Visibility.Collapsed;

                // Only three user types are checked here; any other user type goes straight on to
                // the pending-request check and the request itself.
                var userType = UserInfo.UserId;

                if (userType == Constants.User.OnlineInvestor)
                {
                    // Online investors without a cash account id are stopped with a message and
                    // nothing is requested.
                    if (string.IsNullOrEmpty(General.GetCashAccountID()))
                    {
                        MsgBox.Show("Reports are not  available for Demat / MTF Order.", General.GetApplicationTitle(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                        return;
                    }
                }
                else if (userType == Constants.User.CallAndTradeUser)
                {
                    // A dealer with advance orders enabled gets FetchAdvanceOrderReport for
                    // it.Text. There is no return afterwards, so the switch below still sends the
                    // selected request as well.
                    if (General.IsDealerLogin() && General.GetUserSettings().IsAdvanceOrderEnabled)
                    {
                        FetchAdvanceOrderReport(it.Text);
                    }
                    else if (string.IsNullOrEmpty(General.GetClientCashAccountID()))
                    {
                        MsgBox.Show("Reports are not  available for Demat Past Order.", General.GetApplicationTitle(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                        return;
                    }
                }
                else if (userType == Constants.User.BackOffice)
                {
                    // Back office users need a client cash account id, the same rule as a
                    // call-and-trade user who is not an advance-order dealer.
                    if (string.IsNullOrEmpty(General.GetClientCashAccountID()))
                    {
                        MsgBox.Show("Reports are not  available for Demat Past Order.", General.GetApplicationTitle(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                        return;
                    }
                }

                // A non-empty LastCashRequestID marks an earlier request still outstanding.
                // Answering No keeps it and stops here; answering Yes cancels it through
                // General.CancelLastRequest(gvCash) before the new request goes out.
                if (!string.IsNullOrEmpty(ReportData.LastCashRequestID))
                {
                    // The index test keeps hk.Items from being indexed with -1 when nothing is
                    // selected; in that case only the logging is skipped.
                    if (hk.SelectedIndex > -1)
                    {
                        GeneralEvents.Reference.LogMessage(string.Concat("Terminating pending request of ", Convert.ToString(hk.Items[hk.SelectedIndex]), ReportData.LastCashRequestID));
                    }
                    if (MsgBox.Show("Do you still want to fetch latest?" + Environment.NewLine + "Pending request will be terminated.", "Cash", MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Question) == MsgBox.MessageBoxResult.No)
                    {
                        return;
                    }
                    General.CancelLastRequest(gvCash);
                }
                try
                {
                    Constants.IsFrmCustDnt = false;
                    string sMessageId = string.Empty;
                    string value = string.Empty;
                    string turnoverScrip;
                    // Index 0, or a collapsed iu, counts as no scrip chosen. An empty result
                    // leaves selectedTurnOverScrip at its previous value instead of clearing it.
                    if (iu.SelectedIndex >= 1 && iu.Visibility != System.Windows.Visibility.Collapsed)
                    {
                        turnoverScrip = Convert.ToString(iu.SelectedValue);
                    }
                    else
                    {
                        turnoverScrip = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(turnoverScrip))
                    {
                        selectedTurnOverScrip = turnoverScrip;
                    }
                    // Order Book Request
                    switch (hk.SelectedIndex)
                    {
                        // Most branches empty their tables and set gridControl.ItemsSource to null
                        // while holding the lock on gridControl. They turn a fixed number into a
                        // message id through Response.GetMessageId and then call
                        // CashOrderDetailRequest. Cases 4 to 7 hand off to their own request
                        // methods. An index outside 0 to 9, including -1, matches no case and
                        // sends nothing.
                        case 0:
                            //Order Book Detail Request
                            lock (gridControl)
                            {
                                // The order-book branch resets its record counter and empties
                                // every table it feeds before the request is sent. These are the
                                // order detail, basket, trail, trade and order report tables,
                                // report table 13, dtReportTrail and dtReportChild; the tables of
                                // gm are removed.
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.totalCrntRecdCountNCOrder = 0;
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtNewOrderDetails.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oOrderDetails.dtNewOrderDetails.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtBktDetails.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtTrlDetails.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderDetail.Rows.Clear();
                                Globals.oOrderReport.GetReportTable(13).Rows.Clear();
                                dtReportTrail.Rows.Clear();
                                dtReportChild.Rows.Clear();
                                gm.Tables.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtTradeDetail.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Clear();


                                gridControl.ItemsSource = null;
                                // 901 is passed by reference and the returned string becomes the
                                // id sent with the "Order" request.
                                int MessageID = 901;
                                sMessageId = Response.GetMessageId(ref MessageID);
                                value = "Order";
                            }
                            gt = false;
                            CashOrderDetailRequest(sMessageId, value);
                            break;
                        //Net-Position Request
                        case 1:
                            // Net position empties both the position and turnover tables and
                            // resets its counter before asking with 902.
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = null;
                                RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetPostionReport.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNetposition.totalCrntRecdCountNCNet = 0;
                                int msgid = 902;
                                sMessageId = Response.GetMessageId(ref msgid);
                                value = "Net Position";
                            }
                            CashOrderDetailRequest(sMessageId, value);
                            break;
                        //Limit Statement Request
                        case 2:
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = null;

                                // For users other than online investors, two more requests go out
                                // while the lock is still held: net position (902) and NF net
                                // position (904). sMessageId is then overwritten with the limit
                                // statement id (907), so online investors receive only the limit
                                // statement request.
                                if (UserInfo.UserId != Constants.User.OnlineInvestor)
                                {
                                    //Datatable for Net Position
                                    RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetPostionReport.Rows.Clear();
                                    RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Clear();
                                    RequestUtilityNew.ObjRequestUtilityNew.oNetposition.totalCrntRecdCountNCNet = 0;
                                    int msgid = 902;
                                    sMessageId = Response.GetMessageId(ref msgid);
                                    value = "Net Position";
                                    CashOrderDetailRequest(sMessageId, value);
                                    int msgidN = 904;
                                    CashOrderDetailRequest(Response.GetMessageId(ref msgidN), "NF Net Position");
                                }

                                // DataTable.Clear removes all rows of the limit report; its record
                                // counter is reset just after.
                                RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.dtLimitReport.Clear();

                                RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.totalCrntRecdCountNCLmt = 0;
                                int msgidL = 907;
                                sMessageId = Response.GetMessageId(ref msgidL);
                                value = "Limit Statement";
                            }
                            // PlaceLimitWindow runs outside the lock and before the limit
                            // statement request is sent.
                            PlaceLimitWindow();
                            CashOrderDetailRequest(sMessageId, value);
                            break;
                        //DPSR Request
                        case 3:
                            lock (gridControl)
                            {
                                //Re-set the Total  Record count
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.totalCrntRecdCountNCDpsr = 0;

                                int messageId = 905;
                                sMessageId = Response.GetMessageId(ref messageId);
                                value = "DPSR";

                                gridControl.ItemsSource = null;

                                //Datatable for DPSR
                                RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Clear();

                                if (UserInfo.UserId == Constants.User.OnlineInvestor)
                                {
                                    General.CheckForUserAccType(Globals.oOrderReport, "DPSR", false);
                                }
                            }
                            CashOrderDetailRequest(sMessageId, value);
                            break;
                        //Trade-Book Request

                        case 4:
                            // The trade, brokerage, adjustment and tax branches neither take the
                            // lock nor clear any tables here; their request methods do all of that
                            // work.
                            TradeBookDetailsRequest();
                            break;
                        //Brokerage-Item Detail Request

                        case 5:
                            BrokerageItemDetailRequest();
                            break;
                        //Adjustment-Item Detail Request
                        case 6:
                            AdjustmentItemDetailRequest();
                            break;
                        //Tax-Item Detail Request
                        case 7:
                            TaxItemDetailsRequest();
                            break;
                        //Intraday Limit Request
                        case 8:
                            lock (gridControl)
                            {
                                //Re-set the Total  Record count
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.totalCrntRecdCountNCIntrLmt = 0;

                                RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit.dtIntradayLimit.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNCIntradayLimit.dtIntradayLimitDetails.Rows.Clear();

                                int messageId = 908;
                                sMessageId = Response.GetMessageId(ref messageId);
                                value = "Intraday Limit";

                                gridControl.ItemsSource = null;
                            }
                            CashOrderDetailRequest(sMessageId, value);
                            break;
                        //UnSettled Position Request
                        case 9:
                            lock (gridControl)
                            {
                                // Unsettled position resets its counter and empties its table,
                                // then asks with 906.
                                RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.totalCrntRecdCountNCUnset = 0;
                                RequestUtilityNew.ObjRequestUtilityNew.oUnsettledPos.dtUnSettledPos.Rows.Clear();
                                int messageId = 906;
                                sMessageId = Response.GetMessageId(ref messageId);
                                value = "UnSettled Position";

                                gridControl.ItemsSource = null;
                            }
                            CashOrderDetailRequest(sMessageId, value);
                            break;
                    }


                }
                catch (Exception ex)
                {
                    // The full exception text is left to the outer handler; this one logs only the
                    // message, the code "766" and the source.
                    GeneralEvents.Reference.LogMessage(string.Concat(UVAppMsg.GetString(MessageTable.ExceptionError) + "." + Environment.NewLine, ex.Message, "766", ex.Source));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(UVAppMsg.GetString(MessageTable.ExceptionError) + ". " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// For any user other than an online investor, General.FocusParticularWindow is called on
        /// Globals.oOrderReport twice, once per response message id. Errors go to ErrorLog rather
        /// than LogMessage.
        /// </summary>
        private static void PlaceLimitWindow()
        {
            try
            {
                if (UserInfo.UserId != Constants.User.OnlineInvestor)
                {
                    General.FocusParticularWindow(Globals.oOrderReport, Constants.socketResponseMessageID.UserXmlReceiveResponse);
                    General.FocusParticularWindow(Globals.oOrderReport, Constants.socketResponseMessageID.SpreadSharingPluginConfigurationResponse);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(UVAppMsg.GetString(MessageTable.ExceptionError), ex);
            }
        }




        /// <summary>
        /// The action depends on the text of id.Content. The modify caption goes to
        /// ModifyFocusedOrder or to GetOrderList on gvCash.FocusedRow, depending on
        /// IsNewOrderControl. The cancel and cancel-all captions go to ConfirmAndCancelOrder. Any
        /// other text sets hk.SelectedIndex to 3, the index that btnGetLatest_Click maps to the
        /// DPSR request.
        /// </summary>
        private void btnBacktoDPSR_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (System.Convert.ToString(id.Content) == Constants.frmOrderMaintenance_ModifyCaption)
                {
                    //Call open Modify Order pop up.

                    if (Constants.IsNewOrderControl)
                    {
                        IOrder modifiedOrder = ModifyFocusedOrder();
                    }
                    else
                    {
                        Pelralix.TradeTiger.Global.OrderInfo NCOrderInfo = GetOrderList(gvCash.FocusedRow);
                    }
                }
                else if (Convert.ToString(id.Content) == Constants.frmOrderMaintenance_CancelCaption || Convert.ToString(id.Content) == Constants.frmOrderMaintenance_CancelAllCaption)
                {
                    // Call-and-trade users pass 1 and only when IsCallAndTradeDealerTradeAllowed
                    // returns more than zero; online investors pass 0. All other users, including
                    // call-and-trade users without that permission, get the message.
                    if (UserInfo.UserId == Constants.User.CallAndTradeUser && General.IsCallAndTradeDealerTradeAllowed() > 0)
                    {
                        ConfirmAndCancelOrder(1, RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport, dtReportChild, Constants.OrderType.Normal);
                    }
                    else if (UserInfo.UserId == Constants.User.OnlineInvestor)
                    {
                        ConfirmAndCancelOrder(0, RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport, dtReportChild, Constants.OrderType.Normal);
                    }
                    else
                    {
                        MsgBox.Show("Sorry! You are not Login with authorize Id", "Cash", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                    }
                }
                else
                {
                    hk.SelectedIndex = 3;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(UVAppMsg.GetString(MessageTable.ExceptionError) + ". " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// colIndex 1 cancels only the selected pending rows of parentOrderTable; any other value
        /// takes every pending row. orderType becomes each OrderInfo's OrderCategory, while the
        /// list itself is passed on with OrderType.Normal.
        /// </summary>
        private void CancelOrder(int colIndex, DataTable parentOrderTable, DataTable dtReportChild, Constants.OrderType orderType)
        {
            try
            {
                // The guards run in this order: an empty grid returns silently, while a locked
                // terminal, no KP login for "7624" or a focused row not cancellable in
                // contract-note mode each show a message and return.
                if (gridControl.VisibleRowCount <= 0)
                {
                    return;
                }

                if (Constants.IsTerminalLocked)
                {
                    MsgBox.Show(UVAppMsg.GetString(MessageTable.CancelWhileTerminalLock), General.GetApplicationTitle(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                    return;
                }

                if (!IsKPServiceableLogin("7624"))
                {
                    MsgBox.Show("No Active KP User is available, please try after sometime.", "Cash", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                    return;
                }

                if (!General.IsCancelableContractNoteMode(gridControl.GetFocusedRow(), null))
                {
                    MsgBox.Show("Scrip not available for order cancellation via trading terminal.", "Cash", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                    return;
                }

                StringBuilder sb = new StringBuilder();
                string msg = string.Empty;
                // With colIndex 1 the filter is [Select] = 1 AND [Order Status] = 'Pending'; with
                // any other value it is just [Order Status] = 'Pending'.
                switch (colIndex)
                {
                    case 1:
                        msg = UVAppMsg.GetString(MessageTable.CancelCurrentOrder);
                        sb.Append("[Select] = 1 AND [Order Status] = '").Append("Pending").Append("'");
                        break;
                    default:
                        msg = UVAppMsg.GetString(MessageTable.CancelAllOrder);
                        sb.Append("[Order Status] = '").Append("Pending").Append("'");
                        break;
                }

                // When DataTable.Select matches nothing, the user is told there is no row to
                // cancel before any confirmation is asked.
                DataRow[] dr = parentOrderTable.Select(sb.ToString());
                if (dr.Length == 0)
                {
                    MsgBox.Show(UVAppMsg.GetString(MessageTable.NoCancelableRow), "Cash", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                    return;
                }
                // Both No and Cancel abort, so only an explicit Yes continues.
                MsgBox.MessageBoxResult msgResult = MsgBox.Show(msg, "Cash", MsgBox.MessageBoxButton.YesNo, MsgBox.MessageBoxIcon.Information);
                if (msgResult == MsgBox.MessageBoxResult.No || msgResult == MsgBox.MessageBoxResult.Cancel)
                {
                    return;
                }
                // Each parent row is matched to dtReportChild by OrderID. A parent with no child
                // rows gets no OrderInfo at all, so three pending parents with children for only
                // two of them give a list of two.
                List<OrderInfo> NCOrderInfo = new List<OrderInfo>();
                for (int i = 0; i < dr.Length; i++)
                {
                    DataRow row = dr[i];
                    OrderInfo NCinfo = new OrderInfo();
                    string strStatus = string.Empty;
                    // sb still holds the status filter, so it is cleared before the OrderID filter
                    // is built.
                    sb.Clear();
                    sb.Append("OrderID = '").Append(row[Constants.gridCol_Cash_OrderID]);
                    sb.Append("'");
                    DataRow[] StatusFilterdRow = dtReportChild.Select(sb.ToString());
                    if (StatusFilterdRow.Length != 0)
                    {
                        // Only the first matching child row's status is read. For the three
                        // cancelled texts, row is switched to that child row, so every later field
                        // comes from the child, with UniqueOrderID "1" and the child order id.
                        // Only the exact text "Cancelled by User" picks the CancelledByUser
                        // colour; the other two pick CancelledAfterMarket.
                        switch (Convert.ToString(StatusFilterdRow[0][Constants.gridCol_Cash_OrderStatus]).Trim())
                        {
                            case "Cancelled by User":
                            case "Cancelled After Market Order":
                            case "Cancelled By User":
                                {
                                    NCinfo.OrderStatus = Constants.NewOrderStatus.Cancelled;
                                    NCinfo.ColorCode = GetColorCode(Convert.ToString(StatusFilterdRow[0][Constants.gridCol_Cash_OrderStatus]).Trim() == "Cancelled by User" ? Constants.frmOrderMaintenance_CancelledByUser : Constants.frmOrderMaintenance_CancelledAfterMarket);
                                    row = StatusFilterdRow[0];
                                    NCinfo.UniqueOrderID = "1";
                                    NCinfo.OrderID = Convert.ToString(row[Constants.gridCol_Cash_ChildOrderID]);
                                    break;
                                }

                            // Any other child status leaves row on the parent, and the order is
                            // treated as pending with the parent's unique id and order id.
                            default:
                                {
                                    NCinfo.OrderStatus = Constants.NewOrderStatus.Pending;
                                    NCinfo.ColorCode = GetColorCode(Convert.ToString(row[Constants.gridCol_Cash_OrderStatus]));
                                    NCinfo.UniqueOrderID = Convert.ToString(row[Constants.gridCol_Cash_UniqueOrderID]).Trim();
                                    NCinfo.OrderID = Convert.ToString(row[Constants.gridCol_Cash_OrderID]);
                                    break;
                                }
                        }
                        // A failing conversion in this block logs and skips only the current row;
                        // the loop goes on with the next one.
                        try
                        {
                            // Online investors keep the raw source flag. For other users a flag of
                            // exactly "90170" is replaced by Constants.IgniteChannelCode, and
                            // every other flag is kept as read.
                            if (UserInfo.UserId == Constants.User.OnlineInvestor)
                            {
                                NCinfo.SourceFlag = Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]);
                            }
                            else if (Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]) == "90170")
                            {
                                NCinfo.SourceFlag = Constants.IgniteChannelCode;
                            }
                            else
                            {
                                if (Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]).StartsWith("90170") && Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]).Contains("J"))
                                    NCinfo.SourceFlag = Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]);
                                else
                                    NCinfo.SourceFlag = Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]);
                            }

                            // A raw flag starting with "Portfolio" overrides the status with
                            // Registered and builds a pipe-joined message. For example, order A1
                            // with flag Portfolio1 gives "A1|Portfolio1|0|Order ID Register "
                            // followed by the cancelled-by-user caption.
                            if (Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]).StartsWith("Portfolio"))
                            {
                                NCinfo.OrderStatus = Constants.NewOrderStatus.Registered;
                                NCinfo.Message = String.Concat(NCinfo.OrderID, "|", Convert.ToString(row[Constants.gridCol_Cash_SourceFlag]), "|", "0", "|", "Order ID Register " + Constants.frmOrderMaintenance_CancelledByUser);

                            }

                            strStatus = Convert.ToString(row[Constants.gridCol_Cash_OrderStatus]).Trim();
                            NCinfo.Penum = Convert.ToString(row[Constants.gridCol_Cash_Trantype]);
                            NCinfo.Exchange = Convert.ToString(row[Constants.gridCol_Cash_Exch]);
                            NCinfo.Scrip = Convert.ToString(row[Constants.gridCol_Cash_Scrip]);
                            NCinfo.Series = Convert.ToString(row[Constants.gridCol_Cash_Series]);
                            NCinfo.ScripKey = General.GetScripKey(General.GetExchangeCode(NCinfo.Exchange), NCinfo.Scrip);
                            NCinfo.OrderCategory = orderType;
                            // StatusNo is taken only after the status is final, so it reflects the
                            // Portfolio override when that applies.
                            NCinfo.StatusNo = Constants.GetStatusNo(NCinfo.OrderStatus);
                            string productType = Convert.ToString(row[Constants.gridCol_Cash_ProType]);
                            NCinfo.ProType = Constants.GetProductType(productType);
                            NCinfo.CID = Convert.ToString(row[Constants.gridCol_Cash_C_ID]);
                            NCinfo.SL_TP = Convert.ToString(row[Constants.gridCol_Cash_Sl_TP]);
                            // The direct cast needs the cell to hold a boxed int; anything else
                            // throws, and the row is dropped by the catch below.
                            NCinfo.DecVal = (int)row[Constants.gridCol_Cash_DecVal];
                            NCinfo.BehaviourFlag = Convert.ToString(row[Constants.gridCol_Cash_BFlag]);
                            NCinfo.ExecutedQty = Convert.ToString(row[Constants.gridCol_Cash_FilledQty]);
                            NCinfo.UpdatedLastDateTime = Convert.ToString(row[Constants.gridCol_Cash_LastModifiedDate]);
                            NCinfo.C_Period = Convert.ToString(row[Constants.gridCol_Cash_Period]);
                            NCinfo.AvgPrice = Convert.ToString(row[Constants.gridCol_Cash_Avgprice]);
                            NCinfo.Price = Convert.ToString(row[Constants.gridCol_Cash_Price]);
                            // A "MARKET" price becomes "MKT" for both price and display, with
                            // trigger "0". Otherwise display and trigger come from their columns,
                            // and an empty trigger still falls back to "0".
                            if (NCinfo.Price == "MARKET")
                            {
                                NCinfo.Price = "MKT";
                                NCinfo.DisplayPrice = "MKT";
                                NCinfo.TriggerPrice = "0";
                            }
                            else
                            {
                                NCinfo.DisplayPrice = Convert.ToString(row[Constants.gridCol_Cash_Price]);
                                NCinfo.TriggerPrice = Convert.ToString(row[Constants.gridCol_Cash_TriggerPrice]);
                            }
                            if (string.IsNullOrEmpty(NCinfo.TriggerPrice))
                            {
                                NCinfo.TriggerPrice = "0";
                            }
                            // PendingQty starts at the full quantity, and Convert.ToInt32 throws
                            // on non-numeric text, which skips the row.
                            NCinfo.PendingQty = Convert.ToInt32(Convert.ToString(row[Constants.gridCol_Cash_Qty]));
                            NCinfo.TrailingPrice = "0";
                            NCinfo.TargetPrice = "0";
                            NCinfo.WaitAndTradePrice = "0";
                            NCinfo.DisclosedQty = "0";

                            // strStatus was read from row, so for cancelled orders it is the
                            // child's status. Those get SL_TP "0" and PendingQty equal to Qty
                            // minus FilledQty, for example 100 - 40 = 60. Statuses not listed keep
                            // the full quantity.
                            switch (strStatus)
                            {
                                case "Pending":
                                case "Partially Executed":
                                    NCinfo.PendingQty = Convert.ToInt32(Convert.ToString(row[Constants.gridCol_Cash_Qty]));
                                    break;
                                case "Cancelled By User":
                                case "Cancelled After Market Order":
                                case "Cancelled by User":
                                    NCinfo.SL_TP = "0";
                                    NCinfo.PendingQty = Convert.ToInt32(Convert.ToString(row[Constants.gridCol_Cash_Qty])) - Convert.ToInt32(Convert.ToString(row[Constants.gridCol_Cash_FilledQty]));
                                    break;
                            }

                            NCOrderInfo.Add(NCinfo);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.LogMessage(string.Concat(UVAppMsg.GetString(MessageTable.ExceptionError) + "." + Environment.NewLine, ex.Message, "766", ex.Source));
                        }
                    }
                }

                // When fx is null, nothing further happens and no message is shown. An empty list,
                // for example when every row was skipped, shows the no-cancelable-row message
                // instead of calling fx.
                if (fx != null)
                {
                    if (NCOrderInfo.Count > 0)
                    {
                        fx(NCOrderInfo, Constants.OrderType.Normal);
                    }
                    else
                    {
                        MsgBox.Show(UVAppMsg.GetString(MessageTable.NoCancelableRow), "Cash", MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the guards, the filters or the fx call end up here and are
                // logged with the code "766".
                GeneralEvents.Reference.LogMessage(string.Concat(UVAppMsg.GetString(MessageTable.ExceptionError) + "." + Environment.NewLine, ex.Message, "766", ex.Source));
            }
        }
    }


}
