using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.CUCommon
{
    /// <summary>
    /// The session, market and scrip look-ups the bulk order composer's order check (IsAllValidated) reads, over the
    /// state the program holds: the log-in's options and clients (UserInfo), the feed's market statuses and holiday lists
    /// (MarketData) and the scrip masters (ScripMasterDS).
    /// </summary>
    internal static class Common
    {
        /// <summary>After an activation the session's options carry the BTPlus product (UserInfo.IsBTPlusServiceEnabled).</summary>
        internal static void RefreshUserOptions()
        {
            UserInfo.IsBTPlusServiceEnabled = true;
        }

        /// <summary>A client may be traded for when it is one of the session's clients (the log-in's client list).</summary>
        internal static bool IsExchangeSegmentAuthorized(string clientCode)
        {
            return UserInfo.ClientList.Any(client => client.CustomerID == clientCode);
        }

        /// <summary>Whether the options hold the key, in any case.</summary>
        internal static bool ContainsIC(Dictionary<string, string> options, string key)
        {
            return options.Keys.Any(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>An after-market order is taken while the segment's market is not open.</summary>
        internal static bool IsCommodityAMOAllowed() { return IsMarketClosed(Constants.ExCode.MX); }
        internal static bool IsNSEDerivativeAMOAllowed() { return IsMarketClosed(Constants.ExCode.NF); }
        internal static bool IsBSEDerivativeAMOAllowed() { return IsMarketClosed(Constants.ExCode.BF); }
        internal static bool IsBSECashAMOAllowed() { return IsMarketClosed(Constants.ExCode.BC); }
        internal static bool IsNSECashAMOAllowed() { return IsMarketClosed(Constants.ExCode.NC); }

        private static bool IsMarketClosed(Constants.ExCode segment)
        {
            Constants.Status status;
            return !MarketData.MarketStatus.TryGetValue(segment, out status) || status != Constants.Status.Open;
        }

        /// <summary>Whether the day (dd-MMM-yyyy) is in the exchange's holiday list (yyyyMMdd days, by exchange code).</summary>
        internal static bool IsExchangeHoliday(string exchange, string date)
        {
            Constants.ExCode code;
            List<int> holidays;
            return Enum.TryParse(GetExchangeCode(exchange), out code) && MarketData.HolidayMaster.TryGetValue(code, out holidays)
                && holidays.Contains(int.Parse(DateTime.Parse(date).ToString(Constants.DATE_FORMAT)));
        }

        /// <summary>The exchange code of an exchange's name (NSE is NC, NFO NF, CDS CD ...); a code stays as it is.</summary>
        internal static string GetExchangeCode(string exchange)
        {
            switch (exchange)
            {
                case "NSE": return "NC";
                case "BSE": return "BC";
                case "NFO": return "NF";
                case "BFO": return "BF";
                case "MCX": return "MX";
                case "NCDEX": return "NX";
                case "RN":
                case "CDS": return "CD";
                case "BCD": return "RB";
            }
            return exchange;
        }

        /// <summary>The scrip code of the exchange's scrip of that name; empty when its master holds none.</summary>
        internal static string GetScripKey(string exchange, string symbol)
        {
            return ScripMasterDS.GetExchangeCode(MasterOf(exchange), symbol);
        }

        /// <summary>The exchange's scrip of that scrip code, or null.</summary>
        internal static object GetScripMaster(string exchange, string scripKey)
        {
            return ScripMasterDS.GetScripMasterCompanyRow(MasterOf(exchange), scripKey);
        }

        /// <summary>The composer's scrip master name of an exchange (code or name).</summary>
        private static string MasterOf(string exchange)
        {
            switch (GetExchangeCode(exchange))
            {
                case "NC": return UIConstants.NSECashScrip;
                case "BC": return UIConstants.BSECashScrip;
                case "NF": return UIConstants.NSEDerScrip;
                case "BF": return UIConstants.BSEDerScrip;
                case "MX": return UIConstants.MCXCommScrip;
                case "NX": return UIConstants.NCDEXCommScrip;
                case "CD": return UIConstants.NSECurrencyScrip;
                case "RB": return UIConstants.BSECurrencyScrip;
            }
            return string.Empty;
        }
    }

    /// <summary>The upload limits of the bulk order composer.</summary>
    internal static class UploadLimitHelper
    {
        /// <summary>
        /// The most orders one send takes: the session's bulk order limit (the log-in's BulkOrderLimit option), or without
        /// one the default UserInfo.UpdateUserInfo gives it.
        /// </summary>
        internal static int SelectedOrderUploadLimit()
        {
            return UserInfo.dicUserOption.ContainsKey("BulkOrderLimit") ? UserInfo.BulkOrderLimit : 500000;
        }
    }
}
