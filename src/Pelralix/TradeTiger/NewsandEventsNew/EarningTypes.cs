/*
 * Earnings filter categories numbered 0 to 5, most named after enums here.
 */
namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public enum EarningTypes
    {
        EarningInterval=0,
        EarningAnnounce,
        EarningConsAndStandalone,
        EarningQuater,
        EarningResult,
        EarningScrips
    }
}
