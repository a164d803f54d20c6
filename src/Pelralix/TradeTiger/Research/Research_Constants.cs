namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The product type of each research call holder: the name ResearchMaster's subscription
    /// lookup gives the product (or, where one product type covers the equity, commodity and
    /// currency lists, the name of the list's window), so each holder's saved data stands apart.
    /// </summary>
    public static class Research_Constants
    {
        public const string INTRADAY = "IntradayControl";
        public const string INTRADAY_COMM = "IntradayCommControl";
        public const string CURR_INTRADAY = "CurrencyIntraday";
        public const string BTST = "DeliveryBTST";
        public const string MID = "DeliveryMonthlyCloser";
        public const string MOMENTUM = "MomentumControl";
        public const string MOMENTUM_COMM = "MomentumCommControl";
        public const string CURR_MOMENTUM = "CurrencyMomentum";
        public const string POSITIONAL = "PositionalControl";
        public const string POSITIONAL_COMM = "PositionalCommControl";
        public const string CURR_SMARTCHART = "CurrencyPositional";
        public const string COMMDTC = "CommDTC";
        public const string ALPHA_DELIVERY = "AlphaDelivery";
        public const string HOT_CHOCO = "HotChocolates";
        public const string STI = "SmartTradeIdeas";
        public const string STI250 = "SmartTrade250";
        public const string STI500 = "SmartTrade500";
        public const string STIMEGA = "SmartTradeMega";
        public const string STOCKIDEA = "StocksAndIdeas";
        public const string DELIVERY_SERIES = "PositionalCalls";
        public const string NIFTYDERIV = "FAndO";
        public const string NIFTY_DERIVE_STRATEGY = "NiftyDerivStrategy";
        public const string COMMSPREAD = "InterCommSpread";
        public const string PAIRTRADING = "NiftyPairTrading";
        public const string DRIVEIDEA = "DerivativeIdea";
        public const string CURR_POSITIONAL = "CurrPositional";
        public const string DIRECTIONAL = "Directional";
        public const string SPECIAL = "SpecialResearch";
        public const string CROSSCURRENCY = "CrossCurrency";
        public const string OPTIONS = "Options";
        public const string OPTION_STRATEGY = "OptionStrategy";
        public const string PREMIUM_TECH_VIEW = "PremiumTechnicalView";
    }
}
