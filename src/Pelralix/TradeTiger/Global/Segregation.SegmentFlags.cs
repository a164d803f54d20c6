using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Segment flags the parts read from Segregation; off until the log-in sets them.
    /// </summary>
    public partial class Segregation
    {
        public static bool IsAdvanceOrder_MCXEnabled = false;
        public static bool IsAdvanceOrder_BSEEnabled = false;
        public static bool IsAdvanceOrder_NCDEXEnabled = false;
        public static bool IsAdvanceOrder_CurrencyEnabled = false;
        public static bool IsBBTEnabled = false;
        public static bool IsBracketOrderEnabled = false;
        public static bool IsBracketOrder_BSEFO_ClientEnabled = false;
        public static bool IsBracketOrder_BSEFO_DealerEnabled = false;
        public static bool IsBracketOrder_BSEFO_SubBrokerEnabled = false;
        public static bool IsBracketOrder_MCX_ClientEnabled = false;
        public static bool IsBracketOrder_MCX_DealerEnabled = false;
        public static bool IsBracketOrder_MCX_SubBrokerEnabled = false;
        public static bool IsBracketOrder_NSEFO_ClientEnabled = false;
        public static bool IsBracketOrder_NSEFO_DealerEnabled = false;
        public static bool IsBracketOrder_NSEFO_SubBrokerEnabled = false;
        public static bool IsEMFEnabled = false;
        public static bool IsExtendedColumnEnabled = false;
        public static bool IsMarketDepthEnabled = false;
        public static bool IsScrollerEnabled = false;
    }
}
