using System.Globalization;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.PriceAlert
{
    /// <summary>
    /// One alert of the price alert screen (PriceAlertControl): the scrip it watches and the price a tick must reach,
    /// from above or from below, for it to fire.
    /// </summary>
    public class PriceAlertItem
    {
        public string Exchange { get; set; }
        public string Token { get; set; }
        public string ScripName { get; set; }

        /// <summary>True when the alert fires at or above its price, false when at or below it.</summary>
        public bool IsAbove { get; set; }

        public float Price { get; set; }

        /// <summary>The condition as the screen lists it: "Above" or "Below".</summary>
        public string Condition
        {
            get { return IsAbove ? "Above" : "Below"; }
        }

        /// <summary>Whether a last traded price of the alert's scrip reaches the alert's price from its side.</summary>
        public bool IsHitBy(float ltp)
        {
            return IsAbove ? ltp >= Price : ltp <= Price;
        }

        /// <summary>
        /// Whether a tick of the feed fires the alert: it is of the alert's scrip (the alert's exchange, the feed's code that
        /// the watch and the add scrip pane give it, and its token) and its last traded price reaches the alert's price.
        /// </summary>
        public bool IsHitBy(Tick tick)
        {
            return tick.ExchangeName == Exchange && tick.ScripCode == Token && IsHitBy(tick.LTP);
        }

        /// <summary>The text of the alert's pop-up once the price hit it.</summary>
        public string Message(float ltp)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}: LTP {2:0.00} is {3} {4:0.00}",
                string.IsNullOrEmpty(ScripName) ? Token : ScripName, Exchange, ltp, Condition.ToLowerInvariant(), Price);
        }
    }
}
