namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// A message broadcast by an exchange, as queued for the message board.
    /// </summary>
    public class ExchMessage
    {
        public string sCode { get; set; }
        public string sExchange { get; set; }
        public string sMessage { get; set; }
        public string Messages { get; set; }
    }
}
