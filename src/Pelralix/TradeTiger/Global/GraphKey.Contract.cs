namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The contract a chart's key names beside its exchange and scrip, which the alert list sends
    /// back to the server when it deletes an alert.
    /// </summary>
    public partial class GraphKey
    {
        public string InstrumentToken { get; set; }
        public string ExpiryDate { get; set; }
        public double StrikePrice { get; set; }
        public string OptionType { get; set; }
    }
}
