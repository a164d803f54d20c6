using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// A row of the composer's order grid (TargetOrderTable_NSEEQP, with the columns SetInstrumentsList gives it) as the
    /// send (btnSend_Click) checks it and puts it into the bulk order request (written for a gap: the checks and the
    /// conversion the first commit holds read other versions' grids; the checks here are the ones its IsAllValidated
    /// makes of each row).
    /// </summary>
    public static class BulkOrderRow
    {
        public const string NoRows = "Please Select atleast one symbol for upload order";
        public const string NoQuantity = "Quantity should be greater than zero.";
        public const string MarketPrice = "Price should be zero for market order.";
        public const string NoPrice = "Price should be greater than zero.";

        /// <summary>Null when the row may go out, else the message that stops the send.</summary>
        public static string Validate(DataRow row)
        {
            long quantity;
            if (!long.TryParse(Convert.ToString(row["Quantity"]), NumberStyles.Integer, CultureInfo.InvariantCulture, out quantity) || quantity <= 0)
                return NoQuantity;
            double price;
            double.TryParse(Convert.ToString(row["Price1"]), NumberStyles.Float, CultureInfo.InvariantCulture, out price);
            if (IsMarket(row))
                return price != 0 ? MarketPrice : null;
            return price <= 0 ? NoPrice : null;
        }

        /// <summary>
        /// The request of the rows for the customer: the header, then one order a row (its scrip, side, quantity, prices,
        /// validity, and the row's place in its table), on the exchange, with the scrip codes tokenOf gives (the scrip's name when it gives none).
        /// </summary>
        public static BulkOrderRequestCommodity ToRequest(IEnumerable<DataRow> rows, string exchange, Func<string, string> tokenOf, string customerId, OrderReportHeader header)
        {
            BulkOrderRequestCommodity request = new BulkOrderRequestCommodity { Header = header, Exchange = exchange, OrderType = "BULK", DateTime = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) };
            foreach (DataRow row in rows)
            {
                string scrip = Convert.ToString(row["Instrument"]);
                BulkorderItemComm order = new BulkorderItemComm
                {
                    OrderID = header.RequestNumber + "_" + (request.Orders.Count + 1),
                    CustomerID = customerId,
                    Token = tokenOf(scrip) ?? scrip,
                    ScripSymbol = scrip,
                    ExchangeCode = exchange,
                    BuySell = row["IsBuy"] is bool && (bool)row["IsBuy"] ? "B" : "S",
                    OrderQty = Convert.ToString(row["Quantity"]),
                    OrderPrice = IsMarket(row) ? "0" : Convert.ToString(row["Price1"]),
                    OrderType = IsMarket(row) ? "MARKET" : "LIMIT",
                    RowIndex = row.Table.Rows.IndexOf(row).ToString(CultureInfo.InvariantCulture),
                };
                if (!string.IsNullOrEmpty(Convert.ToString(row["Trigger1"])))
                    order.TriggerPrice = Convert.ToString(row["Trigger1"]);
                if (!string.IsNullOrEmpty(Convert.ToString(row["Diclose"])))
                    order.DisclosedQty = Convert.ToString(row["Diclose"]);
                if (row["DTEnd"] is DateTime && string.Equals(Convert.ToString(row["GTDActive"]), bool.TrueString, StringComparison.OrdinalIgnoreCase))
                    order.GTD = ((DateTime)row["DTEnd"]).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                request.Orders.Add(order);
            }
            return request;
        }

        /// <summary>A row whose price condition is the market order type (the composer's order types: LIMIT, MARKET ...).</summary>
        private static bool IsMarket(DataRow row)
        {
            return string.Equals(Convert.ToString(row["PriceCondition"]), "MARKET", StringComparison.OrdinalIgnoreCase);
        }
    }
}
