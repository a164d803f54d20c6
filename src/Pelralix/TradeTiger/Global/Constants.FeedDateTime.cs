using System;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The date of a feed value given in seconds since 1 January 1980 (the exchange epoch of dtPingTime);
        /// format and provider are the form the caller shows it in.
        /// </summary>
        public static DateTime CreateDateTime(double seconds, string format, IFormatProvider provider)
        {
            return new DateTime(1980, 1, 1).AddSeconds(seconds);
        }

        /// <summary>
        /// The exchange time as the market summary footer shows it.
        /// </summary>
        public static string ConvertExchangeTimeFormat(ref DateTime exchangeTime)
        {
            return exchangeTime.ToString("dd MMM yyyy HH:mm:ss");
        }
    }
}
