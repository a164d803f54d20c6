using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using Microsoft.Win32;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using CustomMessage = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using MessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Routes an expand or collapse request to the handler for the report currently shown,
        /// chosen by ReportName. Any report name not listed does nothing, and any exception is
        /// logged rather than rethrown.
        /// </summary>
        private void ExpandCollapseAllrow(GridControl gridControl, bool expand = false)
        {
            try
            {
                switch (this.ReportName)
                {
                    case ReportsName.ORDERREPORT:
                        this.C(gridControl, expand);
                        break;

                    case ReportsName.CASHREPORT:
                        G(gridControl, expand);
                        break;

                    case ReportsName.DERIVATIVEREPORT:
                        F(gridControl, expand);
                        break;

                    case ReportsName.CURRENCYREPORT:
                        D(gridControl, expand);
                        break;

                    case ReportsName.COMMODITYREPORT:
                        E(gridControl, expand);
                        break;

                    case ReportsName.MFREPORT:
                        M(gridControl, expand);
                        break;

                    // The IPO report and the IPO bid report share one handler.
                    case ReportsName.IPOREPORT:
                    case ReportsName.IPOBIDREPORT:
                        H(gridControl, expand);
                        break;

                    case ReportsName.BONDREPORT:
                        I(gridControl, expand);
                        break;

                    case ReportsName.NCDREPORT:
                        J(gridControl, expand);
                        break;

                    case ReportsName.SLBMREPORT:
                        K(gridControl, expand);
                        break;

                    case ReportsName.GOLDBONDREPORT:
                        L(gridControl, expand);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "ExpandCollapseAllrow( )", (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Writes the grid's expanded state back to the order report table so the table stays in
        /// step with the grid. The handler returns at once while nk is set, so expansions made by
        /// ExpandCollapseAllRow do not come back through here.
        /// </summary>
        private void gridOrderReport_MasterRowExpanded(object sender, RowEventArgs e)
        {
            try
            {
                if (nk)
                    return;
                GridControl gridControl = sender as GridControl;
                if (gridControl == null)
                    return;
                // The value in the RowTag cell is put straight into the Select filter as a column
                // name, giving an expression such as "<RowTag> = false". Only the first matching
                // row is updated. If nothing matches, the table is left unchanged.
                string rowTag = Convert.ToString(gridControl.GetCellValue(e.RowHandle, "RowTag"));
                DataRow[] dataRowArray = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select("" + rowTag + " = false");
                if (dataRowArray.Length == 0)
                    return;
                dataRowArray[0].BeginEdit();
                dataRowArray[0]["Expanded"] = true;
                dataRowArray[0].EndEdit();
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("GridMasterRowExpanded ( ) "), (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Mirrors the expanded handler for collapse. While nj is set, collapses made in code are
        /// skipped.
        /// </summary>
        private void gridOrderReport_MasterRowCollapsed(object sender, RowEventArgs e)
        {
            try
            {
                if (nj)
                {
                    return;
                }
                GridControl gridControl = sender as GridControl;
                if (gridControl != null)
                {
                    string rowTag = Convert.ToString(gridControl.GetCellValue(e.RowHandle, "RowTag"));
                    DataRow[] dataRowArray = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select("" + rowTag + " = false");
                    if (dataRowArray.Length > 0)
                    {
                        dataRowArray[0].BeginEdit();
                        dataRowArray[0]["Expanded"] = false;
                        dataRowArray[0].EndEdit();
                    }
                    // When only one row is visible and that row is INITIAL, the view is scrolled
                    // back to the top after the collapse.
                    if (gridControl.VisibleRowCount == 1 && Convert.ToString(gridControl.GetCellValue(e.RowHandle, "StatusFlag")) == "INITIAL")
                    {
                        TableView masterRowExpandedView = gridControl.View as TableView;
                        ScrollToTop(masterRowExpandedView, 0.0);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("GridMasterRowCollapsed( ) "), (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Scrolls the ScrollViewer that C finds for the view. If C returns null, nothing scrolls.
        /// </summary>
        private void ScrollToTop(TableView tableView, double verticalOffset)
        {
            try
            {
                ScrollViewer scrollViewer = this.C(tableView);
                if (scrollViewer != null)
                {
                    scrollViewer.ScrollToVerticalOffset(verticalOffset);
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("ScrollToTop( ) "), (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Applies the same expand or collapse to the sd, sx and tq grids in turn. If one grid
        /// throws, the grids after it are not processed, because a single try covers all three
        /// calls.
        /// </summary>
        private void ExpandCollapseAllRow(bool expand)
        {
            try
            {
                ExpandCollapseAllRow(grdPending, expand);
                ExpandCollapseAllRow(grdExecuted, expand);
                ExpandCollapseAllRow(grdOthers, expand);
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("CashReportWindow" + ", " + "ExpandCollapseAllRow()"), (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Loops over visible row handles 0 to VisibleRowCount - 1. An empty grid returns at once.
        /// Expanding only opens rows whose StatusFlag is INITIAL, and it collapses every other row.
        /// Collapsing closes all rows.
        /// </summary>
        private void ExpandCollapseAllRow(GridControl grid, bool expand)
        {
            try
            {
                int num = grid.VisibleRowCount;
                if (num <= 0)
                {
                    return;
                }
                if (expand)
                {
                    for (int i = 0; i < num; i++)
                    {
                        string str = Convert.ToString(grid.GetCellValue(i, "StatusFlag"));
                        // A null Expanded cell is read as "False", so Convert.ToBoolean sees a
                        // valid string.
                        string s = grid.GetCellValue(i, "Expanded") == null ? "False" : Convert.ToString(grid.GetCellValue(i, "Expanded"));
                        try
                        {
                            try
                            {
                                // nk is set before any SetCellValue or ExpandMasterRow call so
                                // that gridOrderReport_MasterRowExpanded ignores the events these
                                // calls raise. It is cleared in the finally block for each row,
                                // even if the row throws.
                                nk = true;
                                if (!Convert.ToBoolean(s))
                                {
                                    if (str == "INITIAL")
                                    {
                                        grid.SetCellValue(i, "Expanded", true);
                                    }
                                }
                                if (str == "INITIAL")
                                {
                                    if (!grid.IsMasterRowExpanded(i, null))
                                    {
                                        grid.ExpandMasterRow(i, null);
                                    }
                                }
                                else
                                {
                                    // A row that is not INITIAL but is marked expanded has its
                                    // flag cleared. nj is raised first so the collapsed handler
                                    // ignores the collapse that follows.
                                    if (Convert.ToBoolean(s))
                                    {
                                        nj = true;
                                        grid.SetCellValue(i, "Expanded", false);
                                    }
                                    if (grid.IsMasterRowExpanded(i, null))
                                    {
                                        grid.CollapseMasterRow(i, null);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "ExpandCollapseAllRow(Expand)", (ex.Message + " || On: " + ex.StackTrace));
                            }
                        }
                        finally
                        {
                            // Both flags are reset after every row, so a failure on one row cannot
                            // leave the grid event handlers silenced.
                            nk = false;
                            nj = false;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < num; j++)
                    {
                        string s = grid.GetCellValue(j, "Expanded") == null ? "False" : Convert.ToString(grid.GetCellValue(j, "Expanded"));
                        try
                        {
                            try
                            {
                                // nj is set for each row before collapsing, so
                                // gridOrderReport_MasterRowCollapsed does not also write the
                                // table. An exception on one row is logged and the loop moves on
                                // to the next row.
                                nj = true;
                                if (Convert.ToBoolean(s))
                                {
                                    grid.SetCellValue(j, "Expanded", false);
                                }
                                if (grid.IsMasterRowExpanded(j, null))
                                {
                                    grid.CollapseMasterRow(j, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "ExpandCollapseAllRow(Collapse)", (ex.Message + " || On: " + ex.StackTrace));
                            }
                        }
                        finally
                        {
                            nj = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("CashReportWindow" + ", " + "ExpandCollapseAllRow( )"), (ex.Message + " || On: " + ex.StackTrace));
            }
        }

        private void tabBracket_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Returns true when the cash report has no rows whose Status is Open or PartialFilled, or
        /// when the user answers Yes to the prompt. An answer of No, a Cancel, or any exception
        /// keeps the user on the current report.
        /// </summary>
        private bool CanProceedToOtherReport()
        {
            try
            {
                if (Pelralix.TradeTiger.ReportServices.PreRequest.Reference.GetReportTable(ReportsName.CASHREPORT).Select("Status = 'Open' OR Status = 'PartialFilled'").Length != 0)
                {
                    MessageBoxResult result = CustomMessage.Show("You are having open Orders. \r\nDo you want to close these orders and proceed to other reports", Constants.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxIcon.Hand, SetButtonFocus.First);
                    if (result == MessageBoxResult.No || result == MessageBoxResult.Cancel)
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "", "Message: " + ex.Message + " || On: " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the trade status for the action's market is not STOP and the
        /// trimmed scrip name is in that market's reverse scrip master. BUY, SELL, BUYMF,
        /// LIQUIDATION, ACCEPTBUY and ACCEPTSELL use the NC status and master. The RENEGO,
        /// COUNTEROFFER and BSE actions use the BC status and master.
        /// </summary>
        public static bool ValidateExchange(string scripName, ReportOptions act)
        {
            bool flag = false;
            try
            {
                switch (act)
                {
                    case ReportOptions.BUY:
                    case ReportOptions.SELL:
                    case ReportOptions.BUYMF:
                    case ReportOptions.LIQUIDATION:
                    case ReportOptions.ACCEPTBUY:
                    case ReportOptions.ACCEPTSELL:
                        if (MarketData.NCTradeStatus == Constants.TradeStatus.STOP)
                        {
                            // A closed market returns early with its own message, so the "not
                            // tradable" message is not shown as well.
                            CustomMessage.Show("Market is closed.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                            return false;
                        }
                        if (MarketData.ReverseNCScripMaster.ContainsKey(scripName.Trim()))
                            flag = true;
                        break;

                    case ReportOptions.RENEGOBUY:
                    case ReportOptions.RENEGOSELL:
                    case ReportOptions.COUNTEROFFER:
                    case ReportOptions.BSEBUY:
                    case ReportOptions.BSESELL:
                    case ReportOptions.BSELIQUIDATION:
                        if (MarketData.BCTradeStatus == Constants.TradeStatus.STOP)
                        {
                            CustomMessage.Show("Market is closed.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                            return false;
                        }
                        if (MarketData.ReverseBCScripMaster.ContainsKey(scripName.Trim()))
                            flag = true;
                        break;

                    // Any other action leaves flag false, so the "not tradable" message is shown
                    // and false is returned.
                    default:
                        break;
                }
                if (!flag)
                    CustomMessage.Show("Scrip is not tradable in current market.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
            }
            catch (Exception ex)
            {
                // After an exception the method returns whatever flag held when the exception was
                // thrown.
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "", ("Message: " + ex.Message + " || On: " + ex.StackTrace));
            }
            return flag;
        }

        /// <summary>
        /// Blocks order entry for the listed index exchanges. For MCDINDEX it blocks only when
        /// scripCode is 0. A null exchange throws inside the try, is logged, and returns false.
        /// </summary>
        private bool CanMoveToOrderWindow(string exchange, long scripCode)
        {
            try
            {
                if (exchange.Trim() == "BSE_INDEX" || exchange.Trim() == "NSE_INDEX" || exchange.Trim() == "NDXCASH" || exchange.Trim() == "INDIAVIX" || exchange.Trim() == "BFO_INDEX" || (exchange.Trim() == "MCDINDEX" && scripCode == 0L))
                {
                    CustomMessage.Show(exchange + " - 3", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                    X();
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "CanMoveToOrderWindow (exchange)", (ex.Message + " || On: " + ex.StackTrace));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides from StatusFlag, OptionType, Segment, ClientType and StopLossPrice whether the
        /// selected row may open the order window. Any StatusFlag other than BSE, MCD or INITIAL is
        /// allowed.
        /// </summary>
        private bool CanMoveToOrderWindow(DataRowView drv)
        {
            decimal result = 0M;
            try
            {
                // Trim never returns null, so the null check below always passes. A null cell
                // gives an empty string, which then falls through to true.
                string actingExchange = Convert.ToString(drv["StatusFlag"]).Trim();
                if (actingExchange != null)
                {
                    if (actingExchange == "BSE" || actingExchange == "MCD")
                    {
                        if (string.Compare(Convert.ToString(drv["StatusFlag"]).Trim(), "BSE", true) == 0 || string.Compare(Convert.ToString(drv["StatusFlag"]).Trim(), "MCD", true) == 0)
                        {
                            CustomMessage.Show("BSE/MCD Orders can be traded from EDIS.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                        }
                        X();
                        return false;
                    }
                    if (actingExchange == "INITIAL")
                    {
                        // An OptionType of XX or PA is allowed before the segment and client type
                        // checks are made.
                        if (Convert.ToString(drv["OptionType"]) == "XX" || Convert.ToString(drv["OptionType"]) == "PA")
                            return true;
                        // The FUTSTK segment requires a PRO client type. Any other client type is
                        // refused.
                        if (Convert.ToString(drv["Segment"]).Trim() == "FUTSTK".ToUpper())
                        {
                            if (!(Convert.ToString(drv["ClientType"]).Trim() == "PRO"))
                            {
                                CustomMessage.Show("Client Type must be 'PRO' for Futrue Stock Order.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                return false;
                            }
                        }
                        else
                        {
                            // OPTSTK with a PRO client type is allowed only when StopLossPrice
                            // parses to zero. A value that does not parse also leaves result at
                            // zero. A non-zero value, and every segment other than FUTSTK and
                            // OPTSTK, ends at the refusal below.
                            if (Convert.ToString(drv["Segment"]).Contains("OPTSTK"))
                            {
                                if (Convert.ToString(drv["ClientType"]).Trim() != "PRO")
                                {
                                    CustomMessage.Show("Client Type must be 'PRO' for Futrue Stock Order.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                    X();
                                    return false;
                                }
                                bool flag = decimal.TryParse(Convert.ToString(drv["StopLossPrice"]), out result);
                                if (result == decimal.Zero)
                                    return true;
                            }
                            CustomMessage.Show("Client Type must be 'PRO' for Option Stock Order.", "Pelralix", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                            X();
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "CanMoveToOrderWindow (row)", (ex.Message + " || On: " + ex.StackTrace));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false and shows a bracket or cover message when the order status derived from
        /// ClientType is not Open, HoldWaitAck, WaitModifyAck or PartialFilled. The status is
        /// checked in the first branch for orders that are not GTCGTD or that are tracked or
        /// squared off, and in the second branch for GTCGTD orders whose advanced type is
        /// DayOrGTCGTD or Regular.
        /// </summary>
        private bool CanPlaceAdvanceOrder(OrderType placeBracketSingle, DataRow selectedRow, OrderInvoke orderInvoke = OrderInvoke.PerformAction)
        {
            OrderCurrentStatus orderCurrentStatus = OrderCurrentStatus.Open;
            AdvOrderType advOrderType = AdvOrderType.Regular;
            OrderTrackStatus orderTrackStatus = OrderTrackStatus.None;
            // Any other orderInvoke skips every check and returns true.
            if (orderInvoke == OrderInvoke.PerformAction)
            {
                orderCurrentStatus = OrderHelper.GetOrderCurrentStatus(Convert.ToString(selectedRow["ClientType"]));
                advOrderType = OrderHelper.GetAdvOrderType(selectedRow, true);
                orderTrackStatus = OrderHelper.GetOrderTrackStatus(Convert.ToString(selectedRow["TrackerFlag"]).Trim());
                if (orderCurrentStatus != OrderCurrentStatus.GTCGTD || orderTrackStatus == OrderTrackStatus.Track || orderTrackStatus == OrderTrackStatus.SquareOff)
                {
                    if (orderCurrentStatus != OrderCurrentStatus.Open && orderCurrentStatus != OrderCurrentStatus.HoldWaitAck && orderCurrentStatus != OrderCurrentStatus.WaitModifyAck && orderCurrentStatus != OrderCurrentStatus.PartialFilled)
                    {
                        // For order types other than BO and CO no message is shown, but the method
                        // still returns false.
                        switch (placeBracketSingle)
                        {
                            case OrderType.BO:
                                CustomMessage.Show("Bracket order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                            case OrderType.CO:
                                CustomMessage.Show("Cover order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                        }
                        return false;
                    }
                }
                else if (advOrderType == AdvOrderType.DayOrGTCGTD || advOrderType == AdvOrderType.Regular)
                {
                    if (orderCurrentStatus != OrderCurrentStatus.Open && orderCurrentStatus != OrderCurrentStatus.HoldWaitAck && orderCurrentStatus != OrderCurrentStatus.WaitModifyAck && orderCurrentStatus != OrderCurrentStatus.PartialFilled)
                    {
                        switch (placeBracketSingle)
                        {
                            case OrderType.BO:
                                CustomMessage.Show("Bracket order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                            case OrderType.CO:
                                CustomMessage.Show("Cover order can not be placed for this order.", "Pelralix Tradetiger", MessageBoxButton.OK, MessageBoxIcon.Hand, SetButtonFocus.First);
                                X();
                                break;
                        }
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
