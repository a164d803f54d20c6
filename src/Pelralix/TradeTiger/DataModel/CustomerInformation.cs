namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The client a dealer works for: code, name, account and plan, shown by the customer info window.
    /// </summary>
    public class CustomerInformation
    {
        public string CustId { get; set; }

        public string CustomerName { get; set; }

        public string AccId { get; set; }

        public string CmbPlan { get; set; }
    }
}
