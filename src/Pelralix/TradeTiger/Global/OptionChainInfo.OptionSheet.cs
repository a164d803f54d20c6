using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The contracts of a chain request, which the option sheet shows (OptionSheet.AddOptionSheet_UIScriptsToMarketWatch).
    /// </summary>
    public partial class OptionChainInfo
    {
        /// <summary>The F&amp;O exchange of the chain's contracts: BF when the request names BSE, else NF.</summary>
        public string DerivativeExchange
        {
            get { return (ExchangeName ?? string.Empty).ToUpper().Contains("BSE") ? "BF" : "NF"; }
        }

        /// <summary>
        /// The calls and puts of the chain's scrip (by name) from the F&amp;O scrip master of its exchange, of its expiry
        /// or, when it names none, of the nearest expiry listed; with a range and a price, only those of the 2 × range + 1
        /// strikes nearest the price. Empty when the master holds no option of the scrip.
        /// </summary>
        public List<DerScripMaster> GetOptionContracts()
        {
            Dictionary<string, DerScripMaster> master = DerivativeExchange == "BF" ? MarketData.BFScripmaster : MarketData.NFScripmaster;
            List<DerScripMaster> options = master.Values.Where(scrip => scrip.Name == ScripName && (scrip.OptionType == "CE" || scrip.OptionType == "PE")).ToList();
            string expiry = string.IsNullOrEmpty(Expiry) ? options.Select(scrip => scrip.ExpiryDate).OrderBy(ExpiryOrder).FirstOrDefault() : Expiry;
            options = options.Where(scrip => scrip.ExpiryDate == expiry).ToList();
            if (Range > 0 && LTP > 0)
            {
                List<float> strikes = options.Select(scrip => scrip.StrikePrice).Distinct().OrderBy(strike => Math.Abs(strike - LTP)).Take(2 * Range + 1).ToList();
                options = options.Where(scrip => strikes.Contains(scrip.StrikePrice)).ToList();
            }
            return options.OrderBy(scrip => scrip.StrikePrice).ToList();
        }

        /// <summary>An expiry as a date for ordering; one that reads as no date comes last.</summary>
        private static DateTime ExpiryOrder(string expiry)
        {
            DateTime date;
            return DateTime.TryParse(expiry, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MaxValue;
        }
    }
}
