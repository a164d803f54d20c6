using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// A row of the composer's order grid (TargetOrderTable_NSEEQP, with the columns SetInstrumentsList gives it) as the
    /// send (btnSend_Click) puts it into the bulk order request, once the order check (IsAllValidated) took it.
    /// </summary>
    public static class BulkOrderRow
    {
        /// <summary>
        /// The exchanges the composer offers a bulk on (its ExchangeComboBox), one for each of its segments in their order
        /// (NSE cash and F&amp;O, BSE cash, MCX, NCDEX, BSE F&amp;O, NSE and BSE currency): the exchange's code as the short
        /// name (the request's and its orders' ExchangeCode; the trading server answers on the trade link of that code with
        /// "T", NCT for NSE cash) and the exchange's name as the long name, shown and matched against an order's exchange.
        /// </summary>
        public static readonly IList<ExchangeName> Exchanges = new List<ExchangeName>
        {
            new ExchangeName { ExchShortName = "NC", ExchLongName = Constants.Exchanges.NSE },
            new ExchangeName { ExchShortName = "NF", ExchLongName = Constants.Exchanges.NFO },
            new ExchangeName { ExchShortName = "BC", ExchLongName = Constants.Exchanges.BSE },
            new ExchangeName { ExchShortName = "MX", ExchLongName = Constants.Exchanges.MCX },
            new ExchangeName { ExchShortName = "NX", ExchLongName = Constants.Exchanges.NCDEX },
            new ExchangeName { ExchShortName = "BF", ExchLongName = Constants.Exchanges.BFO },
            new ExchangeName { ExchShortName = "RN", ExchLongName = Constants.Exchanges.CDS },
            new ExchangeName { ExchShortName = "RB", ExchLongName = Constants.Exchanges.BCD },
        }.AsReadOnly();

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
