/*
 * Click handlers for the action buttons of the cash order report. Most of them read the focused
 * row of gvCash and branch on a button's Tag ("EXIT"/"ENTRY" or "UNLOCK"/"SAVE"/"SYNCH") or on
 * Constants.IsNewOrderControl. Depending on that, they open an order window, collapse a row's
 * panel by editing dtOrderReport, or build a request. Requests start from an OrderReportHeader and
 * go out through the fv delegate as a transaction code plus the request's string form. When fv is
 * null, no request is sent. Every handler catches any exception and logs it through
 * ActivityTrackingUI with its own numeric prefix, so failures never reach the user as a dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using DevExpress.Data;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.ReportServices;
using System.Linq;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindowRep : UserControl
    {
        /// <summary>
        /// Sends the amount typed in hl as a simulator add-CCB request, then puts the placeholder
        /// text back into hl.
        /// </summary>
        private void btnAddCCB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The placeholder test comes first, so the placeholder is never converted. Text
                // that is not a number, including an empty box, makes Convert.ToDecimal throw.
                // That goes to the catch below and is only logged, with no message to the user.
                if (hl.Text == "CCB Amount" || Convert.ToDecimal(hl.Text) == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please enter a valid CCB amount", "Pelralix Simulator", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    hl.Focus();
                    return;
                }
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Utility.Convert(ref Constants.SessionID);
                // The transaction code is converted with Utility.Convert and reused below:
                // ConsolidatedRequestID is that converted code followed by "BSE".
                int tranCode = (int)Constants.TradeRequestTranCode.SimulatorAddCCBRequest;
                header.TransactionCode = Utility.Convert(ref tranCode);
                header.ConsolidatedRequestID = header.TransactionCode + "BSE";
                header.RequestorID = "";
                header.ExchangeID = String.Empty;
                header.UserID = String.Empty;
                header.ClientID = String.Empty;
                header.OrderType = "BSE";

                Pelralix.TradeTiger.Global.SimulatorAddCCBRequest SimulatorAddCCBRequest = new Pelralix.TradeTiger.Global.SimulatorAddCCBRequest();
                SimulatorAddCCBRequest.Header = header;
                SimulatorAddCCBRequest.Segment = "Cash";
                // Neither time is zero-padded, and only RequestTime carries milliseconds. For
                // 09:05:03.007, RequestTime is "9:5:3:7" and ExchangeTime is "9:5:3".
                SimulatorAddCCBRequest.RequestTime = Constants.ExchangeTime.Hour.ToString() + ":" + Constants.ExchangeTime.Minute + ":" + Constants.ExchangeTime.Second + ":" + Constants.ExchangeTime.Millisecond;
                SimulatorAddCCBRequest.ExchangeTime = Constants.ExchangeTime.Hour.ToString() + ":" + Constants.ExchangeTime.Minute + ":" + Constants.ExchangeTime.Second;
                // The raw text is sent, so "1,000" goes out exactly as typed after it passed the
                // ToDecimal check.
                SimulatorAddCCBRequest.CCBValue = Convert.ToString(hl.Text);
                SimulatorAddCCBRequest.QryTime = GetQryTime();
                SimulatorAddCCBRequest.Filler1 = "";

                // Without fv the request is dropped silently, but the amount box is still reset
                // below.
                if (fv != null)
                {
                    fv(Constants.TradeRequestTranCode.SimulatorAddCCBRequest, SimulatorAddCCBRequest.ToString());
                }
                // Once the placeholder is restored, a second click without new input fails the
                // check at the top.
                hl.Text = "CCB Amount";
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35090" + ErrorBuilder.GetDescription(ex) + " " + ErrorBuilder.GetExceptionType(ex));
            }
        }

        /// <summary>
        /// Sends a reset-CCB request that carries only the header and QryTime. The handler shows no
        /// confirmation and checks no input.
        /// </summary>
        private void btnResetCCB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Utility.Convert(ref Constants.SessionID);
                int tranCode = (int)Constants.TradeRequestTranCode.SimulatorResetCCBRequest;
                header.TransactionCode = Utility.Convert(ref tranCode);
                header.ConsolidatedRequestID = header.TransactionCode + "BSE";
                header.RequestorID = "";
                header.ExchangeID = String.Empty;
                header.UserID = String.Empty;
                header.ClientID = String.Empty;
                header.OrderType = "BSE";

                Pelralix.TradeTiger.Global.SimulatorResetCCBRequest SimulatorResetCCBRequest = new Pelralix.TradeTiger.Global.SimulatorResetCCBRequest();
                SimulatorResetCCBRequest.Header = header;
                SimulatorResetCCBRequest.QryTime = GetQryTime();
                if (fv != null)
                {
                    fv(Constants.TradeRequestTranCode.SimulatorResetCCBRequest, SimulatorResetCCBRequest.ToString());
                }
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35110" + ErrorBuilder.GetDescription(ex) + " " + ErrorBuilder.GetExceptionType(ex));
            }
        }

        /// <summary>
        /// Tag "EXIT" closes the focused row's panel, and "ENTRY" opens the order details. Any
        /// other Tag value does nothing.
        /// </summary>
        private void btnOrderDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A negative handle or a null row means no data row is focused, so there is
                // nothing to act on.
                if (gvCash.FocusedRowHandle < 0 || gvCash.GetRow(gvCash.FocusedRowHandle) == null) return;
                
                switch (Convert.ToString(hr.Tag))
                {
                    case "EXIT":
                        // The filter is built by concatenation, for example RowHandle='12'. Every
                        // matching row is marked collapsed, and if none match the loop does
                        // nothing.
                        foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("RowHandle='" + gridControl.GetCellValue(gvCash.FocusedRowHandle, "RowHandle") + "'"))
                        {
                            dr["PanelVisible"] = Visibility.Collapsed;
                        }

                        HideCashPanels();
                        // Rowhandle records the user action once the panels are hidden.
                        Rowhandle(Constants.eUserAction.ORDEROPTION);
                        break;
                    case "ENTRY":
                        if (Constants.IsNewOrderControl)
                        {
                            ShowNewOrderWindow(OrderInvoke.ORDERDETAILS);
                        }
                        else
                        {
                            // hg is cleared before the older details view opens, the same step
                            // btnSell_Click takes.
                            hg = false;
                            OrderInfo orderinfo = ShowOrderDetails(Constants.OrderType.ORDERDETAILS, "Order Details", gvCash.FocusedRowHandle, false);
                        }
                        break;

                }

            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35130" + ErrorBuilder.GetDescription(ex) + " " + ErrorBuilder.GetExceptionType(ex));
            }
        }

        /// <summary>
        /// Same Tag scheme as btnOrderDetails_Click, but here only the "EXIT" branch needs a
        /// focused row. "ENTRY" opens the trade window even when no row is focused.
        /// </summary>
        private void btnTradeDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                switch (Convert.ToString(hs.Tag))
                {
                    case "EXIT":
                        if (gvCash.FocusedRowHandle < 0 || gvCash.GetRow(gvCash.FocusedRowHandle) == null) return;

                        // The status comparison ignores case because of ToUpper. An order in any
                        // of these five final states blocks closing and tells the user to
                        // synchronize first.
                        if (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() == "FULLY EXECUTED" ||
                            Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() == "REJECTED" ||
                            Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() == "CANCELLED" ||
                            Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() == "EXPIRED" ||
                            Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() == "DISABLED")
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")) +
                            "<br>Press SynchAll to get new updates<br> and perform your operation", "Close Trade Details Page", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                            bool retVal = gvCash.Focus();
                            return;
                        }
                        // This runs only when the status check above passes, so the panel of a
                        // final-state order stays open.
                        foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("RowHandle='" + gridControl.GetCellValue(gvCash.FocusedRowHandle, "RowHandle") + "'"))
                        {
                            dr["PanelVisible"] = Visibility.Collapsed;
                        }
                        HideTradeDetailsPanels();
                        Rowhandle(Constants.eUserAction.TRADEDETAILS);
                        break;
                    case "ENTRY":
                        if (Constants.IsNewOrderControl)
                        {
                            LaunchNewOrderWindow();
                        }
                        else
                        {
                            ShowTradeDetails();
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35150" + ErrorBuilder.GetDescription(ex) + " " + ErrorBuilder.GetExceptionType(ex));
            }
        }

        /// <summary>
        /// Chooses its path from the row's Type column, then builds and sends a DynaPreRequest for
        /// the focused row. Any Type other than TRL, EXIT or ENTRY skips the switch and still sends
        /// the request.
        /// </summary>
        private void btnTRLDetails_Click(object sender, RoutedEventArgs e)
        {
            // Declared before the try and starting at zero, so a RemainingQty that TryParse
            // rejects leaves zero and is treated as an empty quantity.
            decimal result = 0;
            try
            {
                if (gvCash.FocusedRowHandle < 0)
                {
                    return;
                }

                switch (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Type")).ToUpper())
                {
                    // Inside this case the Type is already "TRL", so the message always appears
                    // and the handler returns without sending anything.
                    case "TRL":
                        if (string.Compare(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "Type")).ToUpper(), "TRL", true) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = CustomMessageBox.CustomMessageBox.Show("Cover Details page cannot be closed. Press SynchAll to get new updates and perform your operation", "Cover Details", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                        }
                        bool retVal = gvCash.Focus();
                        return;
                    // Collapses the row's panel, then falls through to send the request.
                    case "EXIT":
                        foreach (DataRow dr in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("RowHandle='" + gridControl.GetCellValue(gvCash.FocusedRowHandle, "RowHandle") + "'"))
                        {
                            dr["PanelVisible"] = Visibility.Collapsed;
                        }
                        break;
                    case "ENTRY":
                        // For segment "5", only a status that is exactly "EXECUTED" goes on to the
                        // request. "FULLY EXECUTED" does not match and shows the error.
                        if (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "ExchangeSegment")).ToUpper() == "5")
                        {
                            if (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() != "EXECUTED")
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result3 = CustomMessageBox.CustomMessageBox.Show("Cover orders can be placed only for BUY orders in the CASH segment", "Cover Details", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                bool retVal2 = gvCash.Focus();
                                return;
                            }
                        }
                        else
                        {
                            // A segment containing "FUT" needs both the EXECUTED status and a
                            // positive remaining quantity. Any other segment reaches the
                            // zero-quantity message directly.
                            if (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "ExchangeSegment")).Contains("FUT"))
                            {
                                if (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "OrderStatus")).ToUpper() != "EXECUTED")
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult result4 = CustomMessageBox.CustomMessageBox.Show("Cover orders can be placed only for BUY orders in the CASH segment", "Cover Details", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                    bool retVal3 = gvCash.Focus();
                                    return;
                                }
                                string remainingQty = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "RemainingQty"));
                                bool parsed = decimal.TryParse(remainingQty, out result);
                                // For example, "25" parses to 25 and leaves the switch to send the
                                // request, while "0" or "" reaches the message below.
                                if (result > 0)
                                {
                                    break;
                                }
                            }
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result5 = CustomMessageBox.CustomMessageBox.Show("Cover orders cannot be placed as the Remaining Quantity is Zero ", "Cover Details", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                            bool retVal4 = gvCash.Focus();
                            return;
                        }
                        break;
                }

                // From here on the request is built. Only the TRL case and the failed ENTRY checks
                // return before this point.
                ResetInstNoBase();
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Utility.Convert(ref Constants.SessionID);
                int tranCode = (int)Constants.TradeRequestTranCode.DynaPreRequest;
                header.TransactionCode = Utility.Convert(ref tranCode);
                OrderReportHeader header2 = header;
                // ConsolidatedRequestID depends only on the fixed transaction code plus "BSE", so
                // repeated clicks produce the same ID.
                header2.ConsolidatedRequestID = Tools.Utility.Convert(ref tranCode) + "BSE";
                header.RequestorID = "";
                header.ExchangeID = "";
                header.UserID = "";
                header.ClientID = "";
                header.OrderType = "BSE";

                DynaPreRequestHeader DynaPreRequestHeader = new DynaPreRequestHeader();
                DynaPreRequestHeader.HeaderField = header;
                DynaPreRequestHeader.Segment = string.Empty;
                DynaPreRequestHeader.PreType = string.Empty;
                DynaPreRequestHeader.QryTime = GetQryTime();
                DynaPreRequestHeader.RequestorType = string.Empty;
                DynaPreRequestHeader.OrderType = string.Empty;

                // A fixed code, converted the same way as the transaction code, is passed to
                // UpdateHeader before Filler1 is set.
                int addHeaderField = 9013;
                DynaPreRequestHeader.UpdateHeader(Utility.Convert(ref addHeaderField));

                // The focused row's RowHandle is kept in gr, carried in Filler1, and stored in he
                // under the request ID. Contents.oReqId and ReportData.LastCashRequestID record
                // the same ID, so a repeated request writes under the same keys again.
                gr = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "RowHandle"));
                DynaPreRequestHeader.Filler1 = gr;
                Contents.oReqId[header.ConsolidatedRequestID] = "CashReport";
                he[header.ConsolidatedRequestID] = gr;
                ReportData.LastCashRequestID = header.ConsolidatedRequestID;
                // Removes the earlier TRLDETAILS rows for this RowHandle before the new request
                // goes out. DataTable.Select returns an array, so removing rows while looping over
                // it does not disturb the loop.
                if (RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Rows.Count != 0)
                {
                    DataRow[] dr = RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Select("DetailsPageID='TRLDETAILS' AND RowHandle='" + DynaPreRequestHeader.Filler1 + "'");

                    foreach (DataRow row in dr)
                    {
                        RequestUtilityNew.ObjRequestUtilityNew.oTrailDetails.dtTrlDetails.Rows.Remove(row);
                    }
                }
                if (fv != null)
                {
                    fv(Constants.TradeRequestTranCode.DynaPreRequest, DynaPreRequestHeader.ToString());
                }
                // The action is recorded even when fv is null and nothing was sent.
                Rowhandle(Constants.eUserAction.TRLDETAILS);

            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35170" + ErrorBuilder.GetDescription(ex) + ErrorBuilder.GetExceptionType(ex));
            }
        }

        /// <summary>
        /// Closes out the report, either by squaring off all positions or by cancelling all orders,
        /// depending on the order control in use.
        /// </summary>
        private void btnCancelAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tile bar reset and the collapse of jt, jc and jd happen before the lock
                // check, so the panel closes even on a locked terminal.
                GeneralEvents.Reference.SetTileBarColor(this, "Default", false);
                jt.Visibility = Visibility.Collapsed;
                jc.Height = new GridLength(0.0001, GridUnitType.Star);
                jd.Height = new GridLength(0.0, GridUnitType.Pixel);

                // A locked terminal shows a message titled with SessionValue() and stops before
                // CLOSEALL is recorded.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Terminal is Locked", SessionValue(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return;
                }

                Rowhandle(Constants.eUserAction.CLOSEALL);
                
                if(Constants.IsNewOrderControl)
                SquareOffAllPositions();
                else
                CancelAllOrders();
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35190" + ErrorBuilder.GetDescription(ex) + " " + ErrorBuilder.GetExceptionType(ex));
            }
        }

        /// <summary>
        /// Opens the sell form for the focused row, using the same control choice as the ENTRY path
        /// of btnOrderDetails_Click.
        /// </summary>
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gvCash.FocusedRowHandle < 0 || gvCash.GetRow(gvCash.FocusedRowHandle) == null) return;
                if (Constants.IsNewOrderControl)
                {
                    ShowNewOrderWindow(OrderInvoke.SELL);
                }
                else
                {
                    hg = false;
                    OrderInfo orderinfo = ShowOrderDetails(Constants.OrderType.SELL, "Sell Order", gvCash.FocusedRowHandle, false);
                }
            }
            catch (Exception ex)
            {
                // Convert.ToString(ex) logs Exception.ToString(), which includes the stack trace.
                // The handlers above log only the description and the type.
                ActivityTrackingUI.WriteTrackResult(this, "35230" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Picks the entry at position 7 in hk and resynchronizes. The result depends on the order
        /// of hk's items, so reordering them changes what this button picks.
        /// </summary>
        private void btnSRDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                hk.SelectedIndex = 7;
                Synchronize(null, null);
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35250" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Same as btnSRDetails_Click, but picks the entry at position 6 in hk.
        /// </summary>
        private void btnDPDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                hk.SelectedIndex = 6;
                Synchronize(null, null);
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35270" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Checks the lock before resetting the tile bar, the reverse of btnCancelAll_Click, so a
        /// locked terminal keeps its tile bar color.
        /// </summary>
        private void btnSquareOffAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Terminal is Locked", SessionValue(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return;
                }
                GeneralEvents.Reference.SetTileBarColor(this, "Default", false);
                if (Constants.IsNewOrderControl)
                    LaunchNewOrderWindow();
                else
                    ShowTradeDetails();
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35292" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// If nothing is selected in hk, Convert.ToString turns the null item into an empty string,
        /// and ApplyFilter receives that.
        /// </summary>
        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ApplyFilter(this, Convert.ToString(hk.SelectedItem));
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35302" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// The SYNCHRONIZE action is recorded before the data reload starts.
        /// </summary>
        private void btnSynchronize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Rowhandle(Constants.eUserAction.SYNCHRONIZE);
                Synchronize(null, null);
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35310" + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// The panel collapse runs before the focus check, so it happens even when no row is
        /// focused. hq.Tag then picks unlock, save or synchronize, and any other value does
        /// nothing.
        /// </summary>
        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                jt.Visibility = Visibility.Collapsed;
                jc.Height = new GridLength(0.0001, GridUnitType.Star);
                jd.Height = new GridLength(0.0, GridUnitType.Pixel);

                if (gvCash.FocusedRowHandle < 0 || gvCash.GetRow(gvCash.FocusedRowHandle) == null) return;

                switch (Convert.ToString(hq.Tag))
                {
                    case "UNLOCK":
                        if(Constants.IsNewOrderControl)
                        ShowNewOrderWindow(Global.OrderType.MODIFY);
                        else
                        ShowOrderDetails(Constants.OrderType.MODIFY, "Modify Order", gvCash.FocusedRowHandle, false);
                        break;
                    case "SAVE":
                        if(Constants.IsNewOrderControl)
                        ShowNewOrderWindow(OrderInvoke.CONFIRM);
                        else
                        ShowOrderDetails(Constants.OrderType.SAVE, "Modify Order", gvCash.FocusedRowHandle, false);
                        break;
                    // "SYNCH" goes through Contents.InvokeSynchronize for the Cash segment rather
                    // than through this control's own Synchronize.
                    case "SYNCH":
                        Contents.InvokeSynchronize("Cash");
                        break;
                }
            }
            catch (Exception ex)
            {
                ActivityTrackingUI.WriteTrackResult(this, "35330" + ErrorBuilder.GetDescription(ex) + " " + ErrorBuilder.GetExceptionType(ex));
            }
        }
    }
}
