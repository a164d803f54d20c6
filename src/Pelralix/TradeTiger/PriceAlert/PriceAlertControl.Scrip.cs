namespace Pelralix.TradeTiger.PriceAlert
{
    /// <summary>
    /// The scrip and price that a screen hands to the price alert screen (the scanner's "add alert").
    /// </summary>
    public partial class PriceAlertControl
    {
        /// <summary>The exchange segment of the scrip the alert is set on.</summary>
        public string Segment { get; private set; }

        /// <summary>The token of the scrip the alert is set on.</summary>
        public string Token { get; private set; }

        /// <summary>The name of the scrip as the screen shows it.</summary>
        public string ScripName { get; private set; }

        /// <summary>The price the alert starts from, as text (empty when no price is known).</summary>
        public string Price { get; private set; }

        /// <summary>Sets the scrip the alert is set on.</summary>
        public void SetScrip(string segment, string token, string scripName)
        {
            Segment = segment;
            Token = token;
            ScripName = scripName;
            txtScrip.Text = string.IsNullOrEmpty(scripName) ? token : scripName;
        }

        /// <summary>Sets the price the alert starts from.</summary>
        public void SetPrice(string price)
        {
            Price = price;
            txtPrice.Text = price;
        }
    }
}
