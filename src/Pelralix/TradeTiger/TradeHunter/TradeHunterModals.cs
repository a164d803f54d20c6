/*
 * Four enums list, in fixed order, the named items of trade hunter zones, strategy call details,
 * call performance and calls. No member sets a value, so each number is its zero-based position,
 * and inserting or reordering a member renumbers every later one.
 */
namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// ZoneId is 0 and ZonePattern is 15. ExchangeId, AssetId and TradeId are 2, 3 and 4 here, as
    /// in the other three enums.
    /// </summary>
    public enum eTradeHunterZoneDetail
    {
        ZoneId,
        ZoneType,
        ExchangeId,
        AssetId,
        TradeId,
        ScripCode,
        ScripName,
        ZoneStartPrice,
        ZoneEndPrice,
        ZoneStartDate,
        ZoneEndDate,
        InitDateTime,
        UpdateDateTime,
        IsActive,
        IsShowInLevelWatch,
        ZonePattern
    }

    public enum eTradeHunterStrategyCallDetail
    {
        ScannerId,
        StrategyId,
        ExchangeId,
        AssetId,
        TradeId,
        Graphkey,
        ScripCode,
        ScripName,
        TrendId,
        StartDate,
        EndDate,
        InitDateTime,
        UpdateDateTime,
        IsActive,
        RecoType,
        RecoPrice,
        Target,
        StopLoss,
        DetailStatusId,
        ExitPrice
    }

    /// <summary>
    /// CallType sits at 7, so from RecoType onward each member is one higher than its namesake in
    /// eTradeHunterCall; for example, RecoType is 8 here against 7 there.
    /// </summary>
    public enum eTradeHunterCallPerformance
    {
        CallID,
        ZoneID,
        ExchangeID,
        AssetID,
        TradeID,
        ScripCode,
        ScripName,
        CallType,
        RecoType,
        RecoPrice,
        Target,
        StopLoss,
        StatusID,
        ExitPrice,
        InitDateTime,
        UpdDateTime,
        UpdatedBy,
        TrendId,
        StrategyId
    }


    public enum eTradeHunterCall
    {
        CallId,
        ZoneId,
        ExchangeId,
        AssetId,
        TradeId,
        ScripCode,
        ScripName,
        RecoType,
        RecoPrice,
        Target,
        StopLoss,
        DetailStatusId,
        ExitPrice,
        EntryDateTime,
        TargetDateTime,
        SLDateTime,
        InitDateTime,
        UpdateDateTime,
        UpdatedBy,
        IsActive,
        TrendId,
        StrategyId
    }
}
