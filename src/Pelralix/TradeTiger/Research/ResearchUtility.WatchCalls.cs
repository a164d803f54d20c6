namespace Pelralix.TradeTiger.Research
{
    public static partial class ResearchUtility
    {
        public const string ResIntraday = "Intraday";
        public const string ResBTST = "CTFT";
        public const string ResMomentum = "Momentum";
        public const string ResPositional = "Smart Chart";
        public const string ResNiftyDerivatives = "Options";
        public const string ResNiftyDerivativeStrategy = "Derivative Idea Strategy";
        public const string ResNiftyPairTrading = "Pair Trading";
        public const string ResInterCommSpread = "Inter Commodity Spread";
        public const string ResMID = "MID";
        /// <summary>
        /// Mutable static shared by every user of this class.
        /// </summary>
        public static string selectedExchange = string.Empty;
        public const string ResHotChocolates = "Hot Chocolate";
        public const string ResSmartTradesIdeas = "MID Delivery";
        public const string ResSmartTrade250 = "Smart Chart 250";
        public const string ResSmartTrade500 = "Smart Chart 500";
        public const string ResSmartTradeMega = "Smart Chart Mega";
        public const string ResStockIdeas = "Stock Ideas";
        public const string ResDeliverySeries = "Delivery Series";
        public const string ResDTC = "Directional Trading Call";
        public const string ResDerivativeIdea = "Derivative Idea";
        public const string ResAlphaDelivery = "Positional 15 Days";
        public const string ResPremiumTechnicalView = "Positional Weekly";

        /// <summary>
        /// Category names kept beside the product names; none of the mappings here use them.
        /// </summary>
        public const string NewIdeas = "New Ideas";
        public const string EverGreen = "Ever Green";
        public const string AppleGreen = "Apple Green";
        public const string UglyDuckling = "Ugly Duckling";
        public const string EmergingStar = "Emerging Star";
        public const string VulturesPick = "Vulture's Pick";
        public const string CannonBall = "Cannon Ball";
        public const string AllStockIdea = "All Stock Idea";
        public const string BookedCalls = "Booked Calls";

        #region "Product Type"

        /// <summary>
        /// Codes as the server sends them. Each must stay unique because they are dictionary keys.
        /// </summary>
        public const string ResIntradayCode = "15002";
        public const string ResBTSTCode = "15001";
        public const string ResMomentumCode = "15003";
        public const string ResPositionalCode = "15004";
        public const string ResNiftyDerivativesCode = "15005";
        public const string ResNiftyDerivativeStrategyCode = "15006";
        public const string ResNiftyPairTradingCode = "15007";
        public const string ResInterCommSpreadCode = "15008";
        public const string ResHotChocolatesCode = "10003";
        public const string ResSmartTradesIdeasCode = "10007";
        public const string ResSmartTrade250Code = "10004";
        public const string ResSmartTrade500Code = "10005";
        public const string ResSmartTradeMegaCode = "10006";
        public const string ResStockIdeasCode = "10008";
        public const string ResDeliverySeriesCode = "10001";
        public const string ResMIDCode = "15009";
        public const string ResDTCCode = "15010";
        public const string ResDerIdeaCode = "15011";
        public const string ResAlphaDeliveryCode = "15012";
        public const string ResCurrPositionalCode = "15013";
        public const string ResDirectionalCode = "15014";
        public const string ResSpecialResearchCode = "15015";
        public const string ResCrossCurrencyCode = "15016";
        public const string ResOptionsCode = "15017";
        public const string ResOptionsStrategyCode = "15018";
        public const string ResPremiumTechnicalViewCode = "15019";

        public const string ResCurrPositional = "Positional";
        public const string ResDirectional = "Directional";
        public const string ResSpecialResearch = "Special Research Based";
        public const string ResCrossCurrency = "Cross Currency";
        public const string ResOptions = "Currency Options";
        public const string ResOptionsStrategy = "Options Strategy";

        #endregion "Product Type"

        /// <summary>
        /// Product types whose calls offer a watch option. The switch is ordinal and
        /// case-sensitive, and unknown names give false.
        /// </summary>
        public static bool IsCallWatchCall(string productType)
        {
            bool isShowWatch = false;

            switch (productType)
            {
                case ResBTST:
                case ResMID:
                case ResMomentum:
                case ResPositional:
                case ResHotChocolates:
                case ResSmartTradesIdeas:
                case ResSmartTrade250:
                case ResSmartTrade500:
                case ResSmartTradeMega:
                case ResDeliverySeries:
                case ResNiftyDerivatives:
                case ResNiftyDerivativeStrategy:
                case ResAlphaDelivery:
                case ResPremiumTechnicalView:
                    isShowWatch = true;
                    break;

                default:
                    isShowWatch = false;
                    break;
            }

            return isShowWatch;
        }

        /// <summary>
        /// Product types shown in the today-watch view; the same exact-match rule applies.
        /// </summary>
        public static bool IsTodayWatchCall(string productType)
        {
            bool isShowWatch = false;

            switch (productType)
            {
                case ResIntraday:
                case ResBTST:
                case ResMomentum:
                case ResPositional:
                case ResSmartTradesIdeas:
                case ResSmartTrade250:
                case ResSmartTrade500:
                case ResSmartTradeMega:
                case ResMID:
                case ResNiftyDerivatives:
                case ResDTC:
                case ResDerivativeIdea:
                case ResAlphaDelivery:
                case ResCurrPositional:
                case ResDirectional:
                case ResSpecialResearch:
                case ResCrossCurrency:
                case ResPremiumTechnicalView:
                    isShowWatch = true;
                    break;

                default:
                    isShowWatch = false;
                    break;
            }

            return isShowWatch;
        }

        /// <summary>
        /// Commodity-view product types; Inter Commodity Spread is included here though it is
        /// hidden in the product list.
        /// </summary>
        public static bool IsCommWatchCall(string productType)
        {
            bool isShowWatch = false;

            switch (productType)
            {
                case ResIntraday:
                case ResMomentum:
                case ResDTC:
                case ResPositional:
                case ResInterCommSpread:
                    isShowWatch = true;
                    break;

                default:
                    isShowWatch = false;
                    break;
            }

            return isShowWatch;
        }

        /// <summary>
        /// Multi-leg strategy product types.
        /// </summary>
        public static bool IsStrategyWatchCall(string productType)
        {
            bool isShowWatch = false;

            switch (productType)
            {
                case ResNiftyDerivativeStrategy:
                case ResNiftyPairTrading:
                case ResDerivativeIdea:
                    isShowWatch = true;
                    break;

                default:
                    isShowWatch = false;
                    break;
            }

            return isShowWatch;
        }

        /// <summary>
        /// Currency fundamental product types, including the two hidden options types.
        /// </summary>
        public static bool IsCurrFundamentalWatchCall(string productType)
        {
            bool isShowWatch = false;

            switch (productType)
            {
                case ResCurrPositional:
                case ResDirectional:
                case ResSpecialResearch:
                case ResOptions:
                case ResCrossCurrency:
                case ResOptionsStrategy:
                    isShowWatch = true;
                    break;

                default:
                    isShowWatch = false;
                    break;
            }

            return isShowWatch;
        }

        /// <summary>
        /// Currency technical product types, reused from the equity names.
        /// </summary>
        public static bool IsCurrTechnicalWatchCall(string productType)
        {
            bool isShowWatch = false;

            switch (productType)
            {
                case ResIntraday:
                case ResMomentum:
                case ResPositional:
                    isShowWatch = true;
                    break;

                default:
                    isShowWatch = false;
                    break;
            }

            return isShowWatch;
        }

        /// <summary>
        /// Returns the strings "Basic" or "Advanced", not a bool. Any name not listed, including
        /// null, is "Advanced".
        /// </summary>
        public static string IsBasicResearchCall(string productType)
        {
            string result = "Advanced";
            switch (productType)
            {
                case ResIntraday:
                case ResBTST:
                case ResMomentum:
                case ResPositional:
                case ResHotChocolates:
                case ResSmartTradesIdeas:
                case ResSmartTrade250:
                case ResSmartTrade500:
                case ResSmartTradeMega:
                case ResStockIdeas:
                case ResNiftyDerivatives:
                case ResMID:
                case ResDTC:
                case ResDerivativeIdea:
                case ResAlphaDelivery:
                case ResCurrPositional:
                case ResDirectional:
                case ResSpecialResearch:
                case ResCrossCurrency:
                case ResPremiumTechnicalView:
                    {
                        result = "Advanced";
                        break;
                    }
                case ResDeliverySeries:
                case ResNiftyPairTrading:
                case ResInterCommSpread:
                case ResNiftyDerivativeStrategy:
                case ResOptions:
                case ResOptionsStrategy:
                    {
                        result = "Basic";
                        break;
                    }
                default:
                    {
                        result = "Advanced";
                        break;
                    }
            }
            return result;
        }


        #region ResecarchCallStatus

        /// <summary>
        /// Status texts are parsed into these names ignoring case, so the names themselves form the
        /// contract with the server data and must not be renamed.
        /// </summary>
        public enum CloseCallStatus : int
        {
            T1,
            TA,
            SL1,
            SL,
            EX,
            OP,
            BP,
            BL,
            PP,
            HD,
            PE,
            ES
        }

        #endregion ResecarchCallStatus
    }
}
