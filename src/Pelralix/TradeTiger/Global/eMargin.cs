/*
 * Consecutive values 0 to 23 name margin fields, from GroupID at 0 to NetAvailable at 23;
 * inserting a member mid-list shifts every later value by one.
 */
namespace Pelralix.TradeTiger.Global
{
    public enum eMargin
    {
        GroupID = 0,
        ExchangeCode = 1,
        PelralixScripCode = 2,
        TradingAllowed = 3,
        MarginTradingAllowed = 4,
        MplusTradingAllowed = 5,
        SSAllowed = 6,
        BuyAllowed = 7,
        BuyMarginPercent = 8,
        SSMarginPercent = 9,
        MAcMarginPercent = 10,
        MarketPadPercent = 11,
        SRHaircutPercent = 12,
        DPHaircutPercent = 13,
        SkBuyVarMargin = 14,
        SkSSVarMargin = 15,
        RiskMarginPercent = 16,
        SRAllowed = 17,
        EMFTradingAllowed = 18,
        EMFBuyMarginPercent = 19,
        DPEMFHaircutPercent = 20,
        MarketMPPadPercent = 21,
        MinMPRiskPercent = 22,
        NetAvailable = 23
    }
}
