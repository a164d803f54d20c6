/*
 * Builds a table of BTP request orders from RequestUtilityNew and reports which of its rows are
 * ticked. One shared instance, Reference, owns one DataTable. LoadData clears that table, refills
 * it and returns the same object, so any table a caller got earlier changes along with it.
 * LoadData picks rows by status and passes each to addDataToTable, which checks square-off orders
 * against their first child order before adding a row. The read methods only query that table, so
 * they see whatever the latest LoadData left.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Data;
    using System.Linq;

    public class BTPSqrOff
    {
        private DataTable _btpSqrOffTable = new DataTable("BTPSqrofftableData");

        /// <summary>
        /// Private, so Reference below is the only instance and owns the only table.
        /// </summary>
        private BTPSqrOff()
        {
            _btpSqrOffTable.Columns.Add("IsSelected", typeof(bool));
            _btpSqrOffTable.Columns.Add("OrderId", typeof(string));
            _btpSqrOffTable.Columns.Add("Scrip", typeof(string));
            _btpSqrOffTable.Columns.Add("Side", typeof(string));
            _btpSqrOffTable.Columns.Add("BuyQty", typeof(string));
            _btpSqrOffTable.Columns.Add("BuyQtyStatus", typeof(long));
            _btpSqrOffTable.Columns.Add("SellQtyStatus", typeof(long));
            _btpSqrOffTable.Columns.Add("NetQty", typeof(decimal));
            _btpSqrOffTable.Columns.Add("Segmenet", typeof(string));
            _btpSqrOffTable.Columns.Add("PriceType", typeof(string));
            _btpSqrOffTable.Columns.Add("LimitPrice", typeof(decimal));
            _btpSqrOffTable.Columns.Add("AfterOrderId", typeof(string));
            _btpSqrOffTable.Columns.Add("AfterNetQty", typeof(decimal));
        }

        public static BTPSqrOff Reference = new BTPSqrOff();

        public DataTable LoadData(string selectedScripName, Pelralix.TradeTiger.Global.ReportOptions reportOptions)
        {
            Pelralix.TradeTiger.Global.OrderCurrentStatus status;
            _btpSqrOffTable.Rows.Clear();
            RequestUtilityNew reference = RequestUtilityNew.ObjRequestUtilityNew;
            string columnName = "TradeTime";
            // Scrip-wise reports filter the order data on Symbol, and all other options filter
            // on TradeTime.
            if (reportOptions == ReportOptions.ScripWise)
            {
                columnName = "Symbol";
            }
            DataRow[] rowArray = reference.GetData(columnName, selectedScripName);
            int index = 0;
            while (index < rowArray.Length)
            {
                DataRow row = rowArray[index];
                status = Utility.GetOrdertatus(row["Status"].ToString());
                // SellQty is parsed from its text. A non-numeric value throws out of LoadData and
                // leaves the rows added so far in the table.
                long sellQty = Convert.ToInt64(row["SellQty"].ToString());
                // A row is kept as a plain order when it is RevNew, or when it is Pending with
                // some sell quantity, so Pending with SellQty 0 is skipped. Sqr_Off rows are
                // checked against their child order. Every other status is skipped.
                if (((status == Pelralix.TradeTiger.Global.OrderCurrentStatus.Pending) && (sellQty > 0L)) || (status == Pelralix.TradeTiger.Global.OrderCurrentStatus.RevNew))
                {
                    addDataToTable(row, false);
                }
                else if (status == Pelralix.TradeTiger.Global.OrderCurrentStatus.Sqr_Off)
                {
                    addDataToTable(row, true);
                }
                index++;
            }
            return _btpSqrOffTable;
        }

        private void addDataToTable(DataRow BTPRequestOrdDataRow, bool isSquareOff)
        {
            DataRow[] rowArray = null;
            if (isSquareOff)
            {
                // For a square-off only the first child row is consulted. If there is no child,
                // the row is still added, using the parent's price and RemainingQty and "-" as
                // AfterOrderId.
                rowArray = RequestUtilityNew.ObjRequestUtilityNew.GetChildData(BTPRequestOrdDataRow["RequestOrderId"].ToString());
                if (rowArray.Length > 0)
                {
                    Pelralix.TradeTiger.Global.OrderCurrentStatus status = Utility.GetOrdertatus(rowArray[0]["Status"].ToString());
                    decimal num = Convert.ToDecimal(rowArray[0]["RemainingQty"].ToString());
                    // The row is dropped when the child is Pending with RemainingQty 0, or is
                    // neither Pending nor RevNew. For example, a Pending child with RemainingQty
                    // "25" is kept and one with "0" is dropped. A RevNew child is kept whatever
                    // its quantity.
                    if (((status == Pelralix.TradeTiger.Global.OrderCurrentStatus.Pending) && (num.CompareTo(decimal.Zero) == 0)) || ((status != Pelralix.TradeTiger.Global.OrderCurrentStatus.Pending) && (status != Pelralix.TradeTiger.Global.OrderCurrentStatus.RevNew)))
                    {
                        return;
                    }
                }
            }
            DataRow row = _btpSqrOffTable.NewRow();
            // Every row starts unticked, so GetCheckedRows and GetCheckedOrderId return nothing
            // until IsSelected is set to true through the returned table.
            row["IsSelected"] = false;
            row["OrderId"] = BTPRequestOrdDataRow["RequestOrderId"];
            row["Scrip"] = BTPRequestOrdDataRow["Symbol"];
            row["Side"] = BTPRequestOrdDataRow["Side"].ToString();
            row["BuyQty"] = BTPRequestOrdDataRow["Status"].ToString();
            row["BuyQtyStatus"] = BTPRequestOrdDataRow["BuyQty"].ToString();
            row["SellQtyStatus"] = BTPRequestOrdDataRow["SellQty"].ToString();
            row["NetQty"] = BTPRequestOrdDataRow["NetQty"].ToString();
            row["Segmenet"] = BTPRequestOrdDataRow["RequestOrderId"].ToString();
            row["PriceType"] = Convert.ToInt32(BTPRequestOrdDataRow["Side"].ToString());
            if (isSquareOff && ((rowArray != null) && (rowArray.Length > 0)))
            {
                // When a child row exists, the limit price, the after-order id and the after
                // quantity all come from that child rather than from the parent.
                row["LimitPrice"] = rowArray[0]["Price"].ToString();
                row["AfterOrderId"] = rowArray[0]["RequestOrderId"].ToString();
                row["AfterNetQty"] = rowArray[0]["NetQty"].ToString();
            }
            else
            {
                row["LimitPrice"] = BTPRequestOrdDataRow["Price"].ToString();
                row["AfterOrderId"] = "-";
                row["AfterNetQty"] = BTPRequestOrdDataRow["RemainingQty"].ToString();
            }
            _btpSqrOffTable.Rows.Add(row);
        }

        // The open BTP positions UCBTPSqOff reads when its square-off is clicked: the rows LoadData kept
        // (pending and rev-new orders, and square-off orders whose reverse order is still open).
        public DataRow[] GetOpenBTPPositions()
        {
            return _btpSqrOffTable.Select();
        }

        public DataRow[] GetCheckedRows()
        {
            // Uses a DataTable filter expression on IsSelected and returns the table's own rows,
            // so edits to them change the shared table.
            return _btpSqrOffTable.Select("IsSelected = true");
        }

        public string[] GetCheckedOrderId()
        {
            // Selects the same rows as GetCheckedRows but projects them to their OrderId values.
            // Field<bool> throws if IsSelected has been set to DBNull.
            return _btpSqrOffTable.AsEnumerable().Where((BTPSqrOffRow) => BTPSqrOffRow.Field<bool>("IsSelected")).Select((BTPSqrOffRow) => BTPSqrOffRow.Field<string>("OrderId")).ToArray<string>();
        }
    }
}
