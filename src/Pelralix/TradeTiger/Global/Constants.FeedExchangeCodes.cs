using System;
using System.Net.Http;
using System.Text;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Names Constants' own members read: the feed exchange codes, report and
    /// request texts (valued by their own name unless the name or a comment tells the text), the
    /// feed status of each exchange, and the helpers the market watch request is built with.
    /// </summary>
    public partial class Constants
    {
        public static string UserSettingsDirectory = "UserSettings";
        public static TradeStatus NSEFeedTradeStatus, BSEFeedTradeStatus, NSEFOFeedTradeStatus, BSEFOFeedTradeStatus, MCXFeedTradeStatus, NCDEXFeedTradeStatus, NSECurrFeedTradeStatus, MCXCurrFeedTradeStatus;
        public static event OnNCDEXGTDDatesChangedHandler OnNCDEXGTDDatesChanged;

        /// <summary>
        /// Close of the FT data feed in seconds of the day: 15:30, the close the code falls back to.
        /// </summary>
        public static int FTDataFeedMarketCloseTime(string exchange) { return 55800; }

        /// <summary>
        /// Exchange codes as the feed sends them.
        /// </summary>
        public static class Mode
        {
            public const string NSECash = "NSECash", BSECash = "BSECash", SchemeCoverCash = "SchemeCoverCash", NSEFO = "NSEFO", NSECUR = "NSECUR", MCXspot = "MCXspot", NCDEXSpot = "NCDEXSpot", NCOMM = "NCOMM";
        }

        /// <summary>
        /// Product codes: the segments the all-indices control keeps per edition, and the product
        /// types the net position report compares upper-cased.
        /// </summary>
        public static class Product
        {
            public const string NSE_CM = "NSE_CM", BSE_CM = "BSE_CM", Delivery = "DELIVERY", Margin = "MARGIN";
        }

        public static class IndosName
        {
            public static string NoExchn = "NoExchn";
        }

        public static class YearType
        {
            public static string FYYear = "FYYear", CYear = "CYear";
        }

        public static class TTTRouteConstants
        {
            public static string TTHyphen = "-";
        }

        public static class TTConfigSettings
        {
            public static RTConfigType RTConfigType;
        }

        /// <summary>
        /// The zone and position rows of the PE screens read this before they synchronise their
        /// text boxes with the text.
        /// </summary>
        public static class IndicatorZoneRow
        {
            public static bool TextBoxSynchroniWithTextProprty = true;
        }

        public static class DFTManipDefaultUrl
        {
            public static string Cdsl = "Cdsl", Prod = "Prod", Demo = "Demo";
        }

        /// <summary>
        /// Request texts; the separators are those the request id comment shows ("T|U1_638...").
        /// </summary>
        public static class Const
        {
            public static string Not_Ok = "Not_Ok", UserSeparator = "|", DateSeparater = "_", NCDEXGTD = "dd-MMM-yyyy", MediaTypeJson = "application/json", MWDefaultName = "MWDefaultName";
        }

        /// <summary>
        /// The program, the signed-in user and the web client requests go through.
        /// </summary>
        public static class DAL
        {
            private static readonly HttpClient client = new HttpClient();
            public static string AppPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
            public static string ExePath() { return System.Reflection.Assembly.GetEntryAssembly()?.Location ?? string.Empty; }
            public static string GetUserID() { return UserInfo.LoginID; }
            public static string GetUserType() { return UserInfo.UserType.ToString(); }
            public static HttpClient GetHttpClient() { return client; }
        }

        public static class ParserBase
        {
            public enum Format { Json }
            public static string Serialize(object value, Format format) { return JsonParser.ConvertToString(value); }
        }

        public static class HttpAPIs
        {
            /// <summary>
            /// The other DFT requests send an empty key, so this one does too.
            /// </summary>
            public static string GenerateApiKey() { return string.Empty; }

            /// <summary>
            /// Sends the body as mediaType and returns the response text; null when the server
            /// answers with an error status.
            /// </summary>
            public static string SendWebRequest(HttpClient client, string url, DFT.HttpMethod method, string mediaType, string body)
            {
                var request = new HttpRequestMessage(new System.Net.Http.HttpMethod(method.ToString()), url);
                if (body != null) request.Content = new StringContent(body, Encoding.UTF8, mediaType);
                using (HttpResponseMessage response = client.SendAsync(request).Result)
                    return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : null;
            }
        }

        /// <summary>
        /// The scrip masters of MarketData read by exchange and scrip code.
        /// </summary>
        public static class ScripList
        {
            public static object GetScripDetailByExchCodeAndInstType(string exchange, string scripCode) { return MarketData.FetchScrip(exchange, scripCode); }
        }
    }

    public enum RTConfigType { None, HybridEquity }

    /// <summary>
    /// Order type names the order screens list.
    /// </summary>
    public static class OrderTypes
    {
        public static string LIMIT = "LIMIT", MARKET = "MARKET", STOPMARKET = "STOPMARKET", STOPLIMIT = "STOPLIMIT", SpreadMarket = "SpreadMarket", SpreadLimit = "SpreadLimit", OPSQUAREOFF = "OPSQUAREOFF", OPCancelAllTriggerOrders = "OPCancelAllTriggerOrders", OPSQUAREOFF1 = "OPSQUAREOFF1";
    }

    public static class CashOrderTypes
    {
        public static string OPSQUAREONE = "OPSQUAREONE";
    }
}
