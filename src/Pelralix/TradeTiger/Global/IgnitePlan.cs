/*
 * Ignite plan choices, each with Description text for display.
 */
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Every value is written out from 0 to 4, so reordering the members keeps their numbers, and
    /// ControlledTrade (0) is the default.
    /// </summary>
    public enum IgnitePlan
    {
        [System.ComponentModel.Description("Controlled Trade")]
        ControlledTrade = 0,
        [System.ComponentModel.Description("Hourly Income")]
        HourlyIncome=1,
        [System.ComponentModel.Description("Daily Income")]
        DailyIncome=2,
        [System.ComponentModel.Description("Weekly Income")]
        WeeklyIncome=3,
        [System.ComponentModel.Description("Monthly Income")]
        MonthlyIncome=4
    }
}
