/*
 * Declares the TradeHunter enums for core type, strategy, trigger type, call status, performance
 * summary, DATR scan fields and caveat direction. Members without explicit values number from 0 in
 * declaration order.
 */
using System.ComponentModel;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger.TradeHunter
{
    public enum TradeHunterCoreType
    {
        None = 0,
        Zone = 1,
        Status = 2,
        Exchange = 3,
        Trend = 4      
    }

    public enum eStrategyType
    {
        [Description("TradeHunter Scanner")]
        LevelHunter = 1,
        [Description("Reversal Scanner")]
        Caveat = 2,
        [Description("Range-Radar")]
        DATR = 3
    }

    public enum TriggerType { Open, High, Low }
     
	
	/// <summary>
	/// Values start at 1, so default(CallStatuses) is 0 and names no member. Inside this namespace,
	/// CallStatuses means this enum, not the Ignite one imported above.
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
    /// These members share names with CallStatuses but not values: Open_Ideas is 3 here and 2
    /// there, so convert between the two by name.
    /// </summary>
    public enum PerformanceSummary { No_of_Ideas, Trigger_Ideas, Trigger_Rate, Open_Ideas, Pending_Ideas, Closed_for_Profit, Closed_for_Loss, Closed_for_Break_even, Closed_for_No_entry, ProfitableTrades_LossTrades, Reward_Risk }

    public enum eTHDatrScan
    {
        ExchangeId,
        AssetId,
        TradeId,
        ScripCode,
        DATRValue,
        LowPrice,
        HighPrice,
        DatrPercentage,
        TriggerType,
        UpdateDateTime        
    }    

   
    /// <summary>
    /// The descriptions read SHORT for Caveat (2) and LONG for ReverseCaveat (1), so ToString and
    /// the attribute give different text.
    /// </summary>
    public enum CeveatType
    {
        [Description("SHORT")]
        Caveat = 2,
        [Description("LONG")]
        ReverseCaveat = 1
    }
}
