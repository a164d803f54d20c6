namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// One order of a SIP's order history, read as OrderReportResponce reads an order. A row that
    /// carried no key=value pair holds no order.
    /// </summary>
    public class SIPOrderHistoryResponce : OrderReportResponce
    {
        public SIPOrderHistoryResponce() { }

        public SIPOrderHistoryResponce(string param) : base(param) { }

        public bool IsOrdersAvailable { get { return IsParsed; } }
    }
}
