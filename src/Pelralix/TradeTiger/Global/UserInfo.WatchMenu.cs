namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The checks the market watch's context menu makes when it opens (MainWindow.cmMarketWatch_IsVisibleChanged), read
    /// from the user's state that the login sets: the exchange segments held, the advance order and bracket order flags
    /// (Segregation), the product settings and the user's options, as the scanner's menu reads them
    /// (RohitScanner.CMSubDisableRownColum). The segment codes are those of the watch's rows: 1 BSE and 10 NSE equity,
    /// 3 futures, 6 MCX, 7 currency, 9 NCDEX.
    /// </summary>
    public static partial class UserInfo
    {
        public static bool IsBSEExchangeAvailable() { return CntExchangeSegment(1) > 0; }

        public static bool IsNSEExchangeAvailable() { return CntExchangeSegment(10) > 0; }

        public static bool IsFNOExchangeAvailable() { return CntExchangeSegment(3) > 0; }

        public static bool IsMCXExchangeAvailable() { return CntExchangeSegment(6) > 0; }

        public static bool IsCDXExchangeAvailable() { return CntExchangeSegment(7) > 0; }

        public static bool IsNCDExchangeAvailable() { return CntExchangeSegment(9) > 0; }

        /// <summary>Whether the user's advance orders are allowed at all (IsAdvanceOrderAllowed).</summary>
        public static bool IsClientControlAllAdvanceOrder() { return IsAdvanceOrderAllowed; }

        /// <summary>BSE equity advance orders: the BSE advance order flag, whatever the login's role.</summary>
        public static bool IsBSEAdvanceOrderPermittedForMaster() { return Segregation.IsAdvanceOrder_BSEEnabled; }

        public static bool IsBSEAdvanceOrderPermittedForBranch() { return Segregation.IsAdvanceOrder_BSEEnabled; }

        public static bool IsBSEAdvanceOrderPermittedForSubBroker() { return Segregation.IsAdvanceOrder_BSEEnabled; }

        /// <summary>NSE equity advance orders: no flag is kept for NSE alone, so the user's advance order flag.</summary>
        public static bool IsNSEAdvanceOrderPermittedForMaster() { return IsAdvanceOrderEnabled; }

        public static bool IsNSEAdvanceOrderPermittedForBranch() { return IsAdvanceOrderEnabled; }

        public static bool IsNSEAdvanceOrderPermittedForSubBroker() { return IsAdvanceOrderEnabled; }

        /// <summary>The advance orders of the option and BSE derivative rows: the user's advance order flag.</summary>
        public static bool IsBuyMarketAdvanceOrderPermitted() { return IsAdvanceOrderEnabled; }

        /// <summary>Buy Max and Sell Max on a futures row: the NSE product setting's big trade, as the scanner offers them.</summary>
        public static bool IsMaxOrderPermittedInABarrelExch(string segment) { return NSESetting.Instance.IsBigTradeApplicable; }

        /// <summary>Whether the login gave the user the option (its key in dicUserOption); the exchange is not read.</summary>
        public static bool IsUserOptionPermitted(string option, string exchangeCode) { return dicUserOption.ContainsKey(option); }

        /// <summary>MCX bracket orders of a branch login: the bracket order flags of MCX for a dealer.</summary>
        public static bool IsBracketOrderPermitted() { return Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_MCX_DealerEnabled; }

        /// <summary>MCX bracket orders of a relationship manager, who trades for clients: the flags for a client.</summary>
        public static bool IsBracketOrderPermittedForRM() { return Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_MCX_ClientEnabled; }

        public static bool IsBracketOrderPermittedForSB() { return Segregation.IsBracketOrderEnabled && Segregation.IsBracketOrder_MCX_SubBrokerEnabled; }
    }
}
