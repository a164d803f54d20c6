namespace Pelralix.TradeTiger.Global.ResearchDataTypes
{
    /// <summary>
    /// The research screens' constants.
    /// </summary>
    public static class ResearchConstants
    {
        /// <summary>
        /// The status filter that takes every call, the "All" item the research lists show.
        /// </summary>
        public const string ALL = "All";

        /// <summary>
        /// The close-call bill's date format: the program's exchange date format.
        /// </summary>
        public static readonly string DATE_FORMAT = Constants.ECHANGE_DATE_FORMAT;

        public const string COMMA = ",";

        public static readonly string NEWLINE = System.Environment.NewLine;

        /// <summary>
        /// The trade types a close call's upper-cased trade type is compared with.
        /// </summary>
        public const string TRADE_TYPE_BUY = "BUY";

        public const string TRADE_TYPE_SELL = "SELL";

        /// <summary>
        /// A price with four decimals, the form the program's other four-decimal prices take.
        /// </summary>
        public const string MMTFourstring = "{0:0.0000}";

        // Each value below holds its own name (the research feed's call types, product codes, segments
        // and exchange; the captions, menu headers and column headers the screens show; the order
        // entry's defaults).
        public const string FirstCaptionA = "FirstCaptionA";
        public const string SecondCaptionA = "SecondCaptionA";
        public const string FirstCaptionB = "FirstCaptionB";
        public const string SecondCaptionB = "SecondCaptionB";
        public const string CommodityValidity = "CommodityValidity";
        public const string DefaultOrderMode = "DefaultOrderMode";
        public const string AdjustmentExchange = "AdjustmentExchange";
        public const string VALUE_TERMINAL_LOCKED = "VALUE_TERMINAL_LOCKED";
        public const string RESEARCH_CLOSECALL_QUERY_APP = "RESEARCH_CLOSECALL_QUERY_APP";
        public const string INDUCTIONCALL = "INDUCTIONCALL";
        public const string REPORT4RDPARTY = "REPORT4RDPARTY";
        public const string MORNINGCALL = "MORNINGCALL";
        public const string CURRCROSSCURRENCY = "CURRCROSSCURRENCY";
        public const string CURROPTIONSTRATEGY = "CURROPTIONSTRATEGY";
        public const string INTRACALLS = "INTRACALLS";
        public const string BTSTCALLS = "BTSTCALLS";
        public const string COMMDTC = "COMMDTC";
        public const string MOMENTUMCALLS = "MOMENTUMCALLS";
        public const string POSTNLCALLS = "POSTNLCALLS";
        public const string DELIVERYCALL = "DELIVERYCALL";
        public const string DERIVATIVECALL = "DERIVATIVECALL";
        public const string MIDCALLS = "MIDCALLS";
        public const string SMARTTRADE = "SMARTTRADE";
        public const string SMARTTRADE250 = "SMARTTRADE250";
        public const string SMARTTRADE500 = "SMARTTRADE500";
        public const string SMARTTRADEMEGA = "SMARTTRADEMEGA";
        public const string DERIVIDEALINEAR = "DERIVIDEALINEAR";
        public const string CURRPOSNLCALLS = "CURRPOSNLCALLS";
        public const string CURRDIRECTIONALCALL = "CURRDIRECTIONALCALL";
        public const string CURRSPLRESEARCHCALL = "CURRSPLRESEARCHCALL";
        public const string CURROPTIONS = "CURROPTIONS";
        public const string PREMIUMTECHTV = "PREMIUMTECHTV";
        public const string PRODUCTCODE1 = "PRODUCTCODE1";
        public const string PRODUCTCODE2 = "PRODUCTCODE2";
        public const string PRODUCTCODE3 = "PRODUCTCODE3";
        public const string PRODUCTCODE4 = "PRODUCTCODE4";
        public const string PRODUCTCODE5 = "PRODUCTCODE5";
        public const string PRODUCTCODE6 = "PRODUCTCODE6";
        public const string PRODUCTCODE7 = "PRODUCTCODE7";
        public const string PRODUCTCODE8 = "PRODUCTCODE8";
        public const string PRODUCTCODE9 = "PRODUCTCODE9";
        public const string PRODUCTCODE10 = "PRODUCTCODE10";
        public const string PRODUCTCODE11 = "PRODUCTCODE11";
        public const string PRODUCTEXCHANGE = "PRODUCTEXCHANGE";
        public const string PRODUCTNAME1 = "PRODUCTNAME1";
        public const string PRODUCTNAME2 = "PRODUCTNAME2";
        public const string PRODUCTNAME3 = "PRODUCTNAME3";
        public const string PRODUCTNAME4 = "PRODUCTNAME4";
        public const string PRODUCTNAME5 = "PRODUCTNAME5";
        public const string PRODUCTNAME6 = "PRODUCTNAME6";
        public const string PRODUCTNAME7 = "PRODUCTNAME7";
        public const string PRODUCTNAME8 = "PRODUCTNAME8";
        public const string PRODUCTNAME9 = "PRODUCTNAME9";
        public const string PRODUCTNAME10 = "PRODUCTNAME10";
        public const string EQUITYSEGMENT1 = "EQUITYSEGMENT1";
        public const string EQUITYSEGMENT2 = "EQUITYSEGMENT2";
        public const string EQUITYSEGMENT3 = "EQUITYSEGMENT3";
        public const string EQUITYSEGMENT4 = "EQUITYSEGMENT4";
        public const string MENU_UPDATE_CALL = "MENU_UPDATE_CALL";
        public const string MENU_ACT_ON_CALL = "MENU_ACT_ON_CALL";
        public const string MENU_SEL_ACT_ON_CALL = "MENU_SEL_ACT_ON_CALL";
        public const string EXPIRY = "EXPIRY";
        public const string STRIKE_PRICE = "STRIKE_PRICE";
        public const string OPTION_TYPE = "OPTION_TYPE";
        public const string DIRECTION = "DIRECTION";
        public const string RESEARCHCLIENTTYPE_EXCEL = "RESEARCHCLIENTTYPE_EXCEL";
        public const string TT_SCORE_EXCEL = "TT_SCORE_EXCEL";
        public const string SYMBOL = "SYMBOL";
        public const string OPTION_INPUT = "OPTION_INPUT";
    }
}
