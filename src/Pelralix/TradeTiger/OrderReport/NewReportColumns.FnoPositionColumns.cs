/*
 * Builds the column definitions for two F&O reports from a caller-supplied list of data field
 * names, turning each name into one ReportColumnStructure entry. Each entry gets a bound field, a
 * caption, a field type, a text alignment and a visibility flag, all chosen by matching the name
 * against fixed string literals. The net position builder also sets a display order on each known
 * column and appends two fixed columns, BuySellIndicator and CurrentDate, after the list entries.
 * The UL wise margin builder sets no display order and adds no extra columns. Each method replaces
 * its array field (ReportColumns or ULWiseMarginReportColumns) on every call and traces any
 * exception without rethrowing it.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class NewReportColumns
    {
        #region Public Function 

        /// <summary>
        ///     This Proc is Used for Creating Report Columns.
        /// </summary>
        public void CreateFNONetPositionReportColumns(List<string> CashOrderReportColumnsNew)
        {

            // A null list throws at the Count access below; the catch traces it and the method
            // returns with ReportColumns left as it was, because the new array was never assigned.
            try
            {
                // Two slots beyond the list length hold the fixed BuySellIndicator and CurrentDate
                // columns added after the loop. For example, a list of 3 names gives an array of
                // 5: indexes 0 to 2 from the list, 3 for BS and 4 for Date. An empty list still
                // gives 2 entries, holding only those fixed columns.
                ReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count + 2];
                // Every slot, including the two extra ones, gets its own ReportColumnStructure
                // before any setter runs, so the indexed setter calls that follow always have an
                // object to work on.
                for (var ColumnCount = 0; ColumnCount < ReportColumns.Length; ColumnCount++)
                    ReportColumns[ColumnCount] = new ReportColumnStructure();
                // CCount tracks the list position and ends equal to the list count, which is the
                // index of the first extra slot.
                var CCount = 0;
                foreach (var ColumnsAndFields in CashOrderReportColumnsNew)
                {
                    // The field name serves as the bound name and as the default caption; the
                    // switch below may replace the caption. Duplicate names in the list each
                    // produce their own entry, with the same settings.
                    ReportColumns[CCount].SetFieldBoundName(ColumnsAndFields);
                    ReportColumns[CCount].SetReportCaption(ColumnsAndFields);
                    // Field type and alignment depend only on the name and are set before the
                    // switch handles caption, visibility and order. QuantityTraded counts as
                    // Integer here, but it has no switch case, so it still falls to the default
                    // branch and ends up hidden with no order set.
                    if (ColumnsAndFields == "QuantityTraded" || ColumnsAndFields == "BookType" ||
                        ColumnsAndFields == "Status" || ColumnsAndFields == "AvgTradePrice"
                        || ColumnsAndFields == "DealerId")
                    {
                        ReportColumns[CCount].SetFieldType("Integer type");
                        ReportColumns[CCount].SetTextAlignment("Right type");
                        ReportColumns[CCount].SetColumnType(true);
                    }
                    else if (ColumnsAndFields == "TradePrice")
                    {
                        // TradePrice gets the same Integer type and right alignment as the group
                        // above but not the SetColumnType(true) call, so it is the one numeric
                        // column here without that flag.
                        ReportColumns[CCount].SetFieldType("Integer type");
                        ReportColumns[CCount].SetTextAlignment("Right type");
                    }
                    else
                    {
                        // Every name not matched above, including all the Sell* fields, Premium
                        // and StrikePrice, is typed as a left-aligned string.
                        ReportColumns[CCount].SetFieldType("String type");
                        ReportColumns[CCount].SetTextAlignment("Left type");
                    }
                    // Each known name gets a fixed caption, a visibility flag and a display order.
                    // The order values run from 0 to 33 but skip 15 and 18, which are taken by the
                    // BS and Date columns appended after the loop.
                    switch (ColumnsAndFields)
                    {
                        case "UserID":
                            ReportColumns[CCount].SetReportCaption("UserID");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(0);
                            break;
                        case "DealerId":
                            ReportColumns[CCount].SetReportCaption(
                                "DealerId");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(1);
                            break;
                        case "ClientName":
                            ReportColumns[CCount].SetReportCaption("Client Name");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(2);
                            break;
                        case "ClientCode":
                            ReportColumns[CCount].SetReportCaption("Client Code");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(3);
                            break;
                        case "Status":
                            ReportColumns[CCount].SetReportCaption("Status");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(4);
                            break;
                        case "BookType":
                            ReportColumns[CCount].SetReportCaption("BookType");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(5);
                            break;
                        // The generic order fields are captioned as the buy side here; the sell
                        // side comes from the separate Sell* field names with orders 9 to 11.
                        case "OrderQuantity":
                            ReportColumns[CCount].SetReportCaption("Buy Qty");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(6);
                            break;
                        case "AvgTradePrice":
                            ReportColumns[CCount].SetReportCaption(
                                "Buy Avg Price");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(7);
                            break;
                        case "TradePrice":
                            ReportColumns[CCount].SetReportCaption(
                                "Buy Last Price");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(8);
                            break;
                        case "SellOrderQuantity":
                            ReportColumns[CCount].SetReportCaption("Sell Qty");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(9);
                            break;
                        case "SellAvgTradePrice":
                            ReportColumns[CCount].SetReportCaption(
                                "Sell Avg Price");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(10);
                            break;
                        case "SellTradePrice":
                            ReportColumns[CCount].SetReportCaption(
                                "Sell Last Price");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(11);
                            break;
                        case "Premium":
                            ReportColumns[CCount].SetReportCaption("Premium");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(12);
                            break;
                        case "ScripDescription":
                            ReportColumns[CCount].SetReportCaption(
                                "Name");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(13);
                            break;
                        case "Product":
                            ReportColumns[CCount].SetReportCaption("Product");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(14);
                            break;
                        // Order jumps from 14 (Product) to 16 because 15 is held for the
                        // BuySellIndicator column added after the loop.
                        case "InstrName":
                            ReportColumns[CCount].SetReportCaption("Instrument Name");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(16);
                            break;
                        case "ScripName":
                            ReportColumns[CCount].SetReportCaption("Symbol");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(17);
                            break;
                        // Order skips 18, which is held for the CurrentDate column, so Expiry Date
                        // comes right after Symbol at 17 and Date.
                        case "ExpiryDate":
                            ReportColumns[CCount].SetReportCaption("Expiry Date");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(19);
                            break;
                        case "StrikePrice":
                            ReportColumns[CCount].SetReportCaption("Strike Price");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(20);
                            break;
                        case "OptType":
                            ReportColumns[CCount].SetReportCaption("Option Type");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(21);
                            break;
                        case "SeriesName":
                            ReportColumns[CCount].SetReportCaption("Series");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(22);
                            break;
                        case "ExcSequenceNumber":
                            ReportColumns[CCount].SetReportCaption(
                                "Exchange Sequence No");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(23);
                            break;
                        // From UniqueOrderId through Isin (orders 24 to 31) the columns are
                        // defined but hidden. Price and TriggerPrice, which come after them in
                        // order, are shown again.
                        case "UniqueOrderId":
                            ReportColumns[CCount].SetReportCaption(
                                "Unique Order Id");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(24);
                            break;
                        case "OrderDateTime":
                            ReportColumns[CCount].SetReportCaption("Order Date Time");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(25);
                            break;
                        case "Rejreason":
                            ReportColumns[CCount].SetReportCaption("Reject Reason");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(26);
                            break;
                        case "Reasoncode":
                            ReportColumns[CCount].SetReportCaption("Reason Code");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(27);
                            break;
                        case "BranchCode":
                            ReportColumns[CCount].SetReportCaption("BranchCode");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(28);
                            break;
                        case "OrderMode":
                            ReportColumns[CCount].SetReportCaption("Order mode");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(29);
                            break;
                        case "AmtBlocked":
                            ReportColumns[CCount].SetReportCaption("Amount Blocked");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(30);
                            break;
                        case "Isin":
                            ReportColumns[CCount].SetReportCaption("ISIN");
                            ReportColumns[CCount].SetIsVisible(false);
                            ReportColumns[CCount].SetSetOrderofCol(31);
                            break;
                        case "Price":
                            ReportColumns[CCount].SetReportCaption("Price");
                            ReportColumns[CCount].SetIsVisible(true);
                            ReportColumns[CCount].SetSetOrderofCol(32);
                            break;
                        case "TriggerPrice":
                            ReportColumns[CCount].SetReportCaption("TriggerPrice");
                            ReportColumns[CCount].SetIsVisible(true);
                            // TriggerPrice is given order 33, right after Price at 32.
                            ReportColumns[CCount].SetSetOrderofCol(33);
                            break;
                        // Any name not listed keeps its own text as caption, is hidden, and gets
                        // no SetSetOrderofCol call, so its order is whatever ReportColumnStructure
                        // holds by default.
                        default:
                            ReportColumns[CCount].SetReportCaption(ColumnsAndFields);
                            ReportColumns[CCount].SetIsVisible(false);
                            break;
                    }
                    // The index advances for every list entry, matched or not, so the array
                    // positions line up with the list positions.
                    CCount++;
                }
                // CCount now equals the list count, the first of the two extra slots reserved when
                // the array was sized. BS is visible, right-aligned, Integer typed and flagged
                // like the numeric group.
                ReportColumns[CCount].SetFieldBoundName("BuySellIndicator");
                ReportColumns[CCount].SetReportCaption("BS");
                ReportColumns[CCount].SetFieldType("Integer type");
                ReportColumns[CCount].SetTextAlignment("Right type");
                ReportColumns[CCount].SetIsVisible(true);
                ReportColumns[CCount].SetColumnType(true);
                // Order 15 puts BS between Product (14) and Instrument Name (16) whenever those
                // columns are in the list.
                ReportColumns[CCount].SetSetOrderofCol(15);
                CCount++;
                // The second extra slot is at list count + 1, the last index of the array.
                ReportColumns[CCount].SetFieldBoundName("CurrentDate");
                ReportColumns[CCount].SetReportCaption("Date");
                ReportColumns[CCount].SetFieldType("Integer type");
                ReportColumns[CCount].SetTextAlignment("Right type");
                ReportColumns[CCount].SetIsVisible(true);
                ReportColumns[CCount].SetColumnType(true);
                // Order 18 places Date between Symbol (17) and Expiry Date (19).
                ReportColumns[CCount].SetSetOrderofCol(18);

            }
            catch (Exception Ex)
            {
                TTTracing.TraceMessage(this, "Exception raised while Creating Position Report Columns" + TTTracing.RetriveException(Ex));
            }
        }
        #endregion

        #region Create FNO UL Wise Margin Report Columns
        /// <summary>
        /// This Proc is Used for Creating Report Columns.
        /// </summary>
        public void CreateFNOULWiseMarginReportColumns(List<string> CashOrderReportColumnsNew)
        {

            // Same name-driven scheme as the net position builder, but without display orders or
            // extra columns, and with a smaller set of visible captions.
            try
            {
                // Sized to the list exactly, so an empty list gives an empty array and a null list
                // throws into the catch below with ULWiseMarginReportColumns left unchanged.
                ULWiseMarginReportColumns = new ReportColumnStructure[CashOrderReportColumnsNew.Count];
                for (var ColumnCount = 0; ColumnCount < ULWiseMarginReportColumns.Length; ColumnCount++)
                    ULWiseMarginReportColumns[ColumnCount] = new ReportColumnStructure();
                var CCount = 0;
                foreach (var ColumnsAndFields in CashOrderReportColumnsNew)
                {
                    // Bound name and default caption both start as the field name; only the nine
                    // names handled in the switch are visible.
                    ULWiseMarginReportColumns[CCount].SetFieldBoundName(ColumnsAndFields);
                    ULWiseMarginReportColumns[CCount].SetReportCaption(ColumnsAndFields);
                    // BranchCode is Integer typed here, while in the net position builder it falls
                    // to String. QuantityTraded is not in this group, so it is typed as a string
                    // here.
                    if (ColumnsAndFields == "BranchCode" || ColumnsAndFields == "BookType" ||
                        ColumnsAndFields == "Status" || ColumnsAndFields == "AvgTradePrice"
                        || ColumnsAndFields == "DealerId")
                    {
                        ULWiseMarginReportColumns[CCount].SetFieldType("Integer type");
                        ULWiseMarginReportColumns[CCount].SetTextAlignment("Right type");
                        ULWiseMarginReportColumns[CCount].SetColumnType(true);
                    }
                    else if (ColumnsAndFields == "TradePrice")
                    {
                        // As in the net position builder, TradePrice is right-aligned Integer but
                        // without the SetColumnType(true) flag.
                        ULWiseMarginReportColumns[CCount].SetFieldType("Integer type");
                        ULWiseMarginReportColumns[CCount].SetTextAlignment("Right type");
                    }
                    else
                    {
                        ULWiseMarginReportColumns[CCount].SetFieldType("String type");
                        ULWiseMarginReportColumns[CCount].SetTextAlignment("Left type");
                    }

                    // No case calls SetSetOrderofCol, so column order in this report is not set
                    // here and comes from whatever ReportColumnStructure holds by default or sets
                    // elsewhere.
                    switch (ColumnsAndFields)
                    {
                        case "UserID":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("UserID");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        // The same DealerId field is captioned Trader in this report but DealerId
                        // in the net position report.
                        case "DealerId":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("Trader");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        case "ClientName":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("Client Name");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        case "ClientCode":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("Client Code");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        case "Status":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("Status");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        case "BookType":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("BookType");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        case "AvgTradePrice":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("AvgTradePrice");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        // TradePrice is captioned as the last traded price here, rather than the
                        // buy-side caption it gets in the net position report.
                        case "TradePrice":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("Last Traded Price(LTP)");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        case "ScripDescription":
                            ULWiseMarginReportColumns[CCount].SetReportCaption("Name");
                            ULWiseMarginReportColumns[CCount].SetIsVisible(true);
                            break;
                        // Every other field, including ClientCode's neighbours such as Product or
                        // ExpiryDate, is kept with its raw name as caption but hidden.
                        default:
                            ULWiseMarginReportColumns[CCount].SetReportCaption(ColumnsAndFields);
                            ULWiseMarginReportColumns[CCount].SetIsVisible(false);
                            break;
                    }
                    // As above, the index moves with every list entry, so array slots match list
                    // positions one to one.
                    CCount++;
                }
                
            }
            catch (Exception Ex)
            {
                // Failures are traced and not rethrown. This trace text is the same as in the net
                // position builder, so a trace entry alone does not show which of the two methods
                // raised it.
                TTTracing.TraceMessage(this, "Exception raised while Creating Position Report Columns" + TTTracing.RetriveException(Ex));
            }
        }
        #endregion
    }
}
