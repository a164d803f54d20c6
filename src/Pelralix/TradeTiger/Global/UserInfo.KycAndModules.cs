using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members UserInfo's own code reads: the trade-blocking times of the user's
    /// options, the saved module lists, the full-access flag, the file zipper and the helpers of the
    /// KYC and dormancy requests.
    /// </summary>
    public static partial class UserInfo
    {
        public static bool IsValidFullAccess;
        public static string GetCrucialControlsList = string.Empty;
        public static string GetSortOrderList = string.Empty;
        private static readonly CXceed ObjMangedImplEncription = new CXceed();

        public static CallGenerationRights GetCallGenerationRights(string data) { return new CallGenerationRights(data); }

        public static AdminUserInfo GetS2KCustDetail(string s2kId) { return GetCustomerDetailsS2kid(s2kId); }

        /// <summary>
        /// The bytes of the text a request carries to the server of the url.
        /// </summary>
        public static byte[] ApplyDynamicAntiDump(string url, string text) { return Encoding.UTF8.GetBytes(text ?? string.Empty); }

        private static string HexEncode(byte[] data) { return data == null ? string.Empty : string.Concat(data.Select(b => b.ToString("X2"))); }

        /// <summary>
        /// Start of each blocking window (as the option text) and its time of day in seconds.
        /// </summary>
        public static class BlockAllReverseOrder
        {
            public static string CashBlockedOrderTime, ClosedCashTradeBlcking, ClosedCommodityTradeBlcking, ClosedEquityTradeBlcking, ClosedCurrencyTradeBlcking, ClosedFNOTradeBlcking, ClosedBigTradeBlcking;
            public static int CashBlockedOrderSecondCount, CashClosedBlcokSecondCount, MCXClosedBlcokSecondCount, EquClosedBlcokSecondCount, CurrClosedBlcokSecondCount, FNOClosedBlcokSecondCount, BigTradeClosedBlcokSecondCount;
        }

        public static class SearchModule
        {
            public static bool TrinityInvestSearch;
        }

        private static class DataExtractor
        {
            /// <summary>
            /// The field of the 713 message that carries the user's details and options.
            /// </summary>
            public static string GetIndividualUserInfoFrom713(string accessIndicator, string[] data)
            {
                return data.FirstOrDefault(d => d != null && d.Contains(Constants.UserInfoSplitter[0])) ?? string.Join("|", data);
            }
        }
    }
}
