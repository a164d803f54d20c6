using System;
using System.Globalization;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Lookups the alert list makes for each saved alert (it reads them as CommonFunctions, the
    /// name GraphDataItem also gives Utility): the scrip its token names, whether that scrip still
    /// trades, the rows of its condition grid and the chart key of its token.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>The scrip master entry of the exchange and scrip code, or null where none is loaded.</summary>
        public static ScripMaster GetScripMasterBySecurity(string exchange, string scripCode)
        {
            return MarketData.FetchScrip(exchange, scripCode) as ScripMaster;
        }

        /// <summary>A derivative contract trades until its expiry date; any other scrip, or an expiry that is no date, is active.</summary>
        public static bool IsScripActive(ScripMaster scrip)
        {
            DerScripMaster contract = scrip as DerScripMaster;
            DateTime expiry;
            if (contract != null && DateTime.TryParse(contract.ExpiryDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out expiry))
            {
                return expiry.Date >= Constants.ExchangeTime.Date;
            }
            return scrip != null;
        }

        /// <summary>The chart key that an alert's '$'-separated token names (exchange, scrip code, data type, interval ...).</summary>
        public static GraphKey GetGraphKeyFromToken(string token)
        {
            return new GraphKey(token);
        }

        /// <summary>One row of an alert's condition grid: the condition, its time frame, its price and whether it has triggered.</summary>
        public static MappedAlertList GetAlertConditionGrid(string toolCondition, string timeFrame, string price, bool isTriggered, DateTime? triggerTime)
        {
            return new MappedAlertList(toolCondition, timeFrame, price, isTriggered, triggerTime);
        }

        /// <summary>The time frame an alert's tool data names in its second '$'-separated field.</summary>
        public static string GetAlertNotation(AlertList alert)
        {
            return alert.Tooldata.Split('$')[1];
        }
    }
}
