/*
 * A serializable strategy record for one instrument, holding its quantity, switches for new
 * orders, square-off and stop-loss, price values, and running LTP, MTM and PL. It sits beside a
 * TickRequest that names an instrument and asks for backfilled history, live ticks or both.
 */
namespace Pelralix.TradeTiger.SheruAmibroker
{
    using System;

    [Serializable]
    public class SheruAmiStgy
    {
        public int StgyID { get; set; }
        public string Exchange { get; set; }
        public string ExchangeCode { get; set; }
        public string Symbol { get; set; }
        public int Token { get; set; }
        public int Quantity { get; set; }
        public bool AllowNewOrder { get; set; }
        public bool AllowSqoff { get; set; }
        public bool AllowStoploss { get; set; }
        public double SqoffOrdervalue { get; set; }
        public double StoplossOrdervalue { get; set; }
        public double ExceutePrice { get; set; }
        public int ExceuteQuantity { get; set; }
        public double LTP { get; set; }
        public double MTM { get; set; }
        public double PL { get; set; }
    }

    public class TickRequest
    {
        #region Public Members

        public string Exchange
        {
            get;
            set;
        }

        public string Symbol
        {
            get;
            set;
        }

        public int Token
        {
            get;
            set;
        }

        /// <summary>
        /// The two flags are independent, so one request can ask for both.
        /// </summary>
        public bool isBackFillRequest { get; set; }
        public bool isTickRequest { get; set; }
        #endregion
    }
}
