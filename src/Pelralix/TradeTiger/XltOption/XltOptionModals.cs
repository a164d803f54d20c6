/*
 * Enums give numeric codes for XLT option call statuses, performance summary items, core types,
 * actions and exchanges.
 */
namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no member.
    /// </summary>
    public enum CallStatuses
    {
        Pending_Ideas = 1,
        Open_Ideas = 2,
        Closed_for_Profit = 3,
        Closed_for_Loss = 4,
        Closed_for_No_entry = 5,
        Closed_for_Break_even = 6,
    }
    /// <summary>
    /// Counting from 0, Open_Ideas is 3 here but 2 in CallStatuses, so same-named members don't
    /// share numbers.
    /// </summary>
    public enum PerformanceSummary
    {
        No_of_Ideas = 0,
        Trigger_Ideas,
        Trigger_Rate,
        Open_Ideas,
        Pending_Ideas,
        Closed_for_Profit,
        Closed_for_Loss,
        Closed_for_Break_even,
        Closed_for_No_entry,
        ProfitableTrades_LossTrades
    }

    /// <summary>
    /// Detail status of an XLT option call that RiskAmount tests for. The value follows the six
    /// CallStatuses.
    /// </summary>
    public enum XltOptCallStatus
    {
        ClosedHandOver = 7
    }

    public enum XltOptCoreType
    {
        None,
        Strategy,
        Status,
        Outlook,
        Trend,
        Remarks,
        Exchange
    }

    public enum XltOptionAction
    {
        Add = 1,
        Update = 2,
        Delete = 3
    }

    public enum XltOptionExchange
    {
        NC = 1,
        BC = 2,
        NF = 3,
        BF = 4,
        MX = 5,
        NX = 6,
        /// <summary>
        /// RN and RM continue after NX as 7 and 8.
        /// </summary>
        RN,
        RM
    }
}
