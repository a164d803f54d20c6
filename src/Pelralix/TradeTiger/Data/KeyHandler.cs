using System;
using System.Globalization;
using Pelralix.TradeTiger.IgniteScanner;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// The trading date and session times ChartBuffer reads; each hands on to ExchangeDetails, the
    /// class that does that
    /// work. Times are seconds of the day, dates yyyyMMdd.
    /// </summary>
    internal static class KeyHandler
    {
        public static DateTime ToTradingDate(string key, int date)
        {
            return ExchangeDetails.GetTradingDate(key, DateTime.ParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture));
        }

        public static int GetTradingDate(string key)
        {
            return int.Parse(ExchangeDetails.GetTradingDate(key, Global.Constants.ExchangeTime).ToString("yyyyMMdd"));
        }

        public static int GetOpenTime(string key) { return ExchangeDetails.MinFromMarketOpenTime(key) * 60; }

        public static int GetCloseTime(string key) { return ExchangeDetails.MinFromMarketcloseTime(key) * 60; }

        public static int GetSessionStart(string key, string date, bool isChart) { return GetOpenTime(key); }

        public static int GetSessionEnd(string key, string date, bool isChart) { return GetCloseTime(key); }
    }
}
