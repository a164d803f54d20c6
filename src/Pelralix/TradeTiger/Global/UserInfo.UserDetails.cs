using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The user's details and flags the parts read from UserInfo; empty or off until the log-in sets them.
    /// </summary>
    public static partial class UserInfo
    {
        public static string AccountID = string.Empty;
        public static string ActCode = string.Empty;
        public static string AdminId = string.Empty;
        public static bool BidAskPanel = false;
        public static string BranchCode = string.Empty;
        public static string BranchName = string.Empty;
        public static string ClientCode = string.Empty;
        public static string ClientCustClientGroup = string.Empty;
        public static string ClientCustId = string.Empty;
        public static string ClientCustName = string.Empty;
        public static string DealerId = string.Empty;
        public static bool Disable_Plugin_For_Guest = false;
        public static string Email = string.Empty;
        public static string Emailid = string.Empty;
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus1 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus2 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus3 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus4 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus5 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus6 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus7 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus ExchangeStatus8 = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static string GtodCustomerID = string.Empty;
        public static string GtodCustomerName = string.Empty;
        public static string GtodDPClientID = string.Empty;
        public static string GtodS2KID = string.Empty;
        public static bool HasCstUserConfig = false;
        public static bool IsAdmin = false;
        public static bool IsAdvanceOrderAllowed = false;
        public static bool IsAdvanceOrderEnabled = false;
        public static bool IsAlgoUser = false;
        public static bool IsBSEMaxTradeEnabled = false;
        public static bool IsBasicModuleIncluded = false;
        public static bool IsChartUpdatable = false;
        public static bool IsChartUpdatableOneTimeSent = false;
        public static bool IsFnOAdvanceOrderMCX = false;
        public static bool IsFnOAdvanceOrderNSE = false;
        public static bool IsFranFnOAdvanceOrderMCX = false;
        public static bool IsFranFnOAdvanceOrderNSE = false;
        public static bool IsFullAccess = false;
        public static bool IsGTDAllowedBSE = false;
        public static bool IsGTDAllowedBSECurr = false;
        public static bool IsGTDAllowedBSEFNO = false;
        public static bool IsGTDAllowedMCX = false;
        public static bool IsGTDAllowedNCDEX = false;
        public static bool IsGTDAllowedNSE = false;
        public static bool IsGTDAllowedNSECurr = false;
        public static bool IsGTDAllowedNSEFNO = false;
        public static bool IsHistoricalChartEnabled = false;
        public static bool IsIgniteLive = false;
        public static bool IsIncentiveUser = false;
        public static bool IsIntradayChartEnabled = false;
        public static bool IsMCXMaxTradeEnabled = false;
        public static bool IsMCXSXMaxTradeEnabled = false;
        public static bool IsMTAGBracketEnabled = false;
        public static bool IsMTBracketEnabled = false;
        public static bool IsMTWAGBracketEnabled = false;
        public static bool IsMultipleClient = false;
        public static bool IsNCDEXMaxTradeEnabled = false;
        public static bool IsNCDEXOptMaxTradeEnabled = false;
        public static bool IsNSEEQMaxTradeEnabled = false;
        public static bool IsNSEMaxTradeEnabled = false;
        public static bool IsNSXMaxTradeEnabled = false;
        public static bool IsNewOptionChainLayout = false;
        public static bool IsPMSCustomer = false;
        public static bool IsPartFnOAdvanceOrderMCX = false;
        public static bool IsPartFnOAdvanceOrderNSE = false;
        public static bool IsPremiumUser = false;
        public static bool IsShowAdminStatusWindow = false;
        public static bool IsTipsResearchSubscribed = false;
        public static bool IsUserBroker = false;
        public static string LoginId = string.Empty;
        public static string MobileNo = string.Empty;
        public static string S2KID = string.Empty;
        public static string SelectedClientId = string.Empty;
        public static bool ShowChart = false;
        public static string SubBrokerAccountID = string.Empty;
        public static string SubBrokerID = string.Empty;
        public static string SubBrokerLoginID = string.Empty;
        public static string SymbolNameEx1 = string.Empty;
        public static string SymbolNameEx10 = string.Empty;
        public static string SymbolNameEx2 = string.Empty;
        public static string SymbolNameEx3 = string.Empty;
        public static string SymbolNameEx4 = string.Empty;
        public static string SymbolNameEx5 = string.Empty;
        public static string SymbolNameEx6 = string.Empty;
        public static string SymbolNameEx7 = string.Empty;
        public static string SymbolNameEx8 = string.Empty;
        public static string SymbolNameEx9 = string.Empty;
        public static class AdminLogiDetails
        {
            public static bool IsAdvanceOrderEnabled = false;
        }
        public static class AdvancedOrder
        {
            public static bool IsAdvanceOrderEnabled = false;
        }
        public static class CstUserConfig
        {
            public static bool IsAdvanceOrderEnabled = false;
        }
        public static class LoginDetails
        {
            public static string LoginMode = string.Empty;
        }
        public static class MarketSegmentStatus
        {
            public static Pelralix.TradeTiger.Global.Constants.TradeStatus AlertCommodity = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
            public static Pelralix.TradeTiger.Global.Constants.TradeStatus Cash = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
            public static Pelralix.TradeTiger.Global.Constants.TradeStatus Comm = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
            public static Pelralix.TradeTiger.Global.Constants.TradeStatus CshComq = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
            public static Pelralix.TradeTiger.Global.Constants.TradeStatus Fno = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
            public static Pelralix.TradeTiger.Global.Constants.TradeStatus FnoAtv = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        }
        public static class SettingsPB
        {
            public static bool DynamicRep = false;
            public static bool IsAdvanceOrderEnabled = false;
            public static bool IsDynCashRptEnablePB = false;
            public static bool ShowSeparateReportsWnd = false;
        }
        public static class TradePreferance
        {
            public static double InactiveMinites = 0;
            public static bool IsAdvanceOrderEnabled = false;
        }
    }
}
