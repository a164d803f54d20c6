/*
 * Extends the order search fields with trade type and status, and hides the base OrderType with a
 * property backed by a field of its own.
 */
namespace A
{
    internal class TradeSearchParameters : OrderSearchParameters
    {
        public TradeSearchParameters()
        {
        }

        private string tradeType;
        public string TradeType
        {
            get { return this.tradeType; }
            set { tradeType = value; }
        }

        private string orderType;
        /// <summary>
        /// Because of new, which field is read depends on the reference type: reading through an
        /// OrderSearchParameters reference gives the base field, not this one.
        /// </summary>
        public new string OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }

        private string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
    }
}
