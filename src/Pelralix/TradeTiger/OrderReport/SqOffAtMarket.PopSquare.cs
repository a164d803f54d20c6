namespace Pelralix.TradeTiger.OrderReport
{
    using System.Data;
    using Pelralix.TradeTiger.Global;

    public partial class SqOffAtMarket
    {
        /// <summary>The order row to square off (CashReportWindow.ProcessReportOption sets it); it is CurrRow.</summary>
        public DataRow RowData
        {
            get { return CurrRow; }
            set { CurrRow = value; }
        }

        /// <summary>The time SqOffAtMkt stamps on the order first.</summary>
        private static class DateTimeUtils
        {
            /// <summary>The exchange time the program keeps (Constants.ExchangeTime), as text.</summary>
            public static string GetCurrentDateTime()
            {
                return Constants.ExchangeTime.ToString();
            }
        }

        /// <summary>The order-type tests SqOffAtMkt makes on the reverse order.</summary>
        private static class OrderUtil
        {
            /// <summary>True for a product whose reverse order goes at market (currency margin: its price is set to 0).</summary>
            public static bool IsMarketProduct(ProductType productType)
            {
                return productType == ProductType.CurrencyMargin;
            }

            /// <summary>True when the row names an order type (any but AdvOrderType.Nothing).</summary>
            public static bool IsValidOrderType(AdvOrderType advOrderType, ProductType productType)
            {
                return advOrderType != AdvOrderType.Nothing;
            }
        }
    }

    /// <summary>The text SqOffAtMkt sets as RecommendedBy for a TradingView order.</summary>
    internal static class SqOffAtMarketExtensions
    {
        /// <summary>The TradingView name and the row's message type, joined by the separator.</summary>
        public static string ConvertEnrichMessageRecommChannel(this string messageType, string separator, string channel, string tradingView)
        {
            return tradingView + separator + messageType;
        }
    }
}
