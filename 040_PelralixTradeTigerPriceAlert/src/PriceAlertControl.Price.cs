namespace Pelralix.TradeTiger.PriceAlert
{
    public partial class PriceAlertControl
    {
        /// <summary>The alert price the window opens with (the scrip's last traded price, as text).</summary>
        public string AlertPrice { get; private set; }

        /// <summary>Sets the alert price the window opens with (the market watch's Add Alert item and the client's price alert).</summary>
        public void SetPrice(string price)
        {
            AlertPrice = price;
        }
    }
}
