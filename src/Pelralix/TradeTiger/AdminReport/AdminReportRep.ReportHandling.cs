/*
 * Turns incoming admin report data into table rows and grid layout. HandleResponse appends one
 * record to aa and fills in its colour code and total charges. ReportHandling builds the typed
 * columns of dtReportChild from a pipe-separated header string. UpdateChargesInBlotter divides
 * money fields of rows already in aa by 100, depending on the values in bv and bx.
 * PrepareChildTable clears aa and moves the focus in dy, the three column methods set the order,
 * visibility and headers of dy's columns, and StopReportHandling resets bg, bh and
 * ReportHandlingProcessStart and stops tmReport. Each method catches its own exceptions, so a
 * failure ends that method's work partway without reaching the caller.
 */
#region Using Directives
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.OrderServices;
#endregion

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>    
    public partial class AdminReportRep : UserControl
    {
        #region PopUp Order Function  
        /// <summary>
        /// Appends e.Records to aa as a new last row, then fills that row's colour code and total
        /// charges. Every later step reads the row back through aa.Rows[aa.Rows.Count - 1], so it
        /// relies on no other row being added to aa in between. Rows.Add maps the array to columns
        /// by position, so the record must match aa's column order and count.
        /// </summary>
        private void HandleResponse(AdminReportResponse e)
        {
            try
            {
                // Blank or whitespace-only cells are overwritten with three spaces in the array
                // itself, before it is added. A null element makes ToString throw, which jumps to
                // the outer catch before any row is added.
                for (int i = 0; i < ((object[])e.Records).Length; i++) //IT REplace blank cells with " "
                {
                    if (string.IsNullOrWhiteSpace(((object[])e.Records)[i].ToString()))
                        ((object[])e.Records)[i] = "   ";
                }

                // From here on, an exception leaves the new row in aa with whatever colour code
                // and total had been set so far.
                aa.Rows.Add((object[])e.Records);

                string SearchCriteria = string.Empty;
                string ColourCode = string.Empty;
                SearchCriteria = ((aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_ClientID])).ToString();
                // Scans UserInfo.ClientList while holding a lock on the list object. The first
                // entry whose LoginID equals the row's client ID supplies the colour code; with no
                // match the column gets an empty string.
                lock (UserInfo.ClientList)
                {
                    foreach (AdminUserInfo objUserInfo in UserInfo.ClientList)
                    {
                        if (SearchCriteria == objUserInfo.LoginID)
                        {
                            ColourCode = objUserInfo.ColourCode;
                            break;
                        }
                    }
                }
                aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_ColourCode] = ColourCode;

                double dblBrokerage = 0d, dblStt = 0d, dblCgst = 0d, dblSgst = 0d, dblStampDuty = 0d, dblSebiFees = 0d, dblTransactionCharges = 0d;

                // Each charge starts at zero, and TryParse also sets it to zero when the cell is
                // not a number, including the three-space placeholder, so such a cell adds nothing
                // to the total.
                double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_Brokerage].ToString(), out dblBrokerage);
                double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_STT].ToString(), out dblStt);
                // The SEBI fees column is read only if aa has it, so without that column the fee
                // stays zero. The other six columns are indexed unconditionally, and a missing one
                // throws and skips the total.
                if (aa.Columns.Contains(Data.ReportTitle.REPORT_SebiFees))
                {
                    double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_SebiFees].ToString(), out dblSebiFees);
                }
                double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_CGST].ToString(), out dblCgst);
                double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_SGST].ToString(), out dblSgst);
                double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_StampDuty].ToString(), out dblStampDuty);
                double.TryParse(aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_TransactionCharges].ToString(), out dblTransactionCharges);

                // The total is brokerage + STT + transaction charges + stamp duty + SEBI fees +
                // CGST + SGST, rounded to two places. For example, 10.125 + 2.5 + 0.3 + 0.1 + 0 +
                // 1.82 + 0 = 14.845, which rounds to 14.84 under banker's rounding.
                aa.Rows[aa.Rows.Count - 1][Data.ReportTitle.REPORT_TotalCharges] = Math.Round(dblBrokerage + dblStt + dblTransactionCharges + dblStampDuty + dblSebiFees + dblCgst + dblSgst, 2);
            }
            catch (Exception ex1)
            {
                L("HandleResponse : " + ex1.Message + ex1.StackTrace);
            }
        }

        /// <summary>
        /// Rewrites money fields in place for the rows of aa, dividing each by 100. Because the
        /// stored value is replaced, running this twice on the same rows divides twice. Nothing
        /// happens unless bv.Text is one of the two terminal values and bx.Text is one of the three
        /// segment values. Within that, each row is handled by its own Segment cell, and rows of
        /// any other segment are left unchanged.
        /// </summary>
        private void UpdateChargesInBlotter()
        {
            try
            {
                if (bv.Text == Globals.TradingTerminal_128 || bv.Text == Globals.TradingTerminal_256)
                {
                    if (bx.Text == Globals.Segment_BSECash || bx.Text == Globals.Segment_NSECash || bx.Text == Globals.Segment_Derivative)
                    {
                        // Convert.ToDecimal throws on a cell that is not numeric, including the
                        // three-space placeholder. The outer catch then ends the loop, so earlier
                        // rows stay converted and later ones do not.
                        foreach (DataRow drBlotterOrders in aa.Rows)
                        {
                            DerScripMaster objScripMaster;
                            string userOrderType;
                            userOrderType = drBlotterOrders[Data.ReportTitle.REPORT_Segment].ToString();
                            // Derivative rows get no division by 100; they only receive the
                            // underlying asset name from the scrip master.
                            if (userOrderType == Globals.Segment_Derivative)
                            {
                                // The scrip master is looked up by the row's ScripToken under
                                // TradingTerminal_128 and by its ScripCode otherwise, which inside
                                // this block means TradingTerminal_256.
                                if (bv.Text == Globals.TradingTerminal_128)
                                {
                                    objScripMaster = (DerScripMaster)ScripData.GetScripMaster(Globals.ScripMaster_Derivative, drBlotterOrders[Data.ReportTitle.REPORT_ScripToken].ToString());
                                }
                                else
                                {
                                    objScripMaster = (DerScripMaster)ScripData.GetScripMaster(Globals.ScripMaster_Derivative, drBlotterOrders[Data.ReportTitle.REPORT_ScripCode].ToString());
                                }

                                // A row with no scrip master entry keeps its existing
                                // UnderlyingAssets value.
                                if (objScripMaster == null) continue;
                                // Replace removes every occurrence of UnderlyingAssetSuffix, not
                                // only a trailing one.
                                drBlotterOrders[Data.ReportTitle.REPORT_UnderlyingAssets] = objScripMaster.UnderlyingAsset.Replace(Globals.UnderlyingAssetSuffix, "");
                            }
                            else if (userOrderType == Globals.Segment_NSECash || userOrderType == Globals.Segment_BSECash)
                            {
                                // Under TradingTerminal_128 only brokerage, STT and other charges
                                // are divided. Brokerage is rounded to four places, for example
                                // 12345.678 / 100 = 123.45678 becomes 123.4568. The other two are
                                // passed through Globals.Format_TwoDecimal and converted back to
                                // decimal.
                                if (bv.Text == Globals.TradingTerminal_128)
                                {
                                    drBlotterOrders[Data.ReportTitle.REPORT_BrokerageAmount] = Math.Round(Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_BrokerageAmount].ToString()) / 100, 4);
                                    drBlotterOrders[Data.ReportTitle.REPORT_SttAmount] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_SttAmount].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_OtherChargesAmount] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_OtherChargesAmount].ToString()) / 100));
                                }
                                else if (bv.Text == Globals.TradingTerminal_256)
                                {
                                    // Under TradingTerminal_256 seven fields, from trade value to
                                    // total amount, are each divided by 100 and passed through
                                    // Globals.Format_TwoDecimal; a stored 250075 becomes 2500.75
                                    // before formatting.
                                    drBlotterOrders[Data.ReportTitle.REPORT_TradeValue] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_TradeValue].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_TurnoverCharges] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_TurnoverCharges].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_SebiCharges] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_SebiCharges].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_StampCharges] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_StampCharges].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_GstAmount] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_GstAmount].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_NetAmount] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_NetAmount].ToString()) / 100));
                                    drBlotterOrders[Data.ReportTitle.REPORT_TotalAmount] = Convert.ToDecimal(string.Format(Globals.Format_TwoDecimal, Convert.ToDecimal(drBlotterOrders[Data.ReportTitle.REPORT_TotalAmount].ToString()) / 100));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                L("UpdateChargesInBlotter : " + ex.Message + Globals.Message_StackTrace + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the handling state: bg goes to zero and both flags to false, then a layout pass
        /// runs. tmReport is stopped last and only if it exists, so an exception from UpdateLayout
        /// leaves the timer running.
        /// </summary>
        private void StopReportHandling()
        {
            try
            {
                bg = 0;
                ReportHandlingProcessStart = false;
                UpdateLayout();
                bh = false;
                if (tmReport != null)
                    tmReport.Stop();
            }
            catch (Exception ex)
            {
                L("StopReportHandling : " + ex.Message + Globals.Message_StackTrace + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds one column to dtReportChild for each '|'-separated token in data; null, empty or
        /// whitespace-only input returns before any column is added. Each token has its own try, so
        /// a token that fails loses only its own column. A column already present by name is
        /// skipped, so a repeat call with the same header string adds no column for those tokens.
        /// </summary>
        private void ReportHandling(String data)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(data)) return;
                foreach (string tempData in data.Split(new char[] { '|' }))
                {
                    try
                    {
                        // The column is named with the raw token, spaces included, while the type
                        // checks below compare the trimmed token. A padded token therefore gets
                        // its type from the trimmed name but keeps the padded name.
                        DataColumn dcColumn = new DataColumn(tempData);

                        // Price gets the type named by REPORT_Decimal. The listed quantity, count,
                        // stamp duty, lot size and SEBI fee names get the type named by
                        // REPORT_Int, and every other name gets the type named by
                        // Globals.SystemString.
                        if (tempData.Trim().Equals(Data.ReportTitle.REPORT_Price))
                            dcColumn.DataType = System.Type.GetType(Data.ReportTitle.REPORT_Decimal);
                        else if (tempData.Trim().Equals(Data.ReportTitle.REPORT_Qty) || tempData.Trim().Equals(Data.ReportTitle.REPORT_TradedQty) || tempData.Trim().Equals(Data.ReportTitle.REPORT_PendingQty) || tempData.Trim().Equals(Data.ReportTitle.REPORT_DisclosedQty) || tempData.Trim().Equals(Data.ReportTitle.REPORT_StampDuty) ||
                            tempData.Trim().Equals(Data.ReportTitle.REPORT_OrderCount) || tempData.Trim().Equals(Data.ReportTitle.REPORT_TradeCount) || tempData.Trim().Equals(Data.ReportTitle.REPORT_LotSize) || tempData.Trim().Equals(Data.ReportTitle.REPORT_SebiFees))
                            dcColumn.DataType = System.Type.GetType(Data.ReportTitle.REPORT_Int);
                        else
                            dcColumn.DataType = System.Type.GetType(Globals.SystemString);

                        string trimmedData = tempData.Trim();
                        // The switch runs after the if chain and overrides its choice for the
                        // names it lists; a name it does not list keeps the type set above.
                        switch (trimmedData)
                        {
                            case Data.ReportTitle.REPORT_AvgPrice:
                            case Data.ReportTitle.REPORT_LimitPrice:
                            case Data.ReportTitle.REPORT_TriggerPrice:
                                dcColumn.DataType = System.Type.GetType(Data.ReportTitle.REPORT_Decimal);
                                break;
                            case Data.ReportTitle.REPORT_BuyQty:
                            case Data.ReportTitle.REPORT_SellQty:
                            case Data.ReportTitle.REPORT_NetQty:
                            case Data.ReportTitle.REPORT_BuyValue:
                            case Data.ReportTitle.REPORT_SellValue:
                            case Data.ReportTitle.REPORT_NetValue:
                            case Data.ReportTitle.REPORT_OpenQty:
                            case Data.ReportTitle.REPORT_CancelledQty:
                            case Data.ReportTitle.REPORT_RejectedQty:
                            case Data.ReportTitle.REPORT_ModifiedQty:
                            case Data.ReportTitle.REPORT_FilledQty:
                            case Data.ReportTitle.REPORT_ExpiredQty:
                            case Data.ReportTitle.REPORT_Total:
                            case Data.ReportTitle.REPORT_Count:
                                dcColumn.DataType = System.Type.GetType(Data.ReportTitle.REPORT_Int);
                                break;
                        }

                        // The Contains check is needed because DataColumnCollection.Add throws
                        // DuplicateNameException for a name already in the table.
                        if (!(dtReportChild.Columns.Contains(dcColumn.ColumnName)))
                            dtReportChild.Columns.Add(dcColumn);
                    }
                    catch (Exception ex)
                    {
                        L("ReportHandling : " + ex.Message + ex.StackTrace);
                    }
                }

                // Only when the selected item in bv reads as TradingTerminal_128 are the extra
                // user, client, visibility and colour columns added and the primary key set.
                var strCmbDDLDispID = Convert.ToString(bv.SelectedItem);
                if (strCmbDDLDispID != null)
                {
                    if (strCmbDDLDispID == Globals.TradingTerminal_128)
                    {
                        DataColumn dcUserName = new DataColumn(Data.ReportTitle.REPORT_UserName, System.Type.GetType(Globals.SystemString));
                        if (!(dtReportChild.Columns.Contains(dcUserName.ColumnName)))
                            dtReportChild.Columns.Add(dcUserName);

                        DataColumn dcUserID = new DataColumn(Data.ReportTitle.REPORT_UserID, System.Type.GetType(Globals.SystemString));
                        if (!(dtReportChild.Columns.Contains(dcUserID.ColumnName)))
                            dtReportChild.Columns.Add(dcUserID);

                        DataColumn dcClientName = new DataColumn(Data.ReportTitle.REPORT_ClientName, System.Type.GetType(Globals.SystemString));
                        if (!(dtReportChild.Columns.Contains(dcClientName.ColumnName)))
                            dtReportChild.Columns.Add(dcClientName);

                        // This column holds WPF Visibility values rather than strings.
                        DataColumn dcVisibility = new DataColumn(Data.ReportTitle.REPORT_F_QtyRedeemedCancel, typeof(Visibility));
                        if (!(dtReportChild.Columns.Contains(dcVisibility.ColumnName)))
                            dtReportChild.Columns.Add(dcVisibility);

                        DataColumn dcColourCodeColumn = new DataColumn(Data.ReportTitle.REPORT_ColourCode, System.Type.GetType(Globals.SystemString));
                        if (!(dtReportChild.Columns.Contains(dcColourCodeColumn.ColumnName)))
                            dtReportChild.Columns.Add(dcColourCodeColumn);

                        // The UserID column is renamed to OpenPrice right after being ensured, so
                        // after this block dtReportChild has an OpenPrice column and no UserID
                        // column.
                        dtReportChild.Columns[Data.ReportTitle.REPORT_UserID].ColumnName = Data.ReportTitle.REPORT_OpenPrice;

                        DataColumn[] columns = new DataColumn[3];
                        columns[0] = dtReportChild.Columns[Data.ReportTitle.REPORT_ClientName];
                        columns[1] = dtReportChild.Columns[Data.ReportTitle.REPORT_ChangeProp];
                        columns[2] = dtReportChild.Columns[Data.ReportTitle.REPORT_UserName];

                        // ClientName, ChangeProp and UserName together form the primary key.
                        // DataTable then rejects a row that repeats an existing combination of
                        // those three values and does not accept a null in any of them.
                        dtReportChild.PrimaryKey = columns;
                    }
                }

                // Every selection gets a ColourCode column; under TradingTerminal_128 it already
                // exists from above, and the Contains check skips it.
                DataColumn dcStatus = new DataColumn(Data.ReportTitle.REPORT_ColourCode, System.Type.GetType(Globals.SystemString));
                if (!(dtReportChild.Columns.Contains(dcStatus.ColumnName)))
                    dtReportChild.Columns.Add(dcStatus);
            }
            catch (Exception Ex)
            {
                L("ReportHandling : " + Ex.Message + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Removes all rows from aa, then focuses the row in dy whose PrizeCode equals Value. The
        /// handle FindRowByValue returns is assigned as it is, without a check. Errors here go to
        /// GeneralEvents.Reference.OnErrorOccured instead of L.
        /// </summary>
        private void PrepareChildTable(string Value)
        {
            try
            {
                aa.Clear();

                int SelIndex = dy.FindRowByValue(Data.ReportTitle.REPORT_PrizeCode, Value);
                dy.View.FocusedRowHandle = SelIndex;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(this, "PrepareChildTable : " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Places the summary columns in dy at positions 0 to 9. Position 0 goes to the client ID
        /// column when GroupLogin.Instance.CustID is set, otherwise to S2kID when that is set, and
        /// is left as it is when neither is set.
        /// </summary>
        private void ArrangeReportColumns()
        {
            try
            {
                if (GroupLogin.Instance.CustID)
                {
                    dy.Columns[Data.ReportTitle.REPORT_ClientID].VisibleIndex = 0;
                }
                else if (GroupLogin.Instance.S2kID)
                    dy.Columns[Data.ReportTitle.REPORT_S2kID].VisibleIndex = 0;

                dy.Columns[Data.ReportTitle.REPORT_Brokerage].VisibleIndex = 1;
                dy.Columns[Data.ReportTitle.REPORT_TransactionCharges].VisibleIndex = 2;
                dy.Columns[Data.ReportTitle.REPORT_STT].VisibleIndex = 3;
                // A SelectedIndex of 1 in ca shows IGST at position 4 and leaves position 5
                // unassigned here; any other index puts CGST at 4 and SGST at 5. Stamp duty stays
                // at 6 either way.
                if (ca.SelectedIndex == 1)
                {
                    dy.Columns[Data.ReportTitle.REPORT_IGST].VisibleIndex = 4;
                }
                else
                {
                    dy.Columns[Data.ReportTitle.REPORT_CGST].VisibleIndex = 4;
                    dy.Columns[Data.ReportTitle.REPORT_SGST].VisibleIndex = 5;
                }
                dy.Columns[Data.ReportTitle.REPORT_StampDuty].VisibleIndex = 6;
                dy.Columns[Data.ReportTitle.REPORT_TotalCharges].VisibleIndex = 7;
                dy.Columns[Data.ReportTitle.REPORT_TurnOver].VisibleIndex = 8;
                dy.Columns[Data.ReportTitle.REPORT_ColourCode].VisibleIndex = 9;
            }
            catch (Exception ex)
            {
                L("SetReportColumns : " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets header captions in dy, using the same CustID-then-S2kID rule for the identity
        /// column.
        /// </summary>
        private void SetReportColumnHeaders()
        {
            try
            {
                if (GroupLogin.Instance.CustID)
                {
                    dy.Columns[Data.ReportTitle.REPORT_ClientID].Header = Data.ReportTitle.CAPTION_ClientID;
                }
                else if (GroupLogin.Instance.S2kID)
                    dy.Columns[Data.ReportTitle.REPORT_S2kID].Header = Data.ReportTitle.CAPTION_S2kID;

                // The GST branch compares the text of ca's selected item with
                // Globals.GSTType_Intrastate, whereas ArrangeReportColumns tests ca.SelectedIndex.
                // A null SelectedItem throws here, and the remaining headers keep their previous
                // text.
                if (ca.SelectedItem.ToString().Trim() == Globals.GSTType_Intrastate)
                {
                    dy.Columns[Data.ReportTitle.REPORT_Brokerage].Header = Data.ReportTitle.CAPTION_Brokerage_Intrastate;
                    dy.Columns[Data.ReportTitle.REPORT_CGST].Header = Data.ReportTitle.CAPTION_CGST;
                    dy.Columns[Data.ReportTitle.REPORT_SGST].Header = Data.ReportTitle.CAPTION_SGST;
                }
                else
                {
                    dy.Columns[Data.ReportTitle.REPORT_Brokerage].Header = Data.ReportTitle.CAPTION_Brokerage_Interstate;
                    dy.Columns[Data.ReportTitle.REPORT_IGST].Header = Data.ReportTitle.CAPTION_IGST;
                }
                dy.Columns[Data.ReportTitle.REPORT_TransactionCharges].Header = Data.ReportTitle.CAPTION_TransactionCharges;
                dy.Columns[Data.ReportTitle.REPORT_STT].Header = Data.ReportTitle.CAPTION_STT;
                // Stamp duty and total charges take their header text from the REPORT_StampDuty
                // and REPORT_Total names themselves rather than from a CAPTION_ constant.
                dy.Columns[Data.ReportTitle.REPORT_StampDuty].Header = Data.ReportTitle.REPORT_StampDuty;
                dy.Columns[Data.ReportTitle.REPORT_TotalCharges].Header = Data.ReportTitle.REPORT_Total;
                dy.Columns[Data.ReportTitle.REPORT_ColourCode].Header = Data.ReportTitle.CAPTION_ColourCode;
            }
            catch (Exception ex)
            {
                L("SetReportColumns : " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Lays out the detail columns of dy at positions 0 to 28 and hides seven columns. The
        /// Segment check returns early when dy has no such column. If any later column is missing,
        /// accessing it throws, so the catch ends the layout at that point and the remaining
        /// columns are left unchanged.
        /// </summary>
        private void ArrangeChildReportColumns()
        {
            try
            {
                if (dy.Columns[Data.ReportTitle.REPORT_Segment] == null)
                {
                    return;
                }

                dy.Columns[Data.ReportTitle.REPORT_Segment].VisibleIndex = 0;
                dy.Columns[Data.ReportTitle.REPORT_ChangeProp].VisibleIndex = 1;
                dy.Columns[Data.ReportTitle.REPORT_Exchange].VisibleIndex = 2;
                dy.Columns[Data.ReportTitle.REPORT_UserName].VisibleIndex = 3;
                // Position 4 follows the same CustID-then-S2kID rule as ArrangeReportColumns and
                // stays unassigned when neither is set.
                if (GroupLogin.Instance.CustID)
                    dy.Columns[Data.ReportTitle.REPORT_ClientID].VisibleIndex = 4;
                else if (GroupLogin.Instance.S2kID)
                    dy.Columns[Data.ReportTitle.REPORT_S2kID].VisibleIndex = 4;
                dy.Columns[Data.ReportTitle.REPORT_UserID].VisibleIndex = 5;
                dy.Columns[Data.ReportTitle.REPORT_OrderNo].VisibleIndex = 6;
                dy.Columns[Data.ReportTitle.REPORT_BrokerageAmount].VisibleIndex = 7;
                dy.Columns[Data.ReportTitle.REPORT_Symbol].VisibleIndex = 8;
                dy.Columns[Data.ReportTitle.REPORT_Series].VisibleIndex = 9;
                dy.Columns[Data.ReportTitle.REPORT_ExpiryDate].VisibleIndex = 10;
                dy.Columns[Data.ReportTitle.REPORT_StrikePrice].VisibleIndex = 11;
                dy.Columns[Data.ReportTitle.REPORT_OptionType].VisibleIndex = 12;
                dy.Columns[Data.ReportTitle.REPORT_BuySell].VisibleIndex = 13;
                dy.Columns[Data.ReportTitle.REPORT_TradeQty].VisibleIndex = 14;
                dy.Columns[Data.ReportTitle.REPORT_TradePrice].VisibleIndex = 15;
                dy.Columns[Data.ReportTitle.REPORT_PrizeCode].VisibleIndex = 16;
                dy.Columns[Data.ReportTitle.REPORT_TradeNo].VisibleIndex = 17;
                dy.Columns[Data.ReportTitle.REPORT_TradeTime].VisibleIndex = 18;
                dy.Columns[Data.ReportTitle.REPORT_OrderTime].VisibleIndex = 19;
                dy.Columns[Data.ReportTitle.REPORT_ProductType].VisibleIndex = 20;
                dy.Columns[Data.ReportTitle.REPORT_ContractValue].VisibleIndex = 21;
                dy.Columns[Data.ReportTitle.REPORT_ContractNoteNo].VisibleIndex = 22;
                dy.Columns[Data.ReportTitle.REPORT_LotQty].VisibleIndex = 23;
                dy.Columns[Data.ReportTitle.REPORT_Remarks].VisibleIndex = 24;
                dy.Columns[Data.ReportTitle.REPORT_Branch].VisibleIndex = 25;
                dy.Columns[Data.ReportTitle.REPORT_Dealer].VisibleIndex = 26;
                dy.Columns[Data.ReportTitle.REPORT_Terminal].VisibleIndex = 27;
                dy.Columns[Data.ReportTitle.REPORT_Settlement].VisibleIndex = 28;

                // Each hidden column is also kept out of the column chooser, so the user cannot
                // bring it back from there.
                dy.Columns[Data.ReportTitle.REPORT_ScripId].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_ScripId].ShowInColumnChooser = false;
                dy.Columns[Data.ReportTitle.REPORT_ClientName].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_ClientName].ShowInColumnChooser = false;
                dy.Columns[Data.ReportTitle.REPORT_F_QtyRedeemedCancel].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_F_QtyRedeemedCancel].ShowInColumnChooser = false;
                dy.Columns[Data.ReportTitle.REPORT_Token].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_Token].ShowInColumnChooser = false;
                dy.Columns[Data.ReportTitle.REPORT_InstrumentType].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_InstrumentType].ShowInColumnChooser = false;
                dy.Columns[Data.ReportTitle.REPORT_MarketType].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_MarketType].ShowInColumnChooser = false;
                dy.Columns[Data.ReportTitle.REPORT_Flag].Visible = false;
                dy.Columns[Data.ReportTitle.REPORT_Flag].ShowInColumnChooser = false;
            }
            catch (Exception ex)
            {
                L("ArrangeChildReportColumns : " + ex.Message + ex.StackTrace);
            }
        }
        #endregion
    }
}
