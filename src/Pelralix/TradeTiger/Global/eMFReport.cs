/*
 * Report kinds numbered 0 to 5, eOrderRep being default zero.
 */
namespace Pelralix.TradeTiger.Global
{
    public enum eMFReport
    {
        eOrderRep = 0,
        ePortfolio = 1,
        eSipRep = 2,
        ePosition = 3,
        eCashRep = 4,
        eProfileRep = 5
    }
}
