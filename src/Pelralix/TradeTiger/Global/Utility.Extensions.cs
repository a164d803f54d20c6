using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The extension forms the parts call on text, numbers, exceptions and key/value maps; they read
    /// through Utility's conversions (text that is no number reads as zero).
    /// </summary>
    public static partial class Utility
    {
        public static int ToInt32(this string value) { return ParseIntValue(value == null ? null : value.Trim()); }

        public static bool ToBoolean(this string value)
        {
            bool result;
            return bool.TryParse(value == null ? null : value.Trim(), out result) ? result : ParseIntValue(value) != 0;
        }

        public static float ToSingle(this string value) { return (float)StringToDouble(value); }

        public static float ToFloat(this string value) { return ToSingle(value); }

        public static string ToTrim(this string value) { return value == null ? string.Empty : value.Trim(); }

        public static string ToTrimmedString(this string value) { return ToTrim(value); }

        public static string TrimAndUpper(this string value) { return ToTrim(value).ToUpperInvariant(); }

        public static decimal GetDecimal(this long value) { return value; }

        /// <summary>
        /// Joins the physical addresses of all adapters into one string, with no separator, and
        /// trims any '-' from its ends. If there are no adapters, the second query also comes back
        /// empty, so the result is "".
        /// </summary>
        public static string MacAddress()
        {
            try
            {
                NetworkInterface[] networkInterface = NetworkInterface.GetAllNetworkInterfaces();
                IEnumerable<string> enumerable = from networkinterface in networkInterface
                                                 select networkinterface.GetPhysicalAddress().ToString();

                if (enumerable.Count() == 0)
                {
                    enumerable = from networkinterface in NetworkInterface.GetAllNetworkInterfaces() select networkinterface.GetPhysicalAddress().ToString();
                }
                return string.Join(string.Empty, enumerable).Trim('-');
            }
            catch (Exception ex)
            {
                GeneralEvents.Debugg(null, "get MacAddress - exception : " + ex.ToString());
                return string.Empty;
            }
        }

        public static string IsEmpty(this string value) { return value ?? string.Empty; }

        public static bool IsNullOrEmpty(this string value) { return string.IsNullOrEmpty(value); }

        public static decimal Absolute(this decimal value) { return Math.Abs(value); }

        public static decimal RoundTo(this decimal value, int decimals) { return Math.Round(value, decimals); }

        public static string GetStringValue(this object value) { return KillNull(value).Trim(); }

        public static string CheckNull(object value) { return KillNull(value); }

        public static bool ISNullOREmpty(string value) { return string.IsNullOrEmpty(value); }

        public static float ParseFloat(string value) { return ToSingle(value); }

        public static long ParseLong(string value) { return ToLong(value); }

        public static decimal ParseDecimal(string value) { return ToDecimal(value); }

        public static int ParseDateAsString(string value) { return ParseIntValue(value); }

        public static decimal CalculateTurnOver(string value) { return ToDecimal(value); }

        /// <summary>
        /// The value of the text rounded to the given decimals; zero for text that is no number.
        /// </summary>
        public static decimal CalculateTurnOver(string value, int decimals) { return ToDecimal(value, decimals); }

        public static float CalculateValue(string value, int decimals) { return (float)ToDecimal(value, decimals); }

        /// <summary>
        /// Seconds of the day of a time "HH:mm:ss" (seconds may be left out); zero for text that is no time.
        /// </summary>
        public static int GetTimeInSec(string time)
        {
            string[] parts = (time ?? string.Empty).Split(':');
            return parts.Length < 2 ? 0 : ParseIntValue(parts[0]) * 3600 + ParseIntValue(parts[1]) * 60 + (parts.Length > 2 ? ParseIntValue(parts[2]) : 0);
        }

        /// <summary>
        /// The text a code key ("Class.Name") stands for: a separator its name tells, else the name.
        /// </summary>
        public static string G(string key)
        {
            string name = key.Substring(key.LastIndexOf('.') + 1);
            switch (name)
            {
                case "TildaSeparator": return "~";
                case "EqualSeparator": return "=";
                case "DollarSeparator": return "$";
                case "SemicolonSeparator": return ";";
                case "YSeparator": return "Y";
                default: return name;
            }
        }

        public static DateTime? GetServerDateTime(this string value)
        {
            DateTime result;
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : (DateTime?)null;
        }

        public static void CenterInParent(this Window window) { window.WindowStartupLocation = WindowStartupLocation.CenterOwner; }

        public static Window GetHostingWindow(this UserControl userControl) { return Window.GetWindow(userControl); }

        /// <summary>
        /// Set while the FT data feed is to stop at the market's close instead of running through
        /// the pre and post sessions.
        /// </summary>
        public static bool DisableFTechLive;

        public static bool WillDisableFTechLive() { return DisableFTechLive; }

        /// <summary>
        /// Trading days (Monday to Friday) after the start date up to the end date; the dates are
        /// yyyyMMdd numbers. The exchange's holidays are not held here.
        /// </summary>
        public static int GetDaysDifference(long startDate, long endDate, string exchange)
        {
            DateTime start, end;
            if (!DateTime.TryParseExact(startDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
                || !DateTime.TryParseExact(endDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
                return 0;
            int days = 0;
            for (DateTime day = start.AddDays(1); day <= end; day = day.AddDays(1))
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday) days++;
            return days;
        }

        /// <summary>
        /// The exchange an exchange code names (its description).
        /// </summary>
        public static Exchange? ConvertToInternalExchange(ExchangeCode exchangeCode)
        {
            Exchange exchange;
            return Enum.TryParse(EnumUtility.GetValue(exchangeCode), out exchange) ? exchange : (Exchange?)null;
        }

        public static Exchange? ConvertToInternalExchange(Constants.ExCode exCode)
        {
            switch (exCode)
            {
                case Constants.ExCode.NseCash: return Exchange.NSE;
                case Constants.ExCode.NseFNO: return Exchange.NSEFO;
                case Constants.ExCode.NseCUR: case Constants.ExCode.NSECURR: return Exchange.NSECURR;
                case Constants.ExCode.BseCash: return Exchange.BSE;
                case Constants.ExCode.BseFNO: return Exchange.BSEFO;
                case Constants.ExCode.MCX: return Exchange.MCX;
                case Constants.ExCode.NCDEX: return Exchange.NCDEX;
                case Constants.ExCode.MCXCURR: return Exchange.MCXCURR;
                default: return null;
            }
        }

        /// <summary>
        /// The special trading days held for the exchange.
        /// </summary>
        public static List<SpecialDaysData> GetSpecialDays(Exchange? exchange)
        {
            return MarketData.LstSpecialDaysData.Values.SelectMany(days => days).Where(day => exchange != null && day.Exchange == exchange.ToString()).ToList();
        }

        /// <summary>
        /// Unix seconds as local time.
        /// </summary>
        public static DateTime ConvertLongTimestampToDateTime(long seconds) { return Constants.Jan1St1970.AddSeconds(seconds).ToLocalTime(); }

        public static string ConvertStringToBase64(this string value) { return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value ?? string.Empty)); }

        public static string ExStackTrace(this Exception ex) { return ExceptionString(ex); }

        public static string ExceptionAsString(this Exception ex) { return ExceptionString(ex); }

        public static SecureString LoadSecureValue(string value) { return value.ToSecureString(); }

        /// <summary>
        /// The member of T whose description (or name) is the text; default(T) when none is.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description) where T : struct
        {
            foreach (T item in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(EnumUtility.GetValue((Enum)(object)item), description, StringComparison.OrdinalIgnoreCase) || string.Equals(item.ToString(), description, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return default(T);
        }

        /// <summary>
        /// The folder the program runs from, ending in its separator.
        /// </summary>
        public static string ExecutablePath() { return AppDomain.CurrentDomain.BaseDirectory; }

        public static string ForgeTTDirectoryName() { return ExecutablePath(); }

        /// <summary>
        /// The value under the key; empty text when the key is missing.
        /// </summary>
        public static string GetValue(this Dictionary<string, string> data, string key)
        {
            string value;
            return key != null && data.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetValue(this Dictionary<string, string> data, string key, string value) { data[key] = value; }

        /// <summary>
        /// The value under the key, adding the key with empty text when it is missing.
        /// </summary>
        public static string AddOrGet(this Dictionary<string, string> data, string key)
        {
            string value;
            if (!data.TryGetValue(key, out value)) data[key] = value = string.Empty;
            return value;
        }

        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> data, TKey key, TValue defaultValue = default(TValue))
        {
            TValue value;
            return data.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> data, TKey key, TValue value)
        {
            if (data.ContainsKey(key)) return false;
            data.Add(key, value);
            return true;
        }
    }
}
