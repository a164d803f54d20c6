using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Research
{
    public static partial class ResearchUtility
    {
        public class RecommendationTypes
        {
            public const string Buy = "BUY";
            public const string Sell = "SELL";
            public const string Hold = "HOLD";
            public const string Reduce = "REDUCE";

            public RecommendationTypes()
            {
            }

            /// <summary>
            /// Compares trimmed and ignoring case. Anything other than BUY or SELL maps to None. A
            /// null input throws.
            /// </summary>
            public static Constants.OrderTradeType GetOrderTypeForRecom(string recommendationType)
            {
                if (recommendationType.ToUpper().Trim() == RecommendationTypes.Buy.ToUpper().Trim())
                {
                    return Constants.OrderTradeType.BUY;
                }
                else if (recommendationType.ToUpper().Trim() == RecommendationTypes.Sell.ToUpper().Trim())
                {
                    return Constants.OrderTradeType.SELL;
                }

                return Constants.OrderTradeType.None;
            }

            /// <summary>
            /// Unlike GetOrderTypeForRecom, any side other than SELL, including HOLD or REDUCE,
            /// becomes BUY.
            /// </summary>
            public static BuySellType GetOrderTypeForRecomNew(string recommendationType)
            {

                if (recommendationType.ToUpper().Trim() == RecommendationTypes.Buy.ToUpper().Trim())
                {
                    return BuySellType.BUY;
                }
                else if (recommendationType.ToUpper().Trim() == RecommendationTypes.Sell.ToUpper().Trim())
                {
                    return BuySellType.SELL;
                }

                return BuySellType.BUY;
            }
        }
    }
}
