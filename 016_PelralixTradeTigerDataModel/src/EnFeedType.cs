namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The feed types the commodity ticks (NCTick, MXTick) tell apart by their description
    /// (GetDescription); no file gives other texts, so each is described by its own name.
    /// </summary>
    public enum EnFeedType
    {
        PING_RESPONSE,
        FULL_MARKET_INDEX,
        FULL_MARKET_SCRIP,
        FULL_MARKET_BY_SCRIP
    }
}
